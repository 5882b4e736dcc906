/*
 * Waits CertainTime seconds after each enable, then activates every object in
 * ActivateAfterCertainTime and destroys its own GameObject, so this runs at most once.
 */
using UnityEngine;

public class AfterSomeTime : MonoBehaviour
{

    public GameObject[] ActivateAfterCertainTime;
    public float CertainTime;
    void OnEnable()
    {
        Invoke("Activatingthem", CertainTime);
    }

    void Activatingthem()
    {

        for (int i = 0; i < ActivateAfterCertainTime.Length; i++)
        {
            ActivateAfterCertainTime[i].SetActive(true);
        }
        Destroy(gameObject);
    }
}
