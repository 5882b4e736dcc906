/*
 * Runs a looping in-game day: CurrentCycleTime grows by frame time and wraps at DayCycleLength,
 * and Update steps a six-phase state machine whose boundaries Initialize derives from that length.
 * Every frame UpdateDayLight blends light, ambient, fog and optional emission colours from the
 * current phase toward the next. Each Set* method applies a phase's one-off changes: skybox, main
 * directional light, day or night prop sets and, at Dawn and MidNight, the scene lightmaps.
 * Initialize pulls the sun, moon, pivot and cameras from GM and has to run before Update uses
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class InGameTimeManager : MonoBehaviour
{
    public enum DayPhase { Dawn, Day, MidDay, Dusk, Night, MidNight }
    public GameManager GM;

    /// <summary>
    /// Length of one full cycle in seconds of scaled game time; at time scale 1 the default of
    /// 86400 makes one game day last a real day.
    /// </summary>
    public float DayCycleLength = 86400;
    /// <summary>
    /// Kept in [0, DayCycleLength) by the wrap at the end of Update; Initialize seeds it from the
    /// saved "CurrentTime" preference, or 30 when none exists.
    /// </summary>
    public float CurrentCycleTime;
    /// <summary>
    /// Read only by Initialize and UpdateWorldTime; it must be positive because TimePerHour divides
    /// the cycle length by it.
    /// </summary>
    public float HoursPerDay;
    //the current time phase of the day
    public DayPhase CurrentPhase;
    /// <summary>
    /// Added to the computed hour before wrapping by HoursPerDay; only WorldTimeHour uses it, and
    /// the on-screen clock ignores it.
    /// </summary>
    public float DawnTimeOffSet;
    public int WorldTimeHour;
    public int Minutes;
    private float TimePerHour;
    //Lights
    [Header("Lights")]
    public Light SunLight;
    public Light MoonLight;
    public Transform Rotation; // Rotation Parent
    /// <summary>
    /// Captured in Initialize and written back every frame of Day (sun) and Night (moon), so any
    /// other change to these intensities is undone during those phases.
    /// </summary>
    public float SunLightIntensity;
    public float MoonLightIntensity;
    //Sky
    public Material DaySkybox;
    public Material NightSkybox;
    public Material DawnSkybox;
    public Material DuskSkybox;

    //materials colour lerps
    public Color Dawn = new Color(0.96862745f, 0.7058824f, 0.09411765f); // orange
    public Color Day = new Color(1, 1, 1); //white
    public Color MidDay = new Color(1, 1, 1); //white
    public Color Dusk = new Color(0.99607843f, 0.35686275f, 0.20784314f); //red
    public Color Night = new Color(0.78431374f, 0.78431374f, 1); //blue
    public Color MidNight = new Color(0.78431374f, 0.78431374f, 1); //blue

    //Fog Colors
    [Header("Fog")]
    public Color fogColor_Dawn;
    public Color fogColor_Day;
    public Color fogColor_MidDay;
    public Color fogColor_Dusk;
    public Color fogColor_Night;
    public Color fogColor_MidNight;

    //Skybice Tint colors
    [Header("Skybox Tint")]
    public Color skyboxTint_Dawn;
    public Color skyboxTint_Day;
    public Color skyboxTint_MidDay;
    public Color skyboxTint_Dusk;
    public Color skyboxTint_Night;
    public Color skyboxTint_MidNight;

    //DayCycle Times
    private float DawnTime;
    private float DayTime;
    private float MidDayTime;
    private float DuskTime;
    private float NightTime;
    private float MidNightTime;
    private float QuarterDay;
    private float HalfQuarterDay;

    public Sprite[] DayTypeIcons;

    //lightmaps
    private static LightmapData[] lightmapDataOriginal;
    public string dayMapsFolderName = "Day";
    public string nightMapsFolderName = "Night";
    public GameObject[] dayObjects;
    public LightmapData[] dayLightmap;

    public GameObject[] nightObjects;
    public LightmapData[] nightLightmap;

    public bool useEmission;
    public Color dayEmissionMapTint;
    public Color nightEmissionMapTint;

    public Material[] environmentAtlases;
    private Camera playerCam_Cam;
    private Camera carCam_Cam;
    public Text timerText;

    public void Initialize()
    {
        // These GM references overwrite whatever lights and pivot were assigned on this component.
        SunLight = GM.Sky_SunLight;
        MoonLight = GM.Sky_MoonLight;
        Rotation = GM.Sky_Pivot;
        CurrentCycleTime = PlayerPrefs.GetFloat("CurrentTime", 30);
        // With the default length the boundaries are Dawn 0, Day 10800, MidDay 21600, Dusk 43200,
        // Night 54000 and MidNight 64800, so MidDay and MidNight each last a quarter of the cycle
        // and the other four phases an eighth.
        QuarterDay = DayCycleLength * .25f;
        HalfQuarterDay = DayCycleLength * .125f;
        DawnTime = 0;
        DayTime = DawnTime + HalfQuarterDay;
        MidDayTime = DayTime + HalfQuarterDay;
        DuskTime = MidDayTime + QuarterDay;
        NightTime = DuskTime + HalfQuarterDay;
        MidNightTime = NightTime + HalfQuarterDay;
        TimePerHour = DayCycleLength / HoursPerDay;

        SunLightIntensity = SunLight.intensity;
        MoonLightIntensity = MoonLight.intensity;

        playerCam_Cam = GM.player_Cam.GetComponent<Camera>();
        carCam_Cam = GM.car_Cam.GetComponent<Camera>();
        

    }

    private void Start()
    {
        // WaitForSeconds runs on scaled time, so the clock label stops updating while
        // Time.timeScale is 0.
        StartCoroutine("RealTimeCo");
    }

    // Update is called once per frame
    void Update()
    {
        // Each branch checks only the current phase and its next boundary, so at most one
        // transition happens per frame. A loaded time far ahead therefore catches up one phase per
        // frame: starting in Dawn at 50000, successive frames enter Day, MidDay and Dusk, then
        // wait until 54000 passes.
        if ((CurrentPhase == DayPhase.Dawn) && (CurrentCycleTime > DayTime))
        {
            SetDay();
        }
        else if ((CurrentPhase == DayPhase.Day) && (CurrentCycleTime > MidDayTime))
        {
            SetMidDay();
        }
        else if ((CurrentPhase == DayPhase.MidDay) && (CurrentCycleTime > DuskTime))
        {
            SetDusk();
        }
        else if ((CurrentPhase == DayPhase.Dusk) && (CurrentCycleTime > NightTime))
        {
           SetNight();
        }
        else if ((CurrentPhase == DayPhase.Night) && (CurrentCycleTime > MidNightTime))
        {
            SetMidNight();
        }
        else if ((CurrentPhase == DayPhase.MidNight) && (CurrentCycleTime > DawnTime) 
            && (CurrentCycleTime < DayTime))
        {
            // During MidNight the time is above 64800, so the DayTime upper bound keeps this
            // branch from firing until the wrap; afterwards any time between 0 and DayTime moves
            // the phase to Dawn.
            SetDawn();
        }

        if (CurrentPhase == DayPhase.Day)
        {
            SunLight.intensity = SunLightIntensity;
        }
        else if (CurrentPhase == DayPhase.Night)
        {
            MoonLight.intensity = MoonLightIntensity;
        }

       
        // Both read CurrentCycleTime before this frame's advance, so colours and clock lag the
        // time by one frame.
        UpdateWorldTime();
        UpdateDayLight();
        
        CurrentCycleTime = CurrentCycleTime + Time.deltaTime;
        // This wrap is what makes the MidNight-to-Dawn branch reachable, for example 86399.9 plus
        // a 0.2 step becomes 0.1.
        CurrentCycleTime %= DayCycleLength;

    }
    IEnumerator RealTimeCo()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);

            // Maps the cycle fraction onto a 24-hour clock shifted by 21600 seconds, so the cycle
            // start reads 06:00. With the default length a time of 43200 gives 64800 seconds,
            // which is shown as 18:00.
            System.TimeSpan t = System.TimeSpan.FromSeconds((CurrentCycleTime / DayCycleLength * (1 * 24 * 60 * 60) + 21600) % (1 * 24 * 60 * 60));

            timerText.text = string.Format("{0:D2}:{1:D2}", t.Hours, t.Minutes);

        }
    }

    /// <summary>
    /// Dawn is where the day props return and the day lightmaps are applied; Day, MidDay and Dusk
    /// leave both as Dawn set them.
    /// </summary>
    public void SetDawn()
    {
        // set the current time phase
        CurrentPhase = InGameTimeManager.DayPhase.Dawn;
        // sun light
        GM.MainDirectionalLight.enabled = true;
        // prop light maps
        for (int i = 0; i < dayObjects.Length; i++)
        {
            dayObjects[i].SetActive(true);
        }
        for (int i = 0; i < nightObjects.Length; i++)
        {
            // Null slots in nightObjects are skipped, while every dayObjects entry is
            // dereferenced, so none of those may be empty.
            if (nightObjects[i] != null)
                nightObjects[i].SetActive(false);

        }
        // skybox
        RenderSettings.skybox = DawnSkybox;
        SetLoadedLightmapData(dayLightmap);
    }
    /// <summary>
    /// Day shares DaySkybox with MidDay; the two phases differ only in the colours blended and in
    /// Update's per-frame sun intensity reset.
    /// </summary>
    public void SetDay()
    {
        // sun light
        SunLight.intensity = SunLightIntensity;
        // set the current time phase
        CurrentPhase = InGameTimeManager.DayPhase.Day;
        // sun light
        GM.MainDirectionalLight.enabled = true;

        // skybox
        RenderSettings.skybox = DaySkybox;
    }
    /// <summary>
    /// These public setters change the phase but not CurrentCycleTime. For example, calling
    /// SetNight at time 5000 keeps Night until the time passes 64800, with the blend clamped at the
    /// Night colour until 54000.
    /// </summary>
    public void SetMidDay()
    {
        // set the current time phase
        CurrentPhase = InGameTimeManager.DayPhase.MidDay;
        // sun light
        GM.MainDirectionalLight.enabled = true;
        // skybox
        RenderSettings.skybox = DaySkybox;
    }
    public void SetDusk()
    {
        // set the current time phase
        CurrentPhase = InGameTimeManager.DayPhase.Dusk;
        // sun light
        GM.MainDirectionalLight.enabled = true;

        // skybox
        RenderSettings.skybox = DuskSkybox;
    }
    /// <summary>
    /// Night turns off the main directional light and swaps the prop sets, but it leaves the day
    /// lightmaps in place.
    /// </summary>
    public void SetNight()
    {
        MoonLight.intensity = MoonLightIntensity ;
        // set the current time phase
        GM.MainDirectionalLight.enabled = false;
        CurrentPhase = InGameTimeManager.DayPhase.Night;
        // prop light maps
        for (int i = 0; i < dayObjects.Length; i++)
        {
            dayObjects[i].SetActive(false);

        }

        for (int i = 0; i < nightObjects.Length; i++)
        {
            if (nightObjects[i] != null)
                nightObjects[i].SetActive(true);

        }

        // skybox
        RenderSettings.skybox = NightSkybox;
    }
    /// <summary>
    /// MidNight repeats Night's prop and light changes, so entering MidNight directly still reaches
    /// the full night state.
    /// </summary>
    public void SetMidNight()
    {
        // set the current time phase
        CurrentPhase = InGameTimeManager.DayPhase.MidNight;
        // skybox
        RenderSettings.skybox = NightSkybox;
        // prop light maps
        for (int i = 0; i < dayObjects.Length; i++)
        {
            dayObjects[i].SetActive(false);

        }
        for (int i = 0; i < nightObjects.Length; i++)
        {
            if (nightObjects[i] != null)
                nightObjects[i].SetActive(true);

        }
        // disable sun light
        GM.MainDirectionalLight.enabled = false;
        // MidNight applies the night lightmaps and Dawn the day ones, so both sets must already be
        // loaded.
        SetLoadedLightmapData(nightLightmap);

    }

    private void UpdateDayLight()
    {

        // Each branch blends with t = (time − phase start) / phase length, so Dawn at 5400 gives t
        // = 0.5, halfway from Dawn to Day. Color.Lerp clamps t, so when phase and time disagree
        // the colour holds at one end.
        if (CurrentPhase == DayPhase.Dawn)
        {
            SunLight.color = Color.Lerp(Dawn, Day, (CurrentCycleTime - DawnTime) / (DayTime - DawnTime));
            // The moon, the main directional light and the ambient light all take the sun's
            // blended colour in every phase.
            MoonLight.color = SunLight.color;
            GM.MainDirectionalLight.color = SunLight.color;
            RenderSettings.ambientLight = SunLight.color;
            RenderSettings.fogColor = Color.Lerp(fogColor_Dawn, fogColor_Day, (CurrentCycleTime - DawnTime) / (DayTime - DawnTime));
            // Emission changes only during Dawn (night tint toward day tint) and Dusk (day toward
            // night); in the other phases the atlases keep the last value written.
            if (useEmission)
            for (int i = 0; i < environmentAtlases.Length; i++)
            {
                    //Emission by Pattern
                    environmentAtlases[i].SetColor("_EmissionColor", Color.Lerp
                    (nightEmissionMapTint, dayEmissionMapTint,
                    (CurrentCycleTime - DawnTime) / (DayTime - DawnTime)));
              
            }
        }
        else if (CurrentPhase == DayPhase.Day)
        {
            SunLight.color = Color.Lerp(Day, MidDay, (CurrentCycleTime - DayTime) / (MidDayTime - DayTime));
            MoonLight.color = SunLight.color;
            GM.MainDirectionalLight.color = SunLight.color;
            RenderSettings.ambientLight = SunLight.color;
            RenderSettings.fogColor = Color.Lerp(fogColor_Day, fogColor_MidDay, (CurrentCycleTime - DayTime) / (MidDayTime - DayTime));
            
        }
        else if (CurrentPhase == DayPhase.MidDay)
        {
            SunLight.color = Color.Lerp(MidDay, Dusk, (CurrentCycleTime - MidDayTime) / (DuskTime - MidDayTime));
            MoonLight.color = SunLight.color;
            GM.MainDirectionalLight.color = SunLight.color;
            RenderSettings.ambientLight = SunLight.color;
            RenderSettings.fogColor = Color.Lerp(fogColor_MidDay, fogColor_Dusk, (CurrentCycleTime - MidDayTime) / (DuskTime - MidDayTime));
            
        }
        else if (CurrentPhase == DayPhase.Dusk)
        {
            SunLight.color = Color.Lerp(Dusk, Night, (CurrentCycleTime - DuskTime) / (NightTime - DuskTime));
            MoonLight.color = SunLight.color;
            GM.MainDirectionalLight.color = SunLight.color;
            RenderSettings.ambientLight = SunLight.color;
            RenderSettings.fogColor = Color.Lerp(fogColor_Dusk, fogColor_Night, (CurrentCycleTime - DuskTime) / (NightTime - DuskTime));

            if (useEmission)
            for (int i = 0; i < environmentAtlases.Length; i++)
            {
                //Emission by Pattern
                environmentAtlases[i].SetColor("_EmissionColor", Color.Lerp
                                (dayEmissionMapTint, nightEmissionMapTint,
                                (CurrentCycleTime - DuskTime) / (NightTime - DuskTime)));
            }
        }
        else if (CurrentPhase == DayPhase.Night)
        {
            SunLight.color = Color.Lerp(Night, MidNight, (CurrentCycleTime - NightTime) / (MidNightTime - NightTime));
            MoonLight.color = SunLight.color;
            GM.MainDirectionalLight.color = SunLight.color;
            RenderSettings.ambientLight = SunLight.color;
            RenderSettings.fogColor = Color.Lerp(fogColor_Night, fogColor_MidNight, (CurrentCycleTime - NightTime) / (MidNightTime - NightTime));
        }
        else if (CurrentPhase == DayPhase.MidNight)
        {
            // MidNight has no later boundary, so its span ends at DayCycleLength, where the time
            // wraps.
            SunLight.color = Color.Lerp(MidNight, Dawn, (CurrentCycleTime - MidNightTime) / (DayCycleLength - MidNightTime));
            MoonLight.color = SunLight.color;
            GM.MainDirectionalLight.color = SunLight.color;
            RenderSettings.ambientLight = SunLight.color;
            RenderSettings.fogColor = Color.Lerp(fogColor_MidNight, fogColor_Dawn, (CurrentCycleTime - MidNightTime) / (DayCycleLength - MidNightTime));
            
        }
      
        //rotate the sky box
        RenderSettings.skybox.SetFloat("_Rotation", (RenderSettings.skybox.GetFloat("_Rotation") + Time.deltaTime) % 360);

        // rotate the sun and moon
        SunLight.transform.RotateAround(Rotation.position, Vector3.forward, Time.deltaTime / DayCycleLength * 360);
        // Like the sun above, the moon turns about world Z through the pivot by the frame's share
        // of 360 degrees, one full turn per cycle. The angle is incremental, so it does not follow
        // a loaded CurrentCycleTime.
        MoonLight.transform.RotateAround(Rotation.position, Vector3.forward, Time.deltaTime / DayCycleLength * 360);
    }
    void UpdateWorldTime()
    {
        // With length 86400, 24 hours and offset 6 at time 5000: 5000 / 86400 × 24 = 1.39, Ceil
        // gives 2, adding 6 gives 8, and 8 % 24 is 8.
        WorldTimeHour = (int)((Mathf.Ceil(CurrentCycleTime / DayCycleLength * HoursPerDay) + DawnTimeOffSet) % HoursPerDay);
        // Multiplying by 60 / TimePerHour converts cycle seconds to game minutes: at 5000 with
        // TimePerHour 3600 that is 83.3, modulo 60 gives 23.3, and Ceil gives 24.
        Minutes = (int)Mathf.Ceil((CurrentCycleTime * (60 / TimePerHour) % 60));
    }

    public void SetLoadedLightmapData(LightmapData[] lmData)
    {
        // Renderers pick entries of this array by their baked lightmap index, so its order must
        // match the bake order.
        LightmapSettings.lightmaps = lmData;
    }
    /// <summary>
    /// Builds a lightmap array from every Texture2D in a Resources folder, pairing colour and
    /// directional maps by their position after each list is sorted by name.
    /// </summary>
    public void LoadFromResources(string folderName, out LightmapData[] lmData)
    {
        Object[] loadedmaps;
        loadedmaps = Resources.LoadAll(folderName, typeof(Texture2D));
        List<Texture2D> lightmaps = new List<Texture2D>();
        List<Texture2D> dirmaps = new List<Texture2D>();
        List<Texture2D> shadowmasks = new List<Texture2D>();

        for (int i = 0; i < loadedmaps.Length; i++)
        {
            // A name containing both markers counts only as a colour map, and textures with
            // neither marker are ignored.
            if (loadedmaps[i].name.Contains("_light"))
            {
                lightmaps.Add(loadedmaps[i] as Texture2D);
            }
            else if (loadedmaps[i].name.Contains("_dir"))
            {
                dirmaps.Add(loadedmaps[i] as Texture2D);
            }
        }

        lightmaps = lightmaps.OrderBy((x) => x.name, new NaturalSortComparer<string>(true)).ToList();
        dirmaps = dirmaps.OrderBy((x) => x.name, new NaturalSortComparer<string>(true)).ToList();
        shadowmasks = shadowmasks.OrderBy((x) => x.name, new NaturalSortComparer<string>(true)).ToList();

        var maxLightmaps = Mathf.Max(new int[] { lightmaps.Count, dirmaps.Count, shadowmasks.Count });

        // The array is sized by the longest list, so 3 colour maps and 2 directional maps give 3
        // entries with no directional map in the third; an empty folder gives an empty array.
        lmData = new LightmapData[Mathf.Max(new int[] { lightmaps.Count, dirmaps.Count, shadowmasks.Count })];
        for (int i = 0; i < lmData.Length; i++)
        {
            lmData[i] = new LightmapData();
            if (i < lightmaps.Count) lmData[i].lightmapColor = lightmaps[i];
            if (i < dirmaps.Count) lmData[i].lightmapDir = dirmaps[i];
            if (i < shadowmasks.Count) lmData[i].shadowMask = shadowmasks[i];
        }

    }
}
