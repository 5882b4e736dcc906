using UnityEngine;

/// <summary>
/// Bar object that scales with health and turns toward the main camera; it destroys itself once
/// health is not above zero.
/// </summary>
public class EnemyHealthBarScript : MonoBehaviour {
	public GameObject mainCam;
	public int maxHealth;
	public int health;


	public Transform myTransform;			// The lifebar itself

	public HealthManager hm;
	public Vector3 guu;

	// Use this for initialization
	void Start () {
		myTransform = GetComponent<Transform>();		// Gets the transform of the lifebar

		// The HealthManager must be on the bar's grandparent object.
		hm = transform.parent.transform.parent.GetComponent<HealthManager>();

		// Maximum is the health at Start, so every bar starts full.
		maxHealth = hm.health;
		health = hm.health;
		mainCam = GameObject.FindGameObjectWithTag("MainCamera");
	}

	void FixedUpdate () {
		if(health > 0)
		{
			health = hm.health;

			// Float casts avoid integer division, e.g. 30 of 120 gives width 0.25 instead of 0.
			guu = new Vector3((float)health / (float)maxHealth, 1, 1);                     // Creates coordinates off of current health (current divided by max)

			myTransform.localScale = guu;                                   // Applies the coordinates

			myTransform.LookAt(mainCam.transform);// Applies camera perspective
		}
		else
		{
			Destroy(gameObject);
		}

	}
}
