using UnityEngine;
using UnityEngine.Events;

public class PropHealth : MonoBehaviour {

	public float propHealth;
	public bool isDestroyed;
	public AudioClip hitSound;
	public GameObject hitParticle;
	public Vector3 particleOffset;

	[SerializeField]public TriggerEvents AfterDestroyed;
	[System.Serializable]
	public class TriggerEvents : UnityEvent{};
	// Use this for initialization
	void Start () 
	{
	}
	/// <summary>
	/// Each hit above 1 health costs 25 and plays the effects. Destruction needs a further hit once
	/// health is 1 or below, and happens only once.
	/// </summary>
	public void GetDamage()
	{
		if(!isDestroyed)
		{
			if(propHealth > 1)
			{
				propHealth += -25;	
				Instantiate(hitParticle, transform.position + particleOffset, Quaternion.identity);
				GetComponent<AudioSource>().PlayOneShot(hitSound);
			}
			else if(propHealth <= 1 && !isDestroyed)
			{
				propHealth = 0;
				isDestroyed = true;
				GetComponent<TweenRotation>().enabled = true;
				AfterDestroyed.Invoke();
			}
				
		}
	}
}
