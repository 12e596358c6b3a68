using UnityEngine;

public class DayNight : MonoBehaviour
{
    //bool for changing speed
    public bool independentCloudSpeed = true;


    //SETUP STUFF DOWN HERE
    public bool useSystemTime;
    public bool useRealTimeSpeed;
    public bool randomizeStartTime;

    [Header("Day Duration")]
    public float startTime = 6.0f;
    public float dayAsRealMinutes = 15.0f;

    private Vector3 sunAngle;

    [Header("Day/Night")]
    public float time;

    [Header("Max Intensity Values")]
    public float maxSun = 2.0f;
    public float maxOtherLightIntensity = 1.0f;

    [Header("Wind Limits")]
    public float minWind = 0.1f;
    public float maxWind = 0.5f;
    public float streetlightIntensity;

    [Header("PickRandomMoon")]
    public int startingMoon = 16;
    public bool chooseRandomMoon = true;
    public bool randomMoonPosition = true;
    private int currentMoon;

    [Header("StartWeather")]
    public bool startWeatherRandom = true;
    public int startingWeather;
    public bool doNotChangeWeather;

    [Header("Weather Chances")]
    public int chanceOfW0 = 70;
    public int chanceOfW1 = 10;
    public int chanceOfW2 = 10;
    public int chanceOfW3 = 10;

    [Header("Particle Emission")]
    public int maxRainEmission = 200;
    public int maxLightningBugEmission = 6;
    public int maxMistEmission = 10;

    [Header("Cloud Speed")]
    public float overrideCloudSpeed;

    [Header("Lightning Countdown")]
    private float currentCloudFloat;
    private float tempFloat;

    [Header("CloudTypes")]
    public float cloudChangeSeconds = 30.0f;
    int cloudType;

    [Header("AlwaysForce To Max")]
    public bool alwaysForceToMax;

    [Header("Day Night Curves")]
    public AnimationCurve timeCurve;
    public AnimationCurve shadowCurve;

    public AnimationCurve weatherCurve;
    private float currentCurveValue;
    private int daysPassed;

    //COLORS

    //sun color
    public Color sunColor;

    //ambient light colors
    public Color ambientDay;
    public Color ambientNight;

    //MoonFlare Stuff
    public Color moonNight;
    public Color moonDay;

    public Color stormSun;

    //AUDIO SOURCES

    //ambient audio
    public AudioSource ambientSource;

    //loop bird track
    public AudioSource birdSource;

    //loop cricket track
    public AudioSource cricketSource;

    //loop rain track
    public AudioSource rainSource;

    //lightning thunder tracks
    public AudioSource[] thunderSource;

    //SOUND CLIPS 

    //loop birds
    public AudioClip birdSound;

    //loop crickets
    public AudioClip cricketSound;

    //rain loop sound
    public AudioClip[] rainSound;

    //thunder sounds
    public AudioClip[] thunderSound;

    //ambient clip
    public AudioClip ambient;

    //rain volume,and clamping volume of thunder sources(green gas)... its wierd i know!
    private float maxRainVol = 1.0f;
    private float ambientVol = 1.0f;
    private float thunderVol = 1.0f;

    //TOTALLY NEW PARTICLES AND THEORY OF VOLUMES

    private float newAmbVol;


    private int randInt;
    private float untilWeatherTimer;
    private int weatherType;
    private int i;
    private float fadeAmount;
    private bool[] fadeInCloud;

    //Stuff that changes by weather
    private float weatherCurvePoint;
    private float currentWeatherDuration;

    [Header("Weather Duration Times")]
    public float W0Min = 10.0f;
    public float W1Min = 3.0f;
    public float W2Min = 5.0f;
    public float W3Min = 5.0f;

    public float W0Max = 25.0f;
    public float W1Max = 10.0f;
    public float W2Max = 15.0f;
    public float W3Max = 15.0f;



    //SETUP STUFF END

    //MATERIALS
    //all other materials that need to be dynamic
    public Material[] dayNightMaterials;

    public Material cloudMaterial;
    public Material stormSky;
    public Material starsMaterial;
    public Material moonMaterial;

    //SUN STUFF
    public Light sunObject;

    //sun arrangement
    public GameObject moonPivot;

    //Lens flare for Flare Component
    public LensFlare moonFlare;

    //sun intensities
    private float sunIntensity;

    //shader light value (inverse of the day/night curve)
    private float shaderlightvalue;

    //sun rotation
    private float sunXAxis;
    private float sunWeatherAdj;

    //CLOUD STUFF

    //scrolling values
    private Vector2 cloudScroll;
    private Vector2 rollScroll;
    private Vector2 starScroll;

    //OTHER SCROLL RATE VALUES

    //cloud UV rate values
    private Vector2 cloudUVRate = new Vector2(1,0);
    
    //star uv rate
    private Vector2 starsUVRate = new Vector2(1,0);


    //last time tracker
    private float lastTimeStars;
    private float lastTimeCloud;

    //storm value
    private float stormValue;

    //storm scroll
    private Vector2 stormScroll;

    //other scroll values
    private Vector2 rss;
    private Vector2 rfss;

    //percipitation type
    private int percipType;
    private float newEmission;
    private bool percipWorking;

    //shortest time between lightning checks, in seconds
    private int lightningShortestTime = 2;

    //variable for randomizing lightning timing
    private float randFloat;

    //PARTICLES COMPLETE REVAMP
    //rain particles
    public ParticleSystem particleRain;
    private ParticleSystem.EmissionModule rainem;

    //mist particles
    public ParticleSystem particleMist;
    private ParticleSystem.EmissionModule mistem;

    //lightning particles (lightning bugs)
    public ParticleSystem particleLightningBugs;
    private ParticleSystem.EmissionModule bugem;

    //LIGHTNING STUFF
    //lightning bolts 
    public GameObject lightningParent;
    public GameObject[] lightbolts;

    //var for looking up the Renderer cache (mesh renderer)
    private Renderer[] boltRenderers;

    //var for looking up the lights of bolts
    private Light[] boltLights;

    //lightning angle, so the light hits the terrain at a good angle
    private float lightningAngle;

