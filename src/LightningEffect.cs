/*
 * Imitates lightning by flashing a light and tinting a skybox material, with thunder audio playing
 * alongside. StartLightningEffect launches two self-restarting coroutines: one flickers the light
 * and sky between white and grey after a random delay, and the other plays random thunder clips
 * back to back. Both stop rescheduling once Lightning is false, and StopLightningEffect also
 * restores the saved tint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightningEffect : MonoBehaviour
{
    public bool Lightning;
    public bool StopLightning;
    public Light DLightning;
    public AudioClip[] ThunderSounds;
    public AudioSource audioSource;
    public Material SkyBoxMaterial;
    public Color OriginalSkyBoxColor;

	/// <summary>
	/// The first flash waits 3 seconds; after each flash, Thunder rerolls this delay to 0.5–7
	/// seconds and each flicker gap to 0.01–0.1 seconds.
	/// </summary>
	private float flashDelay = 3;
	private float flickerTime1 = 0.1f;
	private float flickerTime2 = 0.1f;
	private float flickerTime3 = 0.1f;

	// Use this for initialization
	void Awake ()
    {
        if (SkyBoxMaterial)
        {
            // The restore colour is the material's own tint, read before any Start can stop the
            // lightning and write it.
            OriginalSkyBoxColor = SkyBoxMaterial.GetColor("_Tint");
        }
	}

    public void StartLightningEffect()
    {
        Lightning = true;
        // StopLightningEffect ends both coroutines, so a restart never runs them twice.
        StartCoroutine("Thunder");
        StartCoroutine("PlaySound");
    }

    public void StopLightningEffect()
    {
        Lightning = false;
        StopCoroutine("Thunder");
        StopCoroutine("PlaySound");
        DLightning.enabled = false;
        if (SkyBoxMaterial)
        {
            SkyBoxMaterial.SetColor("_Tint", OriginalSkyBoxColor);
        }
    }

    IEnumerator PlaySound()
    {
        audioSource.clip = ThunderSounds[Random.Range(0, ThunderSounds.Length)];
        audioSource.Play();
        yield return new WaitForSeconds(audioSource.clip.length);
        // Reschedules itself after each clip ends. ThunderSounds must be non-empty, since
        // Random.Range(0, 0) returns index 0.
        if(Lightning) StartCoroutine("PlaySound");
    }

    IEnumerator Thunder()
	{
		// Realtime waits ignore Time.timeScale, so flashes continue while the game is paused,
		// unlike PlaySound's scaled wait.
		yield return new WaitForSecondsRealtime(flashDelay);
		DLightning.enabled = true;
        DLightning.color = Color.white;
        SkyBoxThunder(Color.white);
        yield return new WaitForSecondsRealtime(flickerTime1);
		DLightning.color = Color.grey;
        SkyBoxThunder(Color.grey);
        yield return new WaitForSecondsRealtime(flickerTime2);
		DLightning.color = Color.white;
        SkyBoxThunder(Color.white);
        yield return new WaitForSecondsRealtime(flickerTime3);
		DLightning.color = Color.grey;
        // The last flicker returns the sky to the saved tint instead of grey, so every flash ends
        // on the resting colour.
        SkyBoxThunder(OriginalSkyBoxColor);
        DLightning.enabled = false;
		flashDelay = Random.Range(0.5f, 7f);
		flickerTime1 = Random.Range(0.01f, 0.1f);
		flickerTime2 = Random.Range(0.01f, 0.1f);
		flickerTime3 = Random.Range(0.01f, 0.1f);

        if (Lightning) StartCoroutine("Thunder");
    }

    private void SkyBoxThunder(Color _Color)
    {
        if (SkyBoxMaterial)
        {
            SkyBoxMaterial.SetColor("_Tint", _Color);
        }
    }

}
