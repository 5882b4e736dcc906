/*
 * Hands this object's drop points to the ride system, which picks one at random.
 */
using UnityEngine;

public class MyDropPoints : MonoBehaviour
{
	public GameObject[] arrMyDropPoints;
	public ProstituteSystem ps;
    void Start()
    {
        
    }

    public void SenfMyDropPoints()
	{
		ps.AssigningDropAreas(arrMyDropPoints);
	}
}
