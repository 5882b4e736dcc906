/*
 * Keeps the first instance alive across scene loads and destroys the GameObject of any later
 * duplicate.
 */
using UnityEngine;

public class SingletonEnvironment : MonoBehaviour
{
	public static SingletonEnvironment EnvironmentInstance;

	void Start ()
	{
        if (EnvironmentInstance != null)
        {
            Destroy(gameObject);
            return;
        }
        EnvironmentInstance = this;
        DontDestroyOnLoad(gameObject);
	}
}
