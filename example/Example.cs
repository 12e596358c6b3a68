/*
 * Builds a small meadow scene out of GameObjects and components, runs it through Engine.Step at
 * 0.02 s a frame, and sets mouse and key input at chosen frames. Make, Add, Audio, Baskets,
 * Flower, Worker and Sky each build one kind of object, wiring fields by direct assignment or
 * through Engine.Serialize. Main builds the whole scene before the first Step, so that Step sends
 * Awake and then Start to what it finds there. After each Step, Main reads state back from the
 * Scoreboard, the workers' CollectNavigator and TrailRandomizer, MoveToClickPoint,
 * SwarmController, the camera and DayNight. Show prints a value only when it differs from the last
 * value printed under the same key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BehaviorDesigner.Runtime;
using UnityEngine;
using UnitySteer.Behaviors;

/// <summary>
/// Does Unity's part: loads a meadow scene into the engine stand-in, plays frames, feeds the input
/// device and prints what the game's scripts did.
/// </summary>
static class Example
{
    /// <summary>
    /// Creates a named, tagged object at a world position; when a parent is given, the object
    /// becomes its child after the position is set. The Object truth test treats a null parent as
    /// false.
    /// </summary>
    static GameObject Make(string name, string tag, Vector3 position, Transform parent = null)
    {
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.position = position;
        if (parent) gameObject.transform.SetParent(parent);
        return gameObject;
    }

    /// <summary>
    /// Gives the object a trigger SphereCollider of the given radius before adding T, so the
    /// collider comes ahead of T on the object, and returns the new T.
    /// </summary>
    static T Add<T>(GameObject gameObject, float triggerRadius) where T : Component, new()
    {
        SphereCollider sphere = gameObject.AddComponent<SphereCollider>();
        sphere.radius = triggerRadius;
        sphere.isTrigger = true;
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Adds an AudioSource holding a new clip whose name is the given label; Main prints the rain
    /// source's clip by this name.
    /// </summary>
    static AudioSource Audio(GameObject gameObject, string clip)
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    /// <summary>
    /// Adds Collect to the carrier and hangs a basket and an inactive basket effect for each side
    /// under it, all starting at the carrier's position. Main later labels a carried pollen by its
    /// basket and that basket's parent, so it relies on this parenting.
    /// </summary>
    static Collect Baskets(GameObject carrier)
    {
        Collect collect = carrier.AddComponent<Collect>();
        foreach (string side in new[] { "left", "right" })
        {
            GameObject basket = Make(side + " basket", "Untagged", carrier.transform.position, carrier.transform);
            GameObject effect = Make(side + " basket effect", "Untagged", carrier.transform.position, carrier.transform);
            effect.SetActive(false);
            // Serialize sets leftBasket, leftBasketEffect, rightBasket and rightBasketEffect by
            // reflection, non-public fields included. If Collect lacks a field with that name,
            // GetField returns null and SetValue throws a NullReferenceException.
            Engine.Serialize(collect, side + "Basket", basket);
            Engine.Serialize(collect, side + "BasketEffect", effect);
        }
        return collect;
    }

    static GameObject Flower(string name, Vector3 stamenPosition, int pollenCount)
    {
        // The Flower object sits at ground height, directly under its stamen: a stamen at (-8,
        // 1.5, 5) gives a flower at (-8, 0, 5).
        Flower flower = Make(name, "Untagged", new Vector3(stamenPosition.x, 0f, stamenPosition.z)).AddComponent<Flower>();
        GameObject stamen = Make(name + " stamen", "Untagged", stamenPosition, flower.transform);
        for (int i = 1; i <= pollenCount; i++)
        {
            GameObject pollen = Make(name + " pollen " + i, "Pollen", stamenPosition, stamen.transform);
            pollen.layer = 10;
            Add<DetectableObject>(pollen, 0.1f);
            pollen.AddComponent<Rigidbody>();
            Audio(pollen, "pollen chime");
            // Each pollen starts at the stamen's position as its child and records the stamen as
            // collectibleParent.
            pollen.AddComponent<CollectibleObject>().collectibleParent = stamen.transform;
            pollen.AddComponent<Pollen>();
            Make(pollen.name + " effect", "Untagged", stamenPosition, pollen.transform).SetActive(false);
            flower.stamen.Add(pollen.transform);
        }
        // Returns the first pollen, not the flower. pollenCount must be at least 1, or indexing
        // the empty list throws ArgumentOutOfRangeException.
        return flower.stamen[0].gameObject;
    }

    /// <summary>
    /// Builds a worker tagged Worker with a 0.4 trigger radius, baskets, a detector, the navigation
    /// and steering behaviours, and three trails. Engine.Step sends Awake, Start and Update to an
    /// object's behaviours in the order of its components list.
    /// </summary>
    static GameObject Worker(string name, Vector3 position, float detectionRadius)
    {
        GameObject worker = Make(name, "Worker", position);
        Add<AutonomousVehicle>(worker, 0.4f);
        Baskets(worker);
        // Going through Serialize rather than assigning the field directly also reaches a
        // non-public detectionRadius field.
        Engine.Serialize(worker.AddComponent<ObjectDetector>(), "detectionRadius", detectionRadius);
        worker.AddComponent<CollectNavigator>();
        worker.AddComponent<SpeedChooser>();
        worker.AddComponent<BehaviorTree>();
        worker.AddComponent<SteerForForward>();
        worker.AddComponent<SteerForTether>();
        worker.AddComponent<SteerToFollow>();
        worker.AddComponent<SteerForPursuit>();
        worker.AddComponent<SteerForPoint>();
        worker.AddComponent<SteerForWander>();
        worker.AddComponent<SteerForEvasion>();
        worker.AddComponent<SteerForFear>();
        worker.AddComponent<SteerForNeighborGroup>();
        worker.AddComponent<SteerForNavmesh>();
        worker.AddComponent<SteerForSeparation>();
        worker.AddComponent<SteerForCohesion>();
        worker.AddComponent<SteerForAlignment>();
        TrailRandomizer trails = worker.AddComponent<TrailRandomizer>();
        for (int i = 1; i <= 3; i++)
        {
            GameObject trail = Make(name + " trail " + i, "Untagged", position, worker.transform);
            // Each trail starts with its TrailRenderer disabled. Main prints
            // TrailRandomizer.currentTrail by name whenever it is set.
            trail.AddComponent<TrailRenderer>().enabled = false;
            trails.trailsToRandomize.Add(trail);
        }
        return worker;
    }

    /// <summary>
    /// Fills in DayNight's references with new objects, materials, clips, sources and particle
    /// systems, then sets its curves and weather settings. Main reads the sun light, the rain
    /// source, the cloud, storm and moon materials, the wind zone and the bolts' renderers back
    /// from it.
    /// </summary>
    static DayNight Sky(GameObject controller)
    {
        DayNight sky = controller.AddComponent<DayNight>();
        sky.sunObject = Make("Sun", "Untagged", Vector3.zero).AddComponent<Light>();
        sky.moonPivot = Make("Moon pivot", "Untagged", Vector3.zero);
        sky.moonFlare = Make("Moon", "Untagged", Vector3.zero, sky.moonPivot.transform).AddComponent<LensFlare>();
        // HasProperty is true only for the names given here, and GetFloat gives 0 for any other
        // name. Main reads _clscale, _cmscale, _chscale and _Fade back from these materials.
        sky.cloudMaterial = new Material("_DayNight", "_clscale", "_cmscale", "_chscale") { name = "Clouds" };
        sky.stormSky = new Material("_Fade") { name = "Storm sky" };
        sky.starsMaterial = new Material("_DayNight") { name = "Stars" };
        sky.moonMaterial = new Material("_Fade") { name = "Moon" };
        sky.dayNightMaterials = new[] { new Material("_DayNight") { name = "Meadow" } };
        sky.roadMaterials = new[] { new Material("_Glossiness", "_GlossMapScale") { name = "Path" } };
        sky.ambientSource = Audio(controller, "meadow");
        sky.ambient = sky.ambientSource.clip;
        sky.birdSource = Audio(Make("Birds", "Untagged", Vector3.zero), "birds");
        sky.birdSound = sky.birdSource.clip;
        sky.cricketSource = Audio(Make("Crickets", "Untagged", Vector3.zero), "crickets");
        sky.cricketSound = sky.cricketSource.clip;
        sky.rainSource = Audio(Make("Rain", "Untagged", Vector3.zero), "light rain");
        sky.rainSound = new[] { sky.rainSource.clip, new AudioClip { name = "heavy rain" } };
        sky.particleRain = Make("Rain drops", "Untagged", Vector3.zero).AddComponent<ParticleSystem>();
        sky.particleMist = Make("Mist", "Untagged", Vector3.zero).AddComponent<ParticleSystem>();
        sky.particleLightningBugs = Make("Lightning bugs", "Untagged", Vector3.zero).AddComponent<ParticleSystem>();
        sky.windzones = new[] { Make("Wind", "Untagged", Vector3.zero).AddComponent<WindZone>() };
        sky.lightningParent = Make("Lightning", "Untagged", new Vector3(0f, 30f, 0f));
        // Two bolts at height 30 under the lightning parent, 10 units apart on x: (0, 30, 20) and
        // (10, 30, 20). Main counts any bolt with its Renderer enabled as a strike.
        sky.lightbolts = new GameObject[2];
        sky.thunderSound = new[] { new AudioClip { name = "thunder 1" }, new AudioClip { name = "thunder 2" } };
        for (int i = 0; i < sky.lightbolts.Length; i++)
        {
            sky.lightbolts[i] = Make("Bolt " + (i + 1), "Untagged", new Vector3(i * 10f, 30f, 20f), sky.lightningParent.transform);
            sky.lightbolts[i].AddComponent<AudioSource>();
            sky.lightbolts[i].AddComponent<Light>();
            sky.lightbolts[i].AddComponent<Renderer>();
        }
        // Curves interpolate linearly between keys and stay flat past the ends. timeCurve's keys
        // run from 0 to 24: it is 0 until 5, reaches 1 at 8, holds until 17 and is back to 0 by
        // 20. So 6.5 gives 0.5, and the start time of 20 gives 0.
        sky.timeCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(5f, 0f), new Keyframe(8f, 1f), new Keyframe(17f, 1f), new Keyframe(20f, 0f), new Keyframe(24f, 0f));
        // 0 up to 6, 0.8 from 9 to 16, and 0 again from 19 on; 7.5 gives 0.4.
        sky.shadowCurve = new AnimationCurve(new Keyframe(6f, 0f), new Keyframe(9f, 0.8f), new Keyframe(16f, 0.8f), new Keyframe(19f, 0f));
        // Rises from 0 to 1 over 0 to 0.3, holds to 0.7 and falls back by 1; 0.15 gives 0.5.
        sky.weatherCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.3f, 1f), new Keyframe(0.7f, 1f), new Keyframe(1f, 0f));
        sky.sunColor = new Color(1f, 0.95f, 0.85f);
        sky.stormSun = new Color(0.4f, 0.4f, 0.5f);
        sky.ambientDay = new Color(0.7f, 0.7f, 0.7f);
        sky.ambientNight = new Color(0.05f, 0.05f, 0.1f);
        sky.startTime = 20f;
        sky.dayAsRealMinutes = 0.5f; // a day every 30 seconds
        sky.startWeatherRandom = false;
        sky.startingWeather = 1;
        // The four chances total 100 (40 + 20 + 10 + 30).
        sky.chanceOfW0 = 40;
        sky.chanceOfW1 = 20;
        sky.chanceOfW2 = 10;
        sky.chanceOfW3 = 30;
        // 0.15 to 0.3 real minutes is 9 to 18 seconds of the 80-second run.
        sky.W0Min = sky.W1Min = sky.W2Min = sky.W3Min = 0.15f; // weather durations in real minutes
        sky.W0Max = sky.W1Max = sky.W2Max = sky.W3Max = 0.3f;
        sky.cloudChangeSeconds = 3f;
        return sky;
    }

    static void Main()
    {
        // Seeding replaces UnityEngine.Random's generator, so every Range call in the scene draws
        // the same sequence on each run.
        UnityEngine.Random.InitState(7);
        // These names must be set before the NameToLayer calls below look them up.
        // ThirdPersonMovement's ground ray also masks on Walkable.
        LayerMask.layerNames[8] = "Player";
        LayerMask.layerNames[9] = "Walkable";

        GameObject controller = Make("GameController", "GameController", Vector3.zero);
        Scoreboard scoreboard = controller.AddComponent<Scoreboard>();
        SwarmController swarm = controller.AddComponent<SwarmController>();
        swarm.steeringType = SwarmController.SteeringType.Pursuit;
        swarm.steerForPursuit = true;
        swarm.canMove = true;
        swarm.detectionRadius = 4f;
        DayNight sky = Sky(controller);

        GameObject ground = Make("Ground", "Untagged", new Vector3(0f, -0.5f, 0f));
        ground.layer = LayerMask.NameToLayer("Walkable");
        // A box 1 unit high centred at y -0.5 has its top face at y 0, the height the flowers
        // stand at.
        ground.AddComponent<BoxCollider>().size = new Vector3(60f, 1f, 60f);

        GameObject player = Make("Player", "Player", new Vector3(0f, 2f, -4f));
        player.layer = LayerMask.NameToLayer("Player");
        Add<DetectableObject>(player, 0.5f);
        ThirdPersonMovement movement = player.AddComponent<ThirdPersonMovement>();
        movement.autoMoveSpeed = 40f; // 5 units a second
        movement.rotateSpeed = 4f;
        MoveToClickPoint clickMove = player.AddComponent<MoveToClickPoint>();
        clickMove.clickableDistance = 100f;
        Baskets(player);
        GroundCaster caster = player.AddComponent<GroundCaster>();
        caster.dwnCastHeight = caster.fwdCastHeight = 3f;

        // The MainCamera tag is what Camera.main searches for. Click projects world points through
        // this camera's position and rotation at the moment of the click.
        GameObject camera = Make("Main Camera", "MainCamera", new Vector3(0f, 8f, -20f));
        Camera view = camera.AddComponent<Camera>();
        camera.AddComponent<CameraAngle>();
        camera.AddComponent<SwarmDirector>().clickableDistance = 100f;

        GameObject entrance = Make("Entrance", "Entrance", new Vector3(0f, 2f, 12f));
        Add<DetectableObject>(entrance, 1f);

        // Each side flower's pollen starts about 3.04 units from its worker, from (±8, 2, 2) to
        // (±8, 1.5, 5), inside the 4-unit detection radius. The middle pollen is about 8.26 units
        // from either worker.
        GameObject[] workers = { Worker("Worker 1", new Vector3(-8f, 2f, 2f), 4f), Worker("Worker 2", new Vector3(8f, 2f, 2f), 4f) };
        Flower("West flower", new Vector3(-8f, 1.5f, 5f), 2);
        Flower("East flower", new Vector3(8f, 1.5f, 5f), 2);
        GameObject playersPollen = Flower("Middle flower", new Vector3(0f, 1.5f, 4f), 1);

        Dictionary<GameObject, string> carriers = new Dictionary<GameObject, string>();
        Dictionary<string, string> seen = new Dictionary<string, string>();
        // Prints line only when value differs from the last value printed under key, and always
        // prints a key's first value. For the hour key, (int)sky.time / 3 turns 20.4 into 6 and
        // 21.2 into 7, so the hour line prints as the time passes 21.
        void Show(string key, string value, string line)
        {
            if (seen.TryGetValue(key, out string last) && last == value) return;
            seen[key] = value;
            Console.WriteLine(line);
        }
        // Points the mouse at the screen projection of a world point and queues a press. Step
        // moves queued presses into the down set at its start, so GetMouseButtonDown reports the
        // click during that frame's Step only. Button 2 is logged as middle and any other button
        // as left.
        void Click(int button, Vector3 point, string what)
        {
            Input.mousePosition = view.WorldToScreenPoint(point);
            Input.PressMouseButton(button);
            Console.WriteLine($"[input] {(button == 2 ? "middle" : "left")}-click on {what}");
        }

        bool striking = false;
        const float deltaTime = 0.02f;
        // Runs 4001 frames, from 0.00 s to 80.00 s. Each frame's input is set before its Step and
        // the state is read after it.
        for (int frame = 0; frame <= 4000; frame++)
        {
            string at = $"{frame * deltaTime,6:F2}s";
            if (frame == 20) Click(2, playersPollen.transform.position, "the middle flower's pollen");
            if (frame == 200) Click(2, entrance.transform.position, "the entrance");
            // An axis keeps its value until it is set again, so the key is held for the Steps of
            // frames 215 to 224. At 40 / 8 = 5 units a second, 10 frames of 0.1 units move the
            // player 1 unit along its forward.
            if (frame == 215) { Input.SetAxis("Vertical", 1f); Console.WriteLine("[input] hold the forward key"); }
            if (frame == 225) { Input.SetAxis("Vertical", 0f); Console.WriteLine("[input] let go of the forward key"); }
            if (frame == 240) Click(2, entrance.transform.position, "the entrance");
            if (frame == 500) Click(0, new Vector3(-5f, 0f, 0f), "the ground at (-5.00, 0.00, 0.00)");
            // Held for the Steps of frames 600 to 604, then reset at 605.
            if (frame == 600) { Input.SetAxis("Mouse ScrollWheel", -0.05f); Console.WriteLine("[input] scroll the wheel"); }
            if (frame == 605) Input.SetAxis("Mouse ScrollWheel", 0f);
            Engine.Step(deltaTime);

            // A pollen in workerPollen that carriers does not hold yet is a new pickup. Its label
            // comes from its parent (the basket) and grandparent (the carrier), so the pollen must
            // hang two levels below its carrier.
            foreach (GameObject pollen in scoreboard.workerPollen.Where(p => !carriers.ContainsKey(p)))
            {
                carriers[pollen] = $"{pollen.transform.parent.parent.name}'s {pollen.transform.parent.name}";
                Console.WriteLine($"{at} {carriers[pollen]} picks up {pollen.name}");
            }
            // A pollen counts as banked once it shows up in collected while carriers still holds
            // it. Removing it makes the banking line print once, and a banked pollen never seen in
            // workerPollen prints nothing.
            foreach (GameObject pollen in scoreboard.collected.Where(carriers.ContainsKey).ToList())
            {
                Console.WriteLine($"{at} {carriers[pollen]} banks its pollen at the entrance");
                carriers.Remove(pollen);
            }
            Show("score", $"{scoreboard.collected.Count}/{scoreboard.workerPollen.Count}", $"{at} scoreboard: {scoreboard.collected.Count} banked, {scoreboard.workerPollen.Count} carried");
            foreach (GameObject worker in workers)
            {
                GameObject target = worker.GetComponent<CollectNavigator>().target;
                Show(worker.name + " target", target ? target.name : "none", $"{at} {worker.name} targets {(target ? target.name : "nothing")}");
                GameObject trail = worker.GetComponent<TrailRandomizer>().currentTrail;
                if (trail) Show(worker.name + " trail", trail.name, $"{at} {worker.name} shows {trail.name}");
            }
            Show("click moving", clickMove.isClickMoving + " " + clickMove.target, $"{at} player {(clickMove.isClickMoving ? "flies to " + clickMove.target : "stops click-moving")}");
            Show("swarm target", swarm.otherTarget.ToString(), $"{at} swarm's tether target: {swarm.otherTarget}");
            Show("tilt", camera.transform.localEulerAngles.x.ToString("F1"), $"{at} camera tilt: {camera.transform.localEulerAngles.x:F1} degrees");
            Show("hour", ((int)sky.time / 3).ToString(), $"{at} hour {sky.time:F1}: sun intensity {sky.sunObject.intensity:F2}, rain {(sky.rainSource.isPlaying ? sky.rainSource.clip.name : "none")} at volume {sky.rainSource.volume:F2}, " +
                $"clouds {sky.cloudMaterial.GetFloat("_clscale"):F2}/{sky.cloudMaterial.GetFloat("_cmscale"):F2}/{sky.cloudMaterial.GetFloat("_chscale"):F2}, storm sky {sky.stormSky.GetFloat("_Fade"):F2}, wind {sky.windzones[0].windMain:F2}");
            Show("rain", sky.rainSource.isPlaying ? sky.rainSource.clip.name : "none", $"{at} weather changes: rain {(sky.rainSource.isPlaying ? sky.rainSource.clip.name : "stops")}");
            Show("moon", sky.moonMaterial.GetTextureOffset("_MainTex").ToString(), $"{at} moon phase offset {sky.moonMaterial.GetTextureOffset("_MainTex")}");
            // striking holds the previous frame's result, so a strike prints on the frame a bolt's
            // renderer turns on, not on every frame it stays on.
            bool strike = sky.lightbolts.Any(b => b.GetComponent<Renderer>().enabled);
            if (strike && !striking) Console.WriteLine($"{at} lightning strikes");
            striking = strike;
            // Frames 0, 500, …, 4000 give one line every 10 seconds, 9 in all.
            if (frame % 500 == 0)
                Console.WriteLine($"{at} positions: player {player.transform.position}, " + string.Join(", ", workers.Select(w => $"{w.name} {w.transform.position}")));
        }
        Console.WriteLine($"Scoreboard: {scoreboard.collected.Count} pollen banked, {scoreboard.workerPollen.Count} carried");
    }
}
