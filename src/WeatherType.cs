/*
 * Holds one weather effect's kind, particle system and volume tween, turning both on together or
 * off together.
 */
using UnityEngine;

public class WeatherType : MonoBehaviour {

	public enum WeatherTypes { Sunny, OverCast, ThunderStorm, RainLight, RainMedium, RainHeavy, WindLight, WindHeavy, SnowLight, SnowHeavy }
	public WeatherTypes W_Type;

	public ParticleSystem PS;
	public TweenVolume TV;

	// Use this for initialization
	void Start () {
		PS = GetComponent<ParticleSystem> ();
		TV = GetComponent<TweenVolume> ();
	}

	public void StartWeatherEffect()
	{
		var em = PS.emission;

		em.enabled = true;

		TV.PlayForward ();
		return;
	}

	public void StopWeatheEffect()
	{
		// Returns early when Start has not cached the components yet, or they are missing.
		if (!PS || !TV)
			return;

		var em = PS.emission;

		em.enabled = false;

		TV.PlayReverse ();
		return;
	}
}
