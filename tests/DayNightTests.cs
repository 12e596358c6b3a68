/*
 * Tests the DayNight sky: how the hour advances and wraps, how each passed day moves the moon's
 * phase, how sun, ambient light, lamps and materials follow the hour, and how weather states drive
 * clouds, rain, lightning and wind. Each test takes a sky from Scene.Sky, sets public fields
 * before the first frame and reads results after some Scene.Run frames.
 */
using UnityEngine;
using Xunit;

public class DayNightTests
{
    [Fact]
    public void TheHourAdvancesByTheDayLengthAndWrapsAtMidnightCountingADay()
    {
        DayNight sky = Scene.Sky();
        sky.startTime = 23.9f;
        sky.dayAsRealMinutes = 1f;
        sky.startingMoon = 29;
        sky.ambientSource = null;

        Scene.Run(1);
        // A 24-hour day in one real minute is 0.4 hours a second, so the 0.02-second frame this
        // value implies adds 0.008 hours.
        Assert.Equal(23.9f + 0.02f / 2.5f, sky.time, 4);

        Scene.Run(12);
        // Twelve more steps reach 23.908 + 0.096 = 24.004, which wraps to about 0.004.
        Assert.True(sky.time < 0.01f);

        // Each passed day moves the moon on by one phase, once, in the late morning; after 29 it starts again at 0.
        foreach (Vector2 phase in new[] { new Vector2(0.666f, 0f), new Vector2(0f, 0.833f) })
        {
            sky.time = 10.5f;
            Scene.Run(1);
            Vector3 moonAngles = sky.moonPivot.transform.localEulerAngles;
            // The 20 further frames add 0.16 hours, still late morning; the phase offset and the
            // pivot's angles must not change over them.
            Scene.Run(20);
            Assert.Equal(phase, sky.moonMaterial.GetTextureOffset("_MainTex"));
            Assert.Equal(moonAngles, sky.moonPivot.transform.localEulerAngles);
            // 23.99 plus two steps of 0.008 passes midnight, so the next pass starts on a new day.
            sky.time = 23.99f;
            Scene.Run(2);
        }
    }

    [Fact]
    public void SunMoonLightsAndMaterialsFollowTheHour()
    {
        DayNight sky = Scene.Sky();
        sky.startTime = 12f;
        sky.timeCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(12f, 1.5f), new Keyframe(24f, 0f));
        sky.shadowCurve = new AnimationCurve(new Keyframe(0f, 0.8f));
        sky.ambientDay = new Color(1f, 1f, 1f);
        GameObject lamp = Scene.Make("Lamp", "ObjectWithLight");
        Light lampLight = lamp.AddComponent<Light>();

        Scene.Run(1);
        Assert.Equal(80f, sky.sunObject.transform.localEulerAngles.x, 1);
        Assert.Equal(sky.maxSun, sky.sunObject.intensity);
        Assert.Equal(0.8f, sky.sunObject.shadowStrength);
        Assert.Equal(1f, RenderSettings.ambientLight.r);
        Assert.Equal(0f, lampLight.intensity);
        Assert.Equal(0f, sky.moonFlare.brightness);
        Assert.Equal(0f, sky.dayNightMaterials[0].GetFloat("_DayNight"));

        // Jumping to midnight flips every reading: sun and ambient to 0, the lamp and moon flare
        // up, each checked to two decimal places.
        sky.time = 0f;
        Scene.Run(1);
        Assert.Equal(0f, sky.sunObject.intensity, 2);
        Assert.Equal(0f, RenderSettings.ambientLight.r, 2);
        Assert.Equal(1f, lampLight.intensity, 2);
        Assert.Equal(0.92f, sky.moonFlare.brightness, 2);
        Assert.Equal(1f, sky.dayNightMaterials[0].GetFloat("_DayNight"), 2);
    }

    [Fact]
    public void WeatherChancesThatDoNotMakeAHundredLeaveItIdle()
    {
        DayNight sky = Scene.Sky();
        sky.chanceOfW0 = 50;

        // With the chances not summing to a hundred, five frames must leave the hour at 0 and the
        // sun at 1.
        Scene.Run(5);

        Assert.Equal(0f, sky.time);
        Assert.Equal(1f, sky.sunObject.intensity);
    }

    [Fact]
    public void RainFadesCloudsInAndRisesWithTheStormValue()
    {
        DayNight sky = Scene.Sky();
        sky.startingWeather = 2;
        // A one-key curve is constant, so the storm value is 0.1 at every hour; volume, emission
        // rate and road gloss are checked against it to three decimal places.
        sky.weatherCurve = new AnimationCurve(new Keyframe(0f, 0.1f));

        Scene.Run(50);

        Assert.True(sky.cloudMaterial.GetFloat("_clscale") > 0f && sky.cloudMaterial.GetFloat("_cmscale") > 0f);
        Assert.Equal(0f, sky.cloudMaterial.GetFloat("_chscale"));
        Assert.True(sky.rainSource.isPlaying);
        Assert.Equal(0.08f, sky.rainSource.volume, 3);
        Assert.Equal(5f, sky.particleRain.emission.rateOverTime, 3);
        Assert.Equal(0.035f, sky.roadMaterials[0].GetFloat("_GlossMapScale"), 3);
        Assert.Equal(sky.minWind, sky.windzones[0].windMain);
    }

    [Fact]
    public void StormFadesInTheStormSkyAndStrikesLightning()
    {
        DayNight sky = Scene.Sky();
        sky.startingWeather = 3;
        // doNotChangeWeather keeps the storm for the whole run; the loop below stops on the first
        // frame the first bolt's renderer shows, with 5000 frames as a cap.
        sky.doNotChangeWeather = true;
        sky.thunderSound = new[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
        Renderer bolt = sky.lightbolts[0].GetComponent<Renderer>();

        Scene.Run(1);
        for (int frame = 0; frame < 5000 && !bolt.enabled; frame++) Scene.Run(1);

        Assert.Equal(1f, sky.stormSky.GetFloat("_Fade"));
        Assert.True(bolt.enabled);
        Assert.True(sky.lightbolts[0].GetComponent<Light>().enabled);
        Assert.True(sky.lightbolts[0].GetComponent<AudioSource>().isPlaying);

        Scene.Run(10);
        Assert.False(bolt.enabled);
    }

    [Fact]
    public void AfterItsDurationANewWeatherIsRolledAndClearSkiesFollow()
    {
        DayNight sky = Scene.Sky();
        sky.startingWeather = 1;
        // Weather 1's duration is pinned to 0.01 and only W0 has a chance, so the next roll is
        // clear skies: after 10 frames rain still plays, and 50 more stop it and fade the low
        // clouds to 0.
        sky.W1Min = sky.W1Max = 0.01f;
        sky.chanceOfW0 = 100;
        sky.chanceOfW1 = sky.chanceOfW2 = sky.chanceOfW3 = 0;
        sky.cloudChangeSeconds = 0.2f;

        Scene.Run(10);
        Assert.True(sky.rainSource.isPlaying);
        Assert.True(sky.cloudMaterial.GetFloat("_clscale") > 0f);

        Scene.Run(50);
        Assert.False(sky.rainSource.isPlaying);
        Assert.Equal(0f, sky.cloudMaterial.GetFloat("_clscale"));
    }
}
