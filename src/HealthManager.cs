/*
 * Holds current and maximum health as plain integers for other components.
 */
using UnityEngine;

public class HealthManager : MonoBehaviour {

	public int maxHealth;
	public int health;
}
