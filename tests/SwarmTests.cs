/*
 * Checks how SwarmController pushes its settings onto each worker's steering behaviours. The tests
 * cover which behaviour a single steering type enables, where a tether is anchored, and which
 * tuning values and weights are written. They also check that the trail randomizer lights one
 * trail. Scene.World returns the controller in Pursuit mode with canMove on; tests change its
 * fields, run one or two 0.02-second frames and read the worker components.
 */
using System;
using UnityEngine;
using UnitySteer.Behaviors;
using Xunit;
using SteeringType = SwarmController.SteeringType;

public class SwarmTests
{
    [Fact]
    public void PlayerChoiceTethersTheWorkersToThePlayerAsItMoves()
    {
        SwarmController swarm = Scene.World();
        swarm.steeringType = SteeringType.Tether;
        swarm.swarmChoice = SwarmController.SwarmChoices.Player;
        SteerForTether tether = Scene.Worker(0f, 1f, 0f).GetComponent<SteerForTether>();

        Scene.Run(1);
        Assert.Equal(Scene.Player.transform.position, tether._tetherPosition);

        // The tether anchor is expected to keep tracking the player as it moves, not only on the
        // first frame.
        Scene.Player.transform.position = new Vector3(4f, 2f, -3f);
        Scene.Run(1);
        Assert.Equal(new Vector3(4f, 2f, -3f), tether._tetherPosition);
    }

    [Fact]
    public void TargetChoiceTethersTheWorkersToALeftClickWithinReach()
    {
        SwarmController swarm = Scene.World();
        swarm.steeringType = SteeringType.Tether;
        swarm.swarmChoice = SwarmController.SwarmChoices.Target;
        SteerForTether tether = Scene.Worker(0f, 1f, 0f).GetComponent<SteerForTether>();
        Scene.Ground();
        SwarmDirector director = Scene.Camera().gameObject.AddComponent<SwarmDirector>();
        director.clickableDistance = 30f;

        // The first point is about 17 units from the camera and 24 from the player, inside the
        // reach of 30. It should become both otherTarget and the tether anchor.
        Scene.Click(0, new Vector3(-5f, 0f, 3f));
        Scene.Run(2);
        Assert.Equal(new Vector3(-5f, 0f, 3f), swarm.otherTarget);
        Assert.Equal(new Vector3(-5f, 0f, 3f), tether._tetherPosition);

        director.clickableDistance = 5f;
        // The second point is 15 units from the camera and about 21 from the player, beyond 5
        // either way. The earlier target is expected to stay.
        Scene.Click(0, new Vector3(2f, 0f, 1f));
        Scene.Run(2);
        Assert.Equal(new Vector3(-5f, 0f, 3f), swarm.otherTarget);
    }

    /// <summary>
    /// These are the seven behaviours a single steering type chooses between. SteerForForward and
    /// SteerForNavmesh are not listed, and the three neighbour behaviours are checked separately.
    /// </summary>
    static readonly Type[] movers = { typeof(SteerForTether), typeof(SteerToFollow), typeof(SteerForPursuit), typeof(SteerForWander), typeof(SteerForEvasion), typeof(SteerForFear), typeof(SteerForPoint) };

