using BehaviorDesigner.Runtime;
using UnityEngine;
using UnitySteer.Behaviors;
using Xunit;

// The engine stand-in holds one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the few objects a test needs, as a Unity scene would hold them, and runs frames.
/// </summary>
static class Scene
{
    public static GameObject Make(string name, string tag = "Untagged", float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject;
    }

    public static T Sphere<T>(GameObject gameObject, float radius, bool isTrigger = true) where T : Component, new()
    {
        SphereCollider sphere = gameObject.AddComponent<SphereCollider>();
        sphere.radius = radius;
        sphere.isTrigger = isTrigger;
        return gameObject.AddComponent<T>();
    }

    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Step(0.02f);
    }

    /// <summary>GameController (Scoreboard, SwarmController in Pursuit), Player and Entrance.</summary>
    public static SwarmController World()
    {
        Engine.Reset();
        Random.InitState(1);
        LayerMask.layerNames[8] = "Player";
        LayerMask.layerNames[9] = "Walkable";
        GameObject controller = Make("GameController", "GameController");
        controller.AddComponent<Scoreboard>();
        SwarmController swarm = controller.AddComponent<SwarmController>();
        swarm.steeringType = SwarmController.SteeringType.Pursuit;
        swarm.steerForPursuit = true;
        swarm.canMove = true;
        swarm.detectionRadius = 5f;
        Sphere<DetectableObject>(Make("Player", "Player", 0f, 1f, -20f), 0.5f);
        Sphere<DetectableObject>(Make("Entrance", "Entrance", 10f, 1f, 0f), 1f);
        return swarm;
    }

    /// <summary>Walkable ground whose top is at y = 0.</summary>
    public static GameObject Ground()
    {
        GameObject ground = Make("Ground", "Untagged", 0f, -0.5f, 0f);
        ground.layer = LayerMask.NameToLayer("Walkable");
        ground.AddComponent<BoxCollider>().size = new Vector3(100f, 1f, 100f);
        return ground;
    }

    /// <summary>The main camera, looking down at the origin from above and behind.</summary>
    public static Camera Camera()
    {
        GameObject camera = Make("Main Camera", "MainCamera", 0f, 10f, -10f);
        camera.transform.rotation = Quaternion.Euler(45f, 0f, 0f);
        return camera.AddComponent<Camera>();
    }

    /// <summary>Points the mouse at a world point and presses a button for the next frame.</summary>
    public static void Click(int button, Vector3 point)
    {
        Input.mousePosition = UnityEngine.Camera.main.WorldToScreenPoint(point);
        Input.PressMouseButton(button);
    }

    public static Scoreboard Scoreboard => GameObject.FindGameObjectWithTag("GameController").GetComponent<Scoreboard>();
    public static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    /// <summary>Two baskets, each with its effect, as Collect's serialized fields.</summary>
    public static Collect Baskets(GameObject carrier)
    {
        Collect collect = carrier.AddComponent<Collect>();
        foreach (string side in new[] { "left", "right" })
        {
            GameObject basket = Make(side + "Basket");
            basket.transform.SetParent(carrier.transform);
            basket.transform.localPosition = Vector3.zero;
            GameObject effect = Make(side + "BasketEffect");
            effect.SetActive(false);
            Engine.Serialize(collect, side + "Basket", basket);
            Engine.Serialize(collect, side + "BasketEffect", effect);
        }
        return collect;
    }

    /// <summary>A worker with every part SwarmController and the collecting need.</summary>
    public static GameObject Worker(float x, float y, float z)
    {
        GameObject worker = Make("Worker", "Worker", x, y, z);
        Sphere<AutonomousVehicle>(worker, 0.5f);
        Baskets(worker);
        // The detector runs first and has a radius from the start, so the first pollen is queued before the navigator's first look.
        Engine.Serialize(worker.AddComponent<ObjectDetector>(), "detectionRadius", 5f);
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
        return worker;
    }

    /// <summary>A pollen on layer 10 hanging from a stamen of a new flower.</summary>
    public static GameObject Pollen(float x, float y, float z)
    {
        Flower flower = Make("Flower", "Untagged", x, 0f, z).AddComponent<Flower>();
        GameObject stamen = Make("Stamen", "Untagged", x, y, z);
        stamen.transform.SetParent(flower.transform);
        GameObject pollen = Make("Pollen", "Pollen", x, y, z);
        pollen.layer = 10;
        pollen.transform.SetParent(stamen.transform);
        Sphere<DetectableObject>(pollen, 0.1f);
        pollen.AddComponent<Rigidbody>();
        pollen.AddComponent<CollectibleObject>().collectibleParent = stamen.transform;
        flower.stamen.Add(pollen.transform);
        return pollen;
    }

    /// <summary>A DayNight with every part it drives, on a new world; Awake runs on the first frame.</summary>
    public static DayNight Sky()
    {
        World();
        DayNight sky = Make("Sky").AddComponent<DayNight>();
        sky.sunObject = Make("Sun").AddComponent<Light>();
        sky.moonPivot = Make("Moon pivot");
        sky.moonFlare = sky.moonPivot.AddComponent<LensFlare>();
        sky.moonMaterial = new Material("_Fade");
        sky.cloudMaterial = new Material("_DayNight", "_clscale", "_cmscale", "_chscale");
        sky.starsMaterial = new Material("_DayNight");
        sky.stormSky = new Material("_Fade");
        sky.dayNightMaterials = new[] { new Material("_DayNight") };
        sky.roadMaterials = new[] { new Material("_Glossiness", "_GlossMapScale") };
        GameObject sounds = Make("Sounds");
        sky.ambientSource = sounds.AddComponent<AudioSource>();
        sky.rainSource = sounds.AddComponent<AudioSource>();
        sky.rainSound = new[] { new AudioClip(), new AudioClip() };
        sky.thunderSound = new[] { new AudioClip() };
        sky.particleRain = sounds.AddComponent<ParticleSystem>();
        sky.windzones = new[] { sounds.AddComponent<WindZone>() };
        sky.lightningParent = Make("Lightning");
        GameObject bolt = Make("Bolt");
        bolt.AddComponent<AudioSource>();
        bolt.AddComponent<Light>();
        bolt.AddComponent<Renderer>();
        sky.lightbolts = new[] { bolt };
        sky.startWeatherRandom = false;
        sky.chooseRandomMoon = false;
        return sky;
    }
}