    //value to add to the globals when lightning hits (usually the same for both, and scaled by input)
    private float lightningSkyAdd;
    private float lightningCloudAdd;

    //lightning timer
    private float lightningTimer;
    private bool lightningDiffused;

    //better way to implement lights
    GameObject[] objectsWithLights;
    Light[] extraLights;

    //wind zones
    public WindZone[] windzones;

    private bool cannotRun;

    private int tempint;

    [Header("Road Reflections")]
    //set the roads to raise lower reflectivity
    public Material[] roadMaterials;

    public float maxRoadRefl = 0.35f;

    //AWAKE MODFICATION CALL
    void Awake()
    {
        //NEW!!!
        //function for checking weather percentages (must equal 100)
        //do this...or it wont go!

        if ((chanceOfW0 + chanceOfW1 + chanceOfW2 + chanceOfW3) != 100)
        {
            Debug.LogError("The sum of chance of weather types must equal 100");
            cannotRun = true;
            return;
        }

        //set ambient volume and clip
        if (ambientSource != null)
        {
            ambientSource.volume = ambientVol;

            ambientSource.clip = ambient; //other normal stuff here

            ambientSource.Play();
        }

        //make app rain source effectively disappear
        if (rainSource != null)
        {
            rainSource.volume = 0.0f;
        }

        //make bird source sound/volume 0, but do not stop playback
        if (birdSource != null)
        {
            //set volume
            birdSource.volume = 0.0f;
            //set clip
            birdSource.clip = birdSound;
            //set loop to true
            birdSource.loop = true;
            //keep playing even at 0 volume
            birdSource.Play();
        }

        //make cricket source sound/volume 0, but do not stop playback
        if (cricketSource != null)
        {
            //set volume
            cricketSource.volume = 0.0f;
            //set clip
            cricketSource.clip = cricketSound;
            //set loop to true
            cricketSource.loop = true;
            //keep playing even at 0 volume
            cricketSource.Play();
        }

        //particles
        if (particleRain != null)
        {
            rainem = particleRain.emission;
            rainem.rateOverTime = 0.0f;
        }

        if (particleMist != null)
        {
            mistem = particleMist.emission;
            mistem.rateOverTime = 0.0f;
        }

        if (particleLightningBugs != null)
        {
            bugem = particleLightningBugs.emission;
            bugem.rateOverTime = 0.0f;
        }

        //set thunder sources (of array) maximum volume the same
        foreach (AudioSource ads in thunderSource)
        {
            ads.volume = thunderVol;
        }

        //set road/other materials glossiness to a base 0
        foreach (Material mat in roadMaterials)
        {
            if (mat != null)
            {
                mat.SetFloat("_Glossiness", 0);
            }
            
        }

        //set the fade bool array
        fadeInCloud = new bool[3];

        //set storm clips alpha to zero
        stormSky.SetFloat("_Fade", 0.0f);

        // The thunder, light and renderer arrays are sized by bolt count. Every bolt must have an
        // AudioSource, a Light and a Renderer.
        thunderSource = new AudioSource[lightbolts.Length];
        boltLights = new Light[lightbolts.Length];
        boltRenderers = new Renderer[lightbolts.Length];

        //loop through all lightning bolts, and disable the renderer and light
        //also, set them in the respected variable
        for (i = 0; i < lightbolts.Length; i++)
        {
            thunderSource[i] = lightbolts[i].GetComponent<AudioSource>();
            boltLights[i] = lightbolts[i].GetComponent<Light>();
            boltLights[i].enabled = false;

            boltRenderers[i] = lightbolts[i].GetComponent<Renderer>();
            boltRenderers[i].enabled = false;
        }

        //get object array by tag
        objectsWithLights = GameObject.FindGameObjectsWithTag("ObjectWithLight");

        if (objectsWithLights != null)
        {
            //set length of lights array to length of the object with light arrays
            extraLights = new Light[objectsWithLights.Length];

            //loop through each object, and set the light in the extra light array
            for (i = 0; i < objectsWithLights.Length; i++)
            {
                extraLights[i] = objectsWithLights[i].GetComponent<Light>();
            }
        }

        //weather randomizer explanation :

        //The chanceOfW0 etc etc are the chances of each type out of 100
        //you cannot use decimals unless its a floating variable
        //just set it to int (which it is)

        //if the random inside set start weather is true, randomize the start weather type
        if (startWeatherRandom)
        {
            //get a random percentile of 100 (dont add 1)
            randInt = UnityEngine.Random.Range(0, 100);

            // Same cumulative banding as the weather roll in Update. With 70/10/10/10, rolls 0-69
            // give weather 0, 70-79 give 1, 80-89 give 2, and 90-99 give 3.
            if (randInt < chanceOfW0)
            {
                weatherType = 0;
            }

            if (randInt >= chanceOfW0 && randInt < chanceOfW0 + chanceOfW1)
            {
                weatherType = 1;
            }

            if (randInt >= chanceOfW0 + chanceOfW1 && randInt < chanceOfW0 + chanceOfW1 + chanceOfW2)
            {
                weatherType = 2;
            }

            if (randInt >= chanceOfW0 + chanceOfW1 + chanceOfW2 && randInt < chanceOfW0 + chanceOfW1 + chanceOfW2 + chanceOfW3)
            {
                weatherType = 3;
            }
        }

        //otherwise, set the weather type to the user set start type
        if (!startWeatherRandom)
        {
            weatherType = startingWeather;
        }

        //MAKE THE INITIAL STORM VALUE = 1 IF DO NOT CHANGE WEATHER IS TRUE
        if (doNotChangeWeather)
        {
            stormValue = 1.0f;
        }
       
        //set percipWorking to false
        percipWorking = false;

        //set ambient source the correct clip
        if (ambientSource != null)
        {
            ambientSource.clip = ambient;
        }

        //set timer end to 0
        untilWeatherTimer = 0;

        //set lightning to 0
        lightningTimer = 0;


        

        //make sure rain source is 0 on beginning
        rainSource.volume = 0;

        //scroll timer at start

        fadeAmount = 0;

        //let it rip!
        //weather 0 = clearing time
        //weather 1 = light rain and thunder
        //weather 2 = more rain and thunder
        //weather 3 = storm and rain

        //if weather type is 0, stop playing rain and set its cloud type to none
        if (weatherType == 0)
        {
            rainSource.Stop();

            if (!alwaysForceToMax)
            {
                currentWeatherDuration = UnityEngine.Random.Range(W0Min, W0Max);
            }

            if (alwaysForceToMax)
            {
                currentWeatherDuration = W0Max;
            }

            // Int Random.Range excludes its max, so this always yields 0: no clouds for clear
            // weather.
            cloudType = UnityEngine.Random.Range(0, 1);
        }

        //otherwise for weather type 1, set its cloud and rain type accordingly 
        //also, randomize the weather duration
        if (weatherType == 1)
        {
            // Rain clips: index 0 is used for weather 1 here, and index 1 for storm, so rainSound
            // needs at least two entries when rain is possible.
            rainSource.clip = rainSound[0];
            rainSource.Play();

            if (!alwaysForceToMax)
            {
                currentWeatherDuration = UnityEngine.Random.Range(W1Min, W1Max);
            }

            if (alwaysForceToMax)
            {
                currentWeatherDuration = W1Max;
            }

            cloudType = 1;
        }

        if (weatherType == 2)
        {
            rainSource.clip = rainSound[0];
            rainSource.Play();

            if (!alwaysForceToMax)
            {
                currentWeatherDuration = UnityEngine.Random.Range(W2Min, W2Max);
            }

            if (alwaysForceToMax)
            {
                currentWeatherDuration = W2Max;
            }

            cloudType = 2;
        }

        if (weatherType == 3)
        {
            rainSource.clip = rainSound[1];
            rainSource.Play();

            if (!alwaysForceToMax)
            {
                currentWeatherDuration = UnityEngine.Random.Range(W3Min, W3Max);
            }

            if (alwaysForceToMax)
            {
                currentWeatherDuration = W3Max;
            }

            cloudType = 3;
        }


        //^^^TO REMEBER^^^^ cloud types are..
        //fadeInCloud[0] = low clouds (dark overcast)
        //fadeInCloud[1] = move clouds (dark overcast cloud )
        //fadeInCloud[2] = high clouds (white clouds)

        //based off of that same principal (cloudtype), adjust where the clouds fade to
        //in weather 0, none
       
        if (cloudType == 0)
        {
            fadeInCloud[0] = false;
            fadeInCloud[1] = false;
            fadeInCloud[2] = false;
        }
        
        //in weather 1, low dark clouds
        if (cloudType == 1)
        {
            fadeInCloud[0] = true;
            fadeInCloud[1] = false;
            fadeInCloud[2] = false;
        }

        //in weather 2, medium dark clouds
        if (cloudType == 2)
        {
            fadeInCloud[0] = true;
            fadeInCloud[1] = true;
            fadeInCloud[2] = false;
        }

        //in weather 3, all three clouds
        if (cloudType == 3)
        {
            fadeInCloud[0] = true;
            fadeInCloud[1] = true;
            fadeInCloud[2] = true;
        }

        //if randomize start time is false
        if (!randomizeStartTime)
        {
            //set the start time to the time set in inspector/user
            if (!useSystemTime)
            {
                time = startTime;
            }

            //or set to the system time
            if (useSystemTime)
            {
                // Hours plus minutes / 60, plus seconds / 3600. For example, 14:30:36 gives 14 +
                // 0.5 + 0.01 = 14.51.
                time = System.DateTime.Now.TimeOfDay.Hours;
                time += (System.DateTime.Now.TimeOfDay.Minutes / 60.0f);
                time += (System.DateTime.Now.TimeOfDay.Seconds / 3600.0f);
            }
        }

        //otherwise, set it to a random value cast to always return less then 24 hours
        if (randomizeStartTime)
        {
            // Float Random.Range here returns a value from 0 to 24.
            time = UnityEngine.Random.Range(0.0f, 24.0f);
        }
       
        //set sun x axis rotation
        //the -100 offsets the sun rotation.. a bit different but looks good
        //also adjust it depending on where we are in the day
        sunXAxis = (-100f) + (360f * (time / 24));

        //NOW SET SUN'S ROTATION
        sunObject.transform.localEulerAngles = new Vector3(sunXAxis, 96f,0);

        /////////////////////IMPORTANT NEW TIME CURVE STUFF!!!!///////////////////

        //set our current day/night curve value
        currentCurveValue = timeCurve.Evaluate(time);


        //NOW SET IT!
        RenderSettings.ambientLight = Color.Lerp(ambientNight, ambientDay, currentCurveValue);
        RenderSettings.reflectionIntensity = Mathf.Lerp(0.0f, 1.0f, currentCurveValue);


        //IMPORTANT MOON STUFF (doing at start to prevent flickering/pop)

        if (currentMoon == 0 || currentMoon == 29)
        {
            //set flare brightness to 0 (no flare since new/lunafest)
            moonFlare.brightness = 0;
            
            //set material alpha to shaderlight value * 0.5f
            moonMaterial.SetFloat("_Fade", Mathf.Pow(shaderlightvalue * 0.5f,2.0f) ); //illuminates the moon
        }

        //NOTE!! That media time flare brightness is 0.92f at midnight
        //NOTE!!! Media time in day (by color) is grey.. but the brightness is still 92%!

        //if not new moon or luna-fest day
        if (currentMoon != 0 && currentMoon != 29)
        {
            //set flare brightness to a lerped based on current curve value, clamped to 1.0f max and 0
            moonFlare.brightness = Mathf.Lerp(0.0f, 0.92f, (1.0f - currentCurveValue) * 2.0f);

            //set material alpha to shaderlight value squared
            moonMaterial.SetFloat("_Fade", Mathf.Pow(shaderlightvalue, 2.0f)); //illuminates the moon
        }

        //Set moon color..it has to be all over this time,because
        //Moon color is based on lookdev by color

        moonFlare.color = Color.Lerp(moonNight, moonDay, Mathf.Pow(currentCurveValue, 2.0f));
        

        //SET SUN/LIGHT SETTINGS

        //set sun bounce intensity to 1;
        sunObject.bounceIntensity = 1.0f;

        //set sun shadow bias to 0.050
        sunObject.shadowBias = 0.050f;

        //set sun shadow normal bias to 0.0
        sunObject.shadowNormalBias = 0.0f;

        //set sun shadow near plane to .2
        sunObject.shadowNearPlane = 0.2f;

        //set sun shadows to Soft as default
        sunObject.shadows = LightShadows.Soft;

        //set the sun's color to the color changer in inspector
        sunObject.color = Color.Lerp(sunColor, stormSun, sunWeatherAdj);

        //RANDOM MOON STUFF

        //set moon to a random direction if randomMoonPosition = true);
        if (randomMoonPosition)
        {
            // The moon keeps its current pitch and only turns around the vertical axis.
            moonPivot.transform.localEulerAngles = new Vector3(moonPivot.transform.eulerAngles.x, UnityEngine.Random.Range(0.0f, 360.0f), 0.0f);
        }

        //now its either a random chooser of start moon, or its the starting moon
        //random moon chooser has priority over the startingmoon variable

        //check if random moon
        if (chooseRandomMoon)
        {
            //set starting moon position
            startingMoon = UnityEngine.Random.Range(1, 30);

            //set current moon to the startingmoon variable
            currentMoon = startingMoon;
        }

        //but if random moon is off
        if (!chooseRandomMoon)
        {
            //set current moon to the starting moon 
            currentMoon = startingMoon;
        }

        //set the moon texture offset for the current moon phase
        if (currentMoon == 0)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.666f, 0f));
        }

        if (currentMoon == 1)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.833f));
        }

        if (currentMoon == 2)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.166f, 0.833f));
        }

        if (currentMoon == 3)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.333f, 0.833f));
        }

        if (currentMoon == 4)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.833f));
        }

        if (currentMoon == 5)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.666f, 0.833f));
        }

        if (currentMoon == 6)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.666f));
        }

        if (currentMoon == 7)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.166f, 0.666f));
        }

        if (currentMoon == 8)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.333f, 0.666f));
        }

        if (currentMoon == 9)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.666f));
        }

        if (currentMoon == 10)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.666f, 0.666f));
        }

        if (currentMoon == 11)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.5f));
        }

        if (currentMoon == 12)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.166f, 0.5f));
        }

        if (currentMoon == 13)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.333f, 0.5f));
        }

        if (currentMoon == 14)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.666f, 0.5f));
        }

        if (currentMoon == 15)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.333f));
        }

        if (currentMoon == 16)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.166f, 0.333f));
        }

        if (currentMoon == 17)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.333f, 0.333f));
        }

        if (currentMoon == 18)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.333f));
        }

        if (currentMoon == 19)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.666f, 0.333f));
        }

        if (currentMoon == 20)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.166f));
        }

        if (currentMoon == 21)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.166f, 0.166f));
        }

        if (currentMoon == 22)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.333f, 0.166f));
        }

        if (currentMoon == 23)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.166f));
        }

        if (currentMoon == 24)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.666f, 0.166f));
        }

        if (currentMoon == 25)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
        }

        if (currentMoon == 26)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.166f, 0f));
        }

        if (currentMoon == 27)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.333f, 0f));
        }

        if (currentMoon == 28)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f, 0f));
        }

        if (currentMoon == 29)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.666f, 0f));
        }
    }


    /// <summary>
    /// Runs every frame in this order: advance the clock, light, moon, weather timer and roll,
    /// clouds, wind, then precipitation. The precipitation step reads the storm value left by the
    /// weather step.
    /// </summary>
    private void Update()
    {

        // Set in Awake when the weather chances are invalid, so the component stays idle.
        if (cannotRun)
        {
            return;
        }

        //if use realtimespeed is false..keep the speed multiplier as is
        if (!useRealTimeSpeed)
        {
            //set time to the time
            time += Time.smoothDeltaTime / (dayAsRealMinutes * 2.5f);
        }


        //otherwise for this one, the speed for per 3600 seconds is not too precise..so leave
        //the profiler up for 1 hour to sync ingame time to real time 
        if (useRealTimeSpeed)
        {
            // One game hour per 3600 real seconds, so game time follows the wall clock rate.
            time += Time.smoothDeltaTime/3600;
        }

        // This wraps to 0 rather than subtracting 24, so any overshoot past midnight is dropped.
        if (time >= 24.0f)
        {
            //resets the day as seconds
            time = 0.0f;
            daysPassed += 1;
        }

        // Once a day, during game hours 10 to 12, the moon moves on to startingMoon plus the days
        // passed, wrapping after 29, and is re-rotated when random position is on.
        if (time >= 10.0f && time <= 12.0f && currentMoon != (startingMoon + daysPassed) % 30)
        {
            currentMoon = (startingMoon + daysPassed) % 30;

            //CHANGE MOON X AXIS IF ACTIVATED
            if (randomMoonPosition)
            {
                moonPivot.transform.localEulerAngles = new Vector3(moonPivot.transform.eulerAngles.x, UnityEngine.Random.Range(0.0f, 360.0f), 0.0f);
            }
        }

        //NOTE: LERPED BETWEEN min (0) and max(1)

        //NEW CURVE!! Time Curve is the blend between day. and Night.
        currentCurveValue = timeCurve.Evaluate(time);

        RenderSettings.ambientLight = Color.Lerp(ambientNight, ambientDay, currentCurveValue);
        RenderSettings.reflectionIntensity = Mathf.Lerp(0.0f, 1.0f, currentCurveValue);


        // The curve may be authored outside 0..1, so sun intensity is clamped to 0 to maxSun.
        tempFloat = maxSun * currentCurveValue;

        if (tempFloat > maxSun)
        {
            tempFloat = maxSun;
        }

        if (tempFloat < 0)
        {
            tempFloat = 0;
        }

        sunObject.intensity = tempFloat;

        //set sun shadow strength to..shadowcurve value

        tempFloat = shadowCurve.Evaluate(time);

        // Shadow strength must stay within 0..1, whatever the shadow curve returns.
        if (tempFloat > 1)
        {
            tempFloat = 1;
        }
        
        if (tempFloat < 0)
        {
            tempFloat = 0;
        }

        sunObject.shadowStrength = tempFloat;

        //OTHER LIGHTS...SUCH AS STREETLIGHTS AND WINDOW LIGHTS!!!

        tempFloat = maxOtherLightIntensity * (1.0f - currentCurveValue);

        if (tempFloat > maxOtherLightIntensity)
        {
            tempFloat = maxOtherLightIntensity;
        }

        if (tempFloat < 0)
        {
            tempFloat = 0;
        }

        streetlightIntensity = tempFloat;

        //assign light over all objects
        for (i = 0; i < extraLights.Length; i++)
        {
            extraLights[i].intensity = streetlightIntensity;
        }

        // Night factor for the shaders. It is 1 at night and 0 at full day, and is clamped after
        // the moon uses it.
        shaderlightvalue = (1.0f - currentCurveValue);

        //set sun x axis degrees rotation
        //the -100 offsets the sun rotation.. a bit different but looks good
        //also adjust it depending on where we are in the day
        sunXAxis = (-100f) + (360f * (time / 24));

        sunObject.transform.localEulerAngles = new Vector3(sunXAxis, 96f, 0);

        //moon stuff

        //if it is a new moon (0 in the moon selection) or luna-fest day (29)
        if (currentMoon == 0 || currentMoon == 29)
        {
            //set flare brightness to 0 (no flare since new/lunafest)
            moonFlare.brightness = 0;
            
            //set material alpha to shaderlight value * 0.5f
            moonMaterial.SetFloat("_Fade", Mathf.Pow(shaderlightvalue * 0.5f,2.0f) ); //illuminates the moon
        }

        //NOTE!! That media time flare brightness is 0.92f at midnight
        //NOTE!!! Media time in day (by color) is grey.. but the brightness is still 92%!

        //if not new moon or luna-fest day
        if (currentMoon != 0 && currentMoon != 29)
        {
            //set flare brightness to a lerped based on current curve value, clamped to 1.0f max and 0
            moonFlare.brightness = Mathf.Lerp(0.0f, 0.92f, (1.0f - currentCurveValue) * 2.0f);

            //set material alpha to shaderlight value squared
            moonMaterial.SetFloat("_Fade", Mathf.Pow(shaderlightvalue, 2.0f)); //illuminates the moon
        }

        //Set moon color..it has to be all over this time,because
        //Moon color is based on lookdev by color

        moonFlare.color = Color.Lerp(moonNight, moonDay, Mathf.Pow(currentCurveValue, 2.0f));
        //END OF LUNA FEST/NEW MOON/ OTHER MOON DAYS CODE

        if (shaderlightvalue > 1.0f)
        {
            shaderlightvalue = 1.0f;
        }

        if (shaderlightvalue < 0.0f)
        {
            shaderlightvalue = 0.0f;
        }

        //assign the day/night shaders "_DayNight" value to the shaderlightvalue
        if (dayNightMaterials != null)
        {
            //look for property
            foreach (Material mat in dayNightMaterials)
            {
                //if not null, and has property (prevents crash)
                if (mat != null && mat.HasProperty("_DayNight"))
                {
                    //set float
                    mat.SetFloat("_DayNight", shaderlightvalue);
                }
            }
        }

        

        // Clouds and stars are not in dayNightMaterials, so they are set here directly and must be
        // assigned.
        cloudMaterial.SetFloat("_DayNight", shaderlightvalue);
        starsMaterial.SetFloat("_DayNight", shaderlightvalue);

        //star scroll
        lastTimeStars += Time.deltaTime;
        // Stars scroll with the day length. A shorter day gives faster stars.
        starScroll = lastTimeStars * (starsUVRate * 0.01f) / (dayAsRealMinutes * 2.5f);


        //set bird volume to a lerped duration
        if (birdSource != null)
        {
            //set volume
            birdSource.volume = (1.0f - (stormValue + stormValue)) * (Mathf.Pow(currentCurveValue,5));
        }

        //set cricket volume to a lerped duration
        if (cricketSource != null)
        {
            //set volume
            cricketSource.volume = (1.0f - (stormValue + stormValue + stormValue)) * (Mathf.Pow(1.0f -  currentCurveValue,3));
        }

        //moon stuff
        //new moon
        if (currentMoon == 0)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.666f, 0f));
        }

        //waxing crescent
        if (currentMoon == 1)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.0f,0.833f));
        }

        if (currentMoon == 2)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.166f,0.833f));
        }

        if (currentMoon == 3)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.333f,0.833f));
        }

        if (currentMoon == 4)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f,0.833f));
        }

        if (currentMoon == 5)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.666f,0.833f));
        }

        if (currentMoon == 6)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.0f,0.666f));
        }

        if (currentMoon == 7)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.166f,0.666f));
        }

        if (currentMoon == 8)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.333f, 0.666f));
        }

        if (currentMoon == 9)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.666f));
        }

        if (currentMoon == 10)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.666f, 0.666f));
        }

        if (currentMoon == 11)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.5f));
        }

        if (currentMoon == 12)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.166f, 0.5f));
        }

        if (currentMoon == 13)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.333f, 0.5f));
        }

        if (currentMoon == 14)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.666f, 0.5f));
        }

        if (currentMoon == 15)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.333f));
        }

        if (currentMoon == 16)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.166f, 0.333f));
        }

        if (currentMoon == 17)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.333f, 0.333f));
        }

        if (currentMoon == 18)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.333f));
        }

        if (currentMoon == 19)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.666f, 0.333f));
        }

        if (currentMoon == 20)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.0f, 0.166f));
        }

        if (currentMoon == 21)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.166f, 0.166f));
        }

        if (currentMoon == 22)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.333f, 0.166f));
        }

        if (currentMoon == 23)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f, 0.166f));
        }

        if (currentMoon == 24)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.666f, 0.166f));
        }

        if (currentMoon == 25)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0f, 0f));
        }

        if (currentMoon == 26)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.166f, 0f));
        }

        if (currentMoon == 27)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.333f, 0f));
        }

        if (currentMoon == 28)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.5f, 0f));
        }

        if (currentMoon == 29)
        {
            moonMaterial.SetTextureOffset("_MainTex", new Vector2(0.666f, 0f));
        }

        if (!doNotChangeWeather)
        {
            //the elapsed time of the weather is running
            if (untilWeatherTimer < currentWeatherDuration)
            {
                // The weather timer counts in minutes (seconds / 60). So the W*Min and W*Max
                // durations are real minutes.
                untilWeatherTimer += Time.smoothDeltaTime / 60;
            }

            // The weather changes only when the timer is strictly past the duration. The next
            // frame after it crosses, everything is re-rolled.
            if (untilWeatherTimer > currentWeatherDuration)
            {
                //restart the whole process

                //first off, reset the weather timer
                untilWeatherTimer = 0;

                // Random.Range with ints returns 0 to 99. The bands are cumulative and exclude
                // their upper ends. With 70/10/10/10, rolls 0-69 give weather 0, 70-79 give 1,
                // 80-89 give 2, and 90-99 give 3. Awake guarantees the four chances sum to 100, so
                // every roll lands in a band.
                randInt = UnityEngine.Random.Range(0, 100);

                if (randInt < chanceOfW0)
                {
                    weatherType = 0;
                }

                if (randInt >= chanceOfW0 && randInt < chanceOfW0 + chanceOfW1)
                {
                    weatherType = 1;
                }

                if (randInt >= chanceOfW0 + chanceOfW1 && randInt < chanceOfW0 + chanceOfW1 + chanceOfW2)
                {
                    weatherType = 2;
                }

                if (randInt >= chanceOfW0 + chanceOfW1 + chanceOfW2 && randInt < chanceOfW0 + chanceOfW1 + chanceOfW2 + chanceOfW3)
                {
                    weatherType = 3;
                }

                //then set timers for lightning,rain audio, and fades
                lightningTimer = 0;

                //make sure rain source is 0 on beginning
                rainSource.volume = 0;

                //scroll timer at start

                fadeAmount = 0;

                //let it rip!
                //weather 0 = clearing time
                //weather 1 = light rain and thunder
                //weather 2 = more rain and thunder
                //weather 3 = storm and rain

                //if weather type is 0, stop playing rain and set its cloud type to none
                if (weatherType == 0)
                {
                    rainSource.Stop();

                    if (!alwaysForceToMax)
                    {
                        currentWeatherDuration = UnityEngine.Random.Range(W0Min, W0Max);
                    }

                    if (alwaysForceToMax)
                    {
                        currentWeatherDuration = W0Max;
                    }
                   
                    // Int Random.Range excludes its max, so this always yields 0 and clear weather
                    // never has clouds.
                    cloudType = UnityEngine.Random.Range(0, 1);
                }

                //otherwise for weather type 1, set its cloud and rain type accordingly 
                //also, randomize the weather duration
                if (weatherType == 1)
                {
                    rainSource.clip = rainSound[0];
                    rainSource.Play();

                    if (!alwaysForceToMax)
                    {
                        currentWeatherDuration = UnityEngine.Random.Range(W1Min, W1Max);
                    }

                    if (alwaysForceToMax)
                    {
                        currentWeatherDuration = W1Max;
                    }
                    
                    cloudType = 1;
                }

                if (weatherType == 2)
                {
                    rainSource.clip = rainSound[0];
                    rainSource.Play();

                    if (!alwaysForceToMax)
                    {
                        currentWeatherDuration = UnityEngine.Random.Range(W2Min, W2Max);
                    }

                    if (alwaysForceToMax)
                    {
                        currentWeatherDuration = W2Max;
                    }
                    
                    cloudType = 2;
                }

                if (weatherType == 3)
                {
                    rainSource.clip = rainSound[1];
                    rainSource.Play();

                    if (!alwaysForceToMax)
                    {
                        currentWeatherDuration = UnityEngine.Random.Range(W3Min, W3Max);
                    }

                    if (alwaysForceToMax)
                    {
                        currentWeatherDuration = W3Max;
                    }
                    
                    cloudType = 3;
                }
            }
        }

        //cloud types are..
        //fadeInCloud[0] = low clouds (dark overcast)
        //fadeInCloud[1] = move clouds (dark overcast cloud )
        //fadeInCloud[2] = high clouds (white clouds)

        //in weather 0, make below false to let tracking clouds gauge down
        if (cloudType == 0)
        {
            fadeInCloud[0] = false;
            fadeInCloud[1] = false;
            fadeInCloud[2] = false;
        }
        
        if (cloudType == 1)
        {
            fadeInCloud[0] = true;
            fadeInCloud[1] = false;
            fadeInCloud[2] = false;
        }

        if (cloudType == 2)
        {
            fadeInCloud[0] = true;
            fadeInCloud[1] = true;
            fadeInCloud[2] = false;
        }

        if (cloudType == 3)
        {
            fadeInCloud[0] = true;
            fadeInCloud[1] = true;
            fadeInCloud[2] = true;
        }

        //fade in
        fadeAmount = Time.deltaTime / cloudChangeSeconds;

        //do a fluid transition of the clouds and appearances
        for (i = 0; i < 3; i++)
        {
            //if true on this array spot of cloud
            if (fadeInCloud[i])
            {
                //these if statements confirm the shader parameters
                //shader parameters work like this..........
                //0 - 0.5 for any of the cover, middle, and high options set the clouds
                //which of the above moves around.
                //the 0.5 - 1 range is the actual visible clouds of the layer
                //0.5 - 1 for clerness slider changes cloud transparency (clarity)


                //low clouds
                if (i == 0)
                {
                    currentCloudFloat = cloudMaterial.GetFloat("_clscale");

                    // Each layer's scale is clamped to 0..1. The value is read back from the
                    // material every frame, so the material itself holds the fade state.
                    if (currentCloudFloat + fadeAmount > 1.0f)
                    {
                        cloudMaterial.SetFloat("_clscale", 1.0f);
                    }
                    else
                    {
                        cloudMaterial.SetFloat("_clscale", currentCloudFloat + fadeAmount);
                    }
                }
                
                //mid clouds
                if (i == 1)
                {
                    currentCloudFloat = cloudMaterial.GetFloat("_cmscale");

                    if (currentCloudFloat + fadeAmount > 1.0f)
                    {
                        cloudMaterial.SetFloat("_cmscale", 1.0f);
                    }
                    else
                    {
                        cloudMaterial.SetFloat("_cmscale", currentCloudFloat + fadeAmount);
                    }
                }

                //high clouds
                if (i == 2)
                {
                    currentCloudFloat = cloudMaterial.GetFloat("_chscale");

                    if (currentCloudFloat + fadeAmount > 1.0f)
                    {
                        cloudMaterial.SetFloat("_chscale", 1.0f);
                    }
                    else
                    {
                        cloudMaterial.SetFloat("_chscale", currentCloudFloat + fadeAmount);
                    }
                }
            }

            if (!fadeInCloud[i])
            {
                //these if statements confirm the shader parameters
                //shader parameters work like this..........
                //low clouds
                if (i == 0)
                {
                    currentCloudFloat = cloudMaterial.GetFloat("_clscale");

                    // Fading out stops at 0 rather than going negative.
                    if (currentCloudFloat - fadeAmount < 0.0f)
                    {
                        cloudMaterial.SetFloat("_clscale", 0.0f);
                    }
                    else
                    {
                        cloudMaterial.SetFloat("_clscale", currentCloudFloat - fadeAmount);
                    }
                }

                //mid clouds
                if (i==1)
                {
                    currentCloudFloat = cloudMaterial.GetFloat("_cmscale");

                    if (currentCloudFloat - fadeAmount < 0.0f)
                    {
                        cloudMaterial.SetFloat("_cmscale", 0.0f);
                    }
                    else
                    {
                        cloudMaterial.SetFloat("_cmscale", currentCloudFloat - fadeAmount);
                    }
                }

                //high clouds
                if (i == 2)
                {
                    currentCloudFloat = cloudMaterial.GetFloat("_chscale");

                    if (currentCloudFloat - fadeAmount < 0.0f)
                    {
                        cloudMaterial.SetFloat("_chscale", 0.0f);
                    }
                    else
                    {
                        cloudMaterial.SetFloat("_chscale", currentCloudFloat - fadeAmount);
                    }
                }
            }
        }

        //new as of the BETA//IMPORTANT!!//NEW CLOUD,ROLL, STORM CLOUD SCROLL!!!
        //SCROLLING OF CLOUDS BY TIME
        lastTimeCloud += (Time.deltaTime + (weatherType * (stormValue * 0.30f) * 0.015f));

        //if independent cloud speed is false
        //added cloud speed multiplier per third row of document
        if (!independentCloudSpeed)
        {
            // Scroll rates are tied to day length here, so shorter days scroll clouds faster. The
            // layer multipliers keep roll at 7/3 and storm at 2/3 of the base cloud speed.
            // overrideCloudSpeed at 0 freezes all three.
            cloudScroll = lastTimeCloud * (cloudUVRate * 3f * overrideCloudSpeed) / (dayAsRealMinutes * 2.5f); 
            rollScroll = lastTimeCloud * (cloudUVRate * 7f * overrideCloudSpeed) / (dayAsRealMinutes * 2.5f);
            stormScroll = lastTimeCloud * (cloudUVRate * 2f * overrideCloudSpeed) / (dayAsRealMinutes * 2.5f);
        }

        //if true..this is the setting for independent clouds..
        //third row of document for values.
        if (independentCloudSpeed)
        {
            // Independent mode divides by a fixed hour instead of the day length, so cloud speed
            // ignores dayAsRealMinutes.
            cloudScroll = lastTimeCloud * (cloudUVRate * 8f * overrideCloudSpeed) / 3600; 
            rollScroll = lastTimeCloud * (cloudUVRate * 18f * overrideCloudSpeed) / 3600;
            stormScroll = lastTimeCloud * (cloudUVRate * 6f * overrideCloudSpeed) / 3600;
        }

        //set material offsets to the cloud scroll vector
        cloudMaterial.SetTextureOffset("_CL", cloudScroll);
        // Each layer takes its own offset. The storm sky's scroll uses its main texture.
        starsMaterial.SetTextureOffset("_Stars", starScroll);
        cloudMaterial.SetTextureOffset("_Noise", rollScroll);
        stormSky.SetTextureOffset("_MainTex", stormScroll);

        //set wind zones if we have a wind zone array
        if (windzones != null)
        {
            for (i = 0; i < windzones.Length; i++)
            {
                // Wind follows storm strength but is clamped to the range minWind to maxWind. So
                // calm weather still blows at minWind, and maxWind is reached at storm 1.
                tempFloat = maxWind * stormValue;
                //ADD IN MIN WIND LIMIT TOO!!!
                if (tempFloat < minWind)
                {
                    tempFloat = minWind;
                }

                if (tempFloat > maxWind)
                {
                    tempFloat = maxWind;
                }

                windzones[i].windTurbulence = tempFloat;
                windzones[i].windMain = tempFloat;
            }
        }

        //percip working now set for shared lightning rain and rain without lightning 
        percipWorking = true;

        //clear alone because well...its clear. and has nothing to do with rain at all

        if (weatherType == 0)
        {
            //clear stuff here for animations
            sunObject.color = sunColor;
            percipWorking = false;
            sunWeatherAdj = 0;
            stormValue = 0;
        }

        //if percipitation is working, change sun ambient and cloud cover
        //also get the storm value
        if (percipWorking)
        {
           
            // The roads use the storm value from before this frame's curve evaluation, so gloss
            // lags by one frame. Entries here are not null-checked, unlike in Awake, so every slot
            // in roadMaterials must be filled.
            foreach ( Material mat in roadMaterials)
            {
                if (mat.HasProperty("_GlossMapScale"))
                {
                    //VERY IMPORTANT: make sure your meshes have the correct uv set
                    mat.SetFloat("_GlossMapScale", (maxRoadRefl * stormValue));
                }
            }

            if (!doNotChangeWeather)
            {
                //evaluate the weather curve
                weatherCurvePoint = untilWeatherTimer / currentWeatherDuration;
                stormValue = weatherCurve.Evaluate(weatherCurvePoint);

                if (stormValue < 0.0f)
                {
                    stormValue = 0.0f;
                }

                if (stormValue > 1.0f)
                {
                    stormValue = 1.0f;
                }
            }

            //only rain, no thunder
            if (weatherType == 1)
            {
                // The sun tint follows storm strength: 20% toward the storm color for weather 1,
                // 50% for weather 2, and 100% for weather 3.
                sunWeatherAdj = stormValue * 0.20f;
                sunObject.color = Color.Lerp(sunColor, stormSun, sunWeatherAdj);
                rainSource.volume = maxRainVol * 0.6f * stormValue;

                //New particle stuff emission
                newEmission = stormValue * 0.2f;

                if (newEmission > 1.0f)
                {
                    newEmission = 1.0f;
                }

                if (particleRain != null)
                {
                    rainem.rateOverTime = Mathf.Lerp(0, maxRainEmission * 0.2f, newEmission);
                }
                
            }

            //rain and partial thunder
            if (weatherType == 2)
            {
                sunWeatherAdj = stormValue * 0.50f;
                sunObject.color = Color.Lerp(sunColor, stormSun, sunWeatherAdj);

                rainSource.volume = maxRainVol * 0.8f * stormValue;

                //new particle stuff - emission from whole 0 to 1
                newEmission = stormValue * 0.5f;

                if (newEmission > 1.0f)
                {
                    newEmission = 1.0f;
                }

                if (particleRain != null)
                {
                    rainem.rateOverTime = Mathf.Lerp(0, maxRainEmission * 0.5f, newEmission);
                }

                if (particleMist != null)
                {
                    mistem.rateOverTime = Mathf.Lerp(0, maxMistEmission * 0.3f, newEmission);
                }
                
            }

            //rain and full thunder
            if (weatherType == 3)
            {
                //fade in the storm sky
                stormSky.SetFloat("_Fade", stormValue);

                sunWeatherAdj = stormValue;

                //this confrims the amount of timer used before a timeout
                lightningTimer += Time.deltaTime;

                sunObject.color = Color.Lerp(sunColor, stormSun, sunWeatherAdj);

                // Strikes need a storm value of at least 0.4 and at least lightningShortestTime
                // seconds since the last check. The timer is reset on every check, whether or not
                // a bolt fires.
                if (stormValue >= 0.4f && lightningTimer >= lightningShortestTime)
                {
                    //stop diffusing lightning, and reset the tiemr
                    lightningDiffused = false;
                    lightningTimer = 0.0f;

                    // The upper bound of the roll shrinks as the storm grows, and a bolt fires
                    // only when the roll is under 0.5. At storm 1.0 the range is 0 to 2.0, so the
                    // chance is 25%. At storm 0.4 the range is 0 to 2.1848, so the chance is about
                    // 22.9%. This roll happens once every lightningShortestTime seconds.
                    randFloat = UnityEngine.Random.Range(0.0f, 2.0f + 0.22f * (1.0f - (stormValue * stormValue)));

                    if (randFloat < 0.5f)
                    {
                        //take child(bolt parent object), and set its eular angle a slightly randomized eulerangle
                        lightningParent.transform.eulerAngles = new Vector3(0, UnityEngine.Random.Range(0, 360), 0);

                        //return random int to randomize lightning from array
                        randInt = UnityEngine.Random.Range(0, boltRenderers.Length);

                        //enable both the renderer and the light to the value we just got
                        boltRenderers[randInt].enabled = true;
                        boltLights[randInt].enabled = true;

                        //randomly pick a thunder sound 
                        tempint = UnityEngine.Random.Range(0, thunderSound.Length);

                        //set the struck bolt's thunder source playing the picked sound clip
                        thunderSource[randInt].PlayOneShot(thunderSound[tempint]);
                    }
                }

                //if the lightning timer has exceeded the diffuseion looker and storm diffusion lock is off, run the looker and turn off rendering and lights
                if (lightningTimer >= 0.15f && !lightningDiffused)
                {
                    lightningDiffused = true;

                    //loop through height of array and disable rending and light per loop
                    for (i = 0; i < boltRenderers.Length; i++)
                    {
                        boltRenderers[i].enabled = false;
                        boltLights[i].enabled = false;
                    }
                }

                //new particle stuff
                newEmission = stormValue;

                if (newEmission > 1.0f)
                {
                    newEmission = 1.0f;
                }

                if (particleRain != null)
                {
                    //gets a rate between 0, and max emission (selected from inspector) based on 'newemssion'
                    rainem.rateOverTime = Mathf.Lerp(0, maxRainEmission, newEmission);
                }

                rainSource.volume = maxRainVol * stormValue;

                if (particleMist != null)
                {
                    mistem.rateOverTime = Mathf.Lerp(0, maxMistEmission, newEmission);
                }

            }


            //lightning bugs fade out with daylight and storm strength

            if (particleLightningBugs != null)
            {
                // Bugs fade out both with daylight and with storm strength. At night (curve 0)
                // with storm 0.5, the rate is 6 * 0.5 = 3.
                tempFloat = Mathf.Lerp(maxLightningBugEmission, 0, currentCurveValue) * (1 - stormValue);

                //but not negatives
                if (tempFloat < 0)
                {
                    tempFloat = 0;
                }

                bugem.rateOverTime = tempFloat;
            }
        }

        //if we are clear at night..then its a straight storm of lightning bugs
        //it is an exception because percipWorking is turned off in clear weather..so that code doesnt happen
        //buuut if we are in the night, we keep the bugs but add in the curve
        if (!percipWorking && particleLightningBugs != null)
        {
            // With no precipitation, the storm value is zero, so only daylight reduces the bugs.
            // At curve 0 the rate is maxLightningBugEmission.
            tempFloat = Mathf.Lerp(maxLightningBugEmission, 0, currentCurveValue);

            if (tempFloat < 0)
            {
                tempFloat = 0;
            }

            bugem.rateOverTime = tempFloat;
        }
    }



}