    [Theory]
    [InlineData(SteeringType.Tether, typeof(SteerForTether))]
    [InlineData(SteeringType.Follow, typeof(SteerToFollow))]
    [InlineData(SteeringType.Pursuit, typeof(SteerForPursuit))]
    [InlineData(SteeringType.Wander, typeof(SteerForWander))]
    [InlineData(SteeringType.Evasion, typeof(SteerForEvasion))]
    [InlineData(SteeringType.Fear, typeof(SteerForFear))]
    [InlineData(SteeringType.Point, typeof(SteerForPoint))]
    public void EachSingleSteeringTypeRunsItsOwnBehaviourAloneWithItsTuning(SteeringType type, Type own)
    {
        SwarmController swarm = Scene.World();
        GameObject worker = Scene.Worker(0f, 1f, 0f);
        swarm.steeringType = type;
        // Every toggle is switched on, so any mover left disabled shows that a single steering
        // type overrides the toggles.
        swarm.steerForTether = swarm.steerToFollow = swarm.steerForPursuit = swarm.steerForPoint = swarm.steerForWander = swarm.steerForEvasion = swarm.steerForFear = true;
        swarm.tetherDistance = 7f;
        swarm.followTarget = Scene.Player.transform;
        swarm.acceptableDistance = 3f;
        swarm.pursuitQuarry = GameObject.FindGameObjectWithTag("Entrance").GetComponent<DetectableObject>();
        swarm.maxLatitudeSide = 4f;
        swarm.predictionTime = 5f;
        swarm.maxEvents = 9;
        swarm.considerVelocity = true;

        Scene.Run(1);

        foreach (Type mover in movers) Assert.Equal(mover == own, ((Behaviour)worker.GetComponent(mover)).enabled);
        Assert.False(worker.GetComponent<SteerForSeparation>().enabled || worker.GetComponent<SteerForCohesion>().enabled || worker.GetComponent<SteerForAlignment>().enabled);
        // Each case checks one tuning value the controller copied across. For Pursuit the quarry
        // is the Entrance at x = 10, so one frame with canMove on should already move the worker
        // off x = 0 toward it.
        Assert.True(type switch
        {
            SteeringType.Tether => worker.GetComponent<SteerForTether>()._maximumDistance == 7f,
            SteeringType.Follow => worker.GetComponent<SteerToFollow>()._target == Scene.Player.transform,
            SteeringType.Pursuit => worker.GetComponent<SteerForPursuit>()._acceptableDistance == 3f && worker.transform.position.x > 0f,
            SteeringType.Wander => worker.GetComponent<SteerForWander>()._maxLatitudeSide == 4f,
            SteeringType.Evasion => worker.GetComponent<SteerForEvasion>()._predictionTime == 5f,
            SteeringType.Fear => worker.GetComponent<SteerForFear>()._maxEvents == 9,
            _ => worker.GetComponent<SteerForPoint>()._considerVelocity,
        });
    }

    [Fact]
    public void UseWeightsWritesWeightsAndTuningAndLeavesEnabledToTheToggles()
    {
        SwarmController swarm = Scene.World();
        GameObject[] workers = { Scene.Worker(0f, 1f, 0f), Scene.Worker(3f, 1f, 0f) };
        swarm.steeringType = SteeringType.UseWeights;
        swarm.steerForTether = true;
        swarm.steerForWander = false;
        // In UseWeights mode the toggles decide what is enabled. The wander weight is still
        // expected to be written while wander stays disabled, on both workers.
        swarm.tetherWeight = 3;
        swarm.wanderWeight = 5;
        swarm.probeRadius = 0.7f;
        swarm.canMove = false;
        swarm.drawGizmos = true;

        Scene.Run(1);

        foreach (GameObject worker in workers)
        {
            Assert.True(worker.GetComponent<SteerForTether>().enabled);
            Assert.False(worker.GetComponent<SteerForWander>().enabled);
            Assert.Equal(3f, worker.GetComponent<SteerForTether>()._weight);
            Assert.Equal(5f, worker.GetComponent<SteerForWander>()._weight);
            Assert.Equal(0.7f, worker.GetComponent<SteerForNavmesh>()._probeRadius);
            // Separation is off under every single steering type but is expected on here.
            Assert.True(worker.GetComponent<SteerForSeparation>().enabled);
            Assert.False(worker.GetComponent<AutonomousVehicle>().CanMove);
            Assert.True(worker.GetComponent<AutonomousVehicle>()._drawGizmos);
        }
    }

    [Fact]
    public void TrailRandomizerEnablesExactlyOneTrail()
    {
        TrailRandomizer randomizer = Scene.World().gameObject.AddComponent<TrailRandomizer>();
        for (int i = 0; i < 3; i++)
        {
            GameObject trail = Scene.Make("Trail");
            trail.AddComponent<TrailRenderer>().enabled = false;
            randomizer.trailsToRandomize.Add(trail);
        }

        Scene.Run(1);

        // Scene.World seeds Random with 1, so the same one of the three initially disabled trails
        // is picked each run. The test only requires that exactly one ends up enabled.
        Assert.Single(randomizer.trailsToRandomize, t => t.GetComponent<TrailRenderer>().enabled);
    }
}
