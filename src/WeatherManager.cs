/*
 * Runs a weather cycle on a timer that picks a weather value, stops the active effect, starts the
 * matching WeatherType objects after a delay, and switches lightning and a random overcast toggle.
 * InitializeWeatherSystem must run first, since it fills the lists and lightning that the other
 * methods read.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WeatherManager : MonoBehaviour {

	public InGameTimeManager IGTM;
	public GameManager GM;

	public List<GameObject> WObjects;
	public List<WeatherType> WType;

	public LightningEffect Lightning;

	public WeatherType.WeatherTypes CurrentWeatherType;
	public WeatherType.WeatherTypes NextWeatherType;

	public Sprite SunnyIcon, OvercastIcon;



	/// <summary>
	/// Caches each object's WeatherType at the same index as in WObjects, so WeatherEffect can
	/// start one by index.
	/// </summary>
	public void InitializeWeatherSystem()
	{
		WObjects.Clear ();
		WType.Clear ();

		for (int i = 0; i < GM.WeatherObjects.Length; i++) 
		{
			WObjects.Add (GM.WeatherObjects [i]);
			WType.Add (WObjects [i].GetComponent<WeatherType> ());
		}

		Lightning = GM.Lightning;

		RandomizeWeather (true);

		return;
	}


	//Set Weather Condiditons
	public void SetWeatherEffect(WeatherType.WeatherTypes WT)
	{
		// Lightning is always stopped first; rain types turn it back on once WeatherEffect starts
		// them.
		ThunderStormEffect (false);

		// Rain, wind and snow go through the delayed WeatherEffect coroutine, one for every
		// WeatherType whose W_Type matches.
		if (WT != WeatherType.WeatherTypes.Sunny && WT != WeatherType.WeatherTypes.OverCast && WT != WeatherType.WeatherTypes.ThunderStorm) 
		{
			for (int i = 0; i < WType.Count; i++) 
			{
				if (WT == WeatherType.WeatherTypes.RainLight || WT == WeatherType.WeatherTypes.RainMedium || WT == WeatherType.WeatherTypes.RainHeavy) 
				{
					if (WType [i].W_Type == WT) 
					{
						NextWeatherType = WT;
						StartCoroutine(WeatherEffect(i));
					}
				}

				else
				{
					if (WType [i].W_Type == WT) 
					{
						NextWeatherType = WT;
						StartCoroutine(WeatherEffect(i));
					}
				}
			}

			RandomOverCastEffect (false);
			return;
		}

		if (WT == WeatherType.WeatherTypes.Sunny) 
		{
			NextWeatherType = WT;

			StopCurrentWeatherEffect ();

			CurrentWeatherType = NextWeatherType;

			RandomOverCastEffect (false);
			return;
		} 

		if (WT == WeatherType.WeatherTypes.OverCast || WT == WeatherType.WeatherTypes.ThunderStorm) 
		{
			NextWeatherType = WT;

			StopCurrentWeatherEffect ();

			CurrentWeatherType = NextWeatherType;

			RandomOverCastEffect (true);

			if (WT == WeatherType.WeatherTypes.ThunderStorm) 
			{
				ThunderStormEffect (true);
				// Calling with false right after true stops the random timer again, so a
				// thunderstorm sets StartOverCast unless already overcast.
				RandomOverCastEffect (false);
			}
			return;
		}

		return;
	}


	void StopCurrentWeatherEffect()
	{
		for (int i = 0; i < WType.Count; i++) 
		{
			if (WType [i].W_Type == CurrentWeatherType) 
			{
				WType [i].StopWeatheEffect ();
			}
		}

		return;
	}

	IEnumerator WeatherEffect(int IndexValue)
	{
		StopCurrentWeatherEffect ();

		// The old effect fades for five seconds before the new one starts and CurrentWeatherType
		// changes.
		yield return new WaitForSeconds (5);

		WType [IndexValue].StartWeatherEffect ();

		CurrentWeatherType = NextWeatherType;

		if (CurrentWeatherType == WeatherType.WeatherTypes.RainLight || CurrentWeatherType == WeatherType.WeatherTypes.RainMedium || CurrentWeatherType == WeatherType.WeatherTypes.RainHeavy)
		{
			ThunderStormEffect (true);
		}


	}


	//Other Effects
	void ThunderStormEffect(bool isThunder)
	{
		if (isThunder) 
		{
			Lightning.StartLightningEffect ();
		} 

		else 
		{
			Lightning.StopLightningEffect ();
		}

		return;
	}

	float tParam_Alt;
	float OverCastSpeed_Alt;
	bool StartOverCast, ReverseOverCast, isOverCast_Alt;
	void OverCastEffect_Alt()
	{
		if (IGTM) 
		{
			// tParam_Alt of 0 gives sun 1.5 and moon 0.5; at 0.5 it gives sun 1.0 and moon 0.3.
			IGTM.SunLightIntensity = Mathf.Lerp (1.5f, 0.5f, tParam_Alt);
			IGTM.MoonLightIntensity = Mathf.Lerp (0.5f, 0.1f, tParam_Alt);
		}

		return;
	}



	float OverCastRandomTimer;
	bool isOverCastRandom;

	/// <summary>
	/// With true, picks a speed from 0.009 to 0.1 and restarts the toggle timer; with false, stops
	/// it, sets speed 0.1 and asks to clear overcast when Sunny or start it otherwise.
	/// </summary>
	void RandomOverCastEffect(bool RandomOverCasting)
	{
		if (RandomOverCasting) 
		{
			OverCastSpeed_Alt = Random.Range (0.009f, 0.1f);

			StopCoroutine ("RandomOverCastEffect_Timer");
			StartCoroutine ("RandomOverCastEffect_Timer");
		}

		else
		{
			
			if (CurrentWeatherType == WeatherType.WeatherTypes.Sunny) 
			{
				StopCoroutine ("RandomOverCastEffect_Timer");

				OverCastSpeed_Alt = 0.1f;

				if (isOverCast_Alt) 
				{
					ReverseOverCast = true;
				}
			}

			else
			{
				StopCoroutine ("RandomOverCastEffect_Timer");
				OverCastSpeed_Alt = 0.1f;

				if (!isOverCast_Alt) 
				{
					StartOverCast = true;
				}
			}
		}

		return;
	}

	IEnumerator RandomOverCastEffect_Timer()
	{
		// OverCastRandomTimer starts at zero, so the first toggle comes after a zero-second wait;
		// later waits are whole seconds from 5 to 24.
		yield return new WaitForSeconds (OverCastRandomTimer);

		OverCastRandomTimer = Random.Range (5, 25);

		if (isOverCast_Alt) 
		{
			ReverseOverCast = true;
		} 
		else 
		{
			StartOverCast = true;
		}

		// Restarted by name, so the StopCoroutine calls by name still end the chain.
		StartCoroutine ("RandomOverCastEffect_Timer");
		yield break;
	}


	public float minWeatherChangeTime = 300;
	public float maxWeatherChangeTime = 400;

	public void RandomizeWeather(bool isRandom)
	{
		if (isRandom) 
		{
			StartCoroutine ("RandomizeWeatherConditions_Timer");
		}

		else
		{
			StopCoroutine ("RandomizeWeatherConditions_Timer");
		}

		return;
	}

	IEnumerator RandomizeWeatherConditions_Timer()
	{
		// The int overload excludes 8, so only Sunny through WindHeavy are chosen.
		SetWeatherEffect ((WeatherType.WeatherTypes)Random.Range (0, 8));

		yield return new WaitForSeconds (Random.Range (minWeatherChangeTime, maxWeatherChangeTime));

		StartCoroutine ("RandomizeWeatherConditions_Timer");
	}
}
