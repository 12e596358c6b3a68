/*
 * Checks how a worker picks what to fly to. The detector queues collectibles inside a radius. The
 * navigator claims a free one, falls back to the player, and turns to the entrance once both
 * baskets are full. The speed chooser sets speed and force from the pursued quarry. Each test
 * builds a fresh world through Scene, runs a few 0.02-second frames and reads public fields.
 */
using UnityEngine;
using UnitySteer.Behaviors;
using Xunit;

public class NavigationTests
{
    [Fact]
    public void NearestFreePollenIsClaimedOnceAndACollectedOneIsSkipped()
    {
        Scene.World().canMove = false;
        // The free pollen at x = 2 is one unit from the second worker and two from the first, yet
        // the first-made worker is expected to hold the claim and the second to get no target. The
        // third worker, one unit from the collected pollen, also stays without one.
        GameObject first = Scene.Worker(0f, 1f, 0f), second = Scene.Worker(1f, 1f, 0f), third = Scene.Worker(20f, 1f, 0f);
        GameObject free = Scene.Pollen(2f, 1f, 0f), collected = Scene.Pollen(21f, 1f, 0f);
        collected.GetComponent<CollectibleObject>().isCollected = true;

        Scene.Run(3);

        CollectibleObject claimed = free.GetComponent<CollectibleObject>();
        Assert.Same(free, first.GetComponent<CollectNavigator>().target);
        Assert.True(claimed.isTargeted);
        Assert.Same(first, claimed.targetedBy);
        Assert.Same(free.GetComponent<DetectableObject>(), first.GetComponent<SteerForPursuit>()._quarry);
        Assert.Null(second.GetComponent<CollectNavigator>().target);
        Assert.Null(third.GetComponent<CollectNavigator>().target);
        Assert.False(collected.GetComponent<CollectibleObject>().isTargeted);
    }

    [Fact]
    public void AnEmptyQueueTargetsThePlayerAndFullBasketsPursueTheEntrance()
    {
        Scene.World().canMove = false;
        GameObject worker = Scene.Worker(0f, 1f, 0f);
        Scene.Run(2);
        Assert.Same(Scene.Player, worker.GetComponent<CollectNavigator>().target);
        Assert.Same(Scene.Player.GetComponent<DetectableObject>(), worker.GetComponent<SteerForPursuit>()._quarry);

        // Both pollens sit on the worker itself, one for each of the two baskets Scene.Baskets
        // attaches. With them taken, the quarry is expected to switch from the player to the
        // Entrance.
        Scene.Pollen(0f, 1f, 0f);
        Scene.Pollen(0f, 1f, 0f);
        Scene.Run(2);
        Assert.Same(GameObject.FindGameObjectWithTag("Entrance").GetComponent<DetectableObject>(), worker.GetComponent<SteerForPursuit>()._quarry);
    }

    [Fact]
    public void DetectorQueuesEachCollectibleInItsRadiusOnceAndFollowsTheControllersRadius()
    {
        SwarmController swarm = Scene.World();
        swarm.canMove = false;
        GameObject worker = Scene.Worker(0f, 1f, 0f);
        // Distances from the worker are 2, 4 and 7 against the starting radius of 5, so only near
        // and inRadius should be queued. The stone at distance 1 is nearer but is no collectible,
        // so nearestCollectible is expected to be near.
        GameObject near = Scene.Pollen(0f, 1f, 2f), inRadius = Scene.Pollen(0f, 1f, 4f), outside = Scene.Pollen(0f, 1f, 7f);
        Scene.Sphere<Rigidbody>(Scene.Make("Stone", "Untagged", 0f, 1f, 1f), 0.2f);
        ObjectDetector detector = worker.GetComponent<ObjectDetector>();

        Scene.Run(3);
        Assert.Equal(2, worker.GetComponent<CollectNavigator>().queue.Count);
        Assert.Contains(inRadius, worker.GetComponent<CollectNavigator>().queue);
        Assert.Same(near.transform, detector.nearestCollectible);

        // Only the controller's radius is raised, to 8. The detector is expected to follow it and
        // queue outside at 7, despite its own serialized 5.
        swarm.detectionRadius = 8f;
        Scene.Run(2);
        Assert.Contains(outside, worker.GetComponent<CollectNavigator>().queue);
    }

    [Theory]
    [InlineData("Pollen", 1f, 1.2f)]
    [InlineData("Player", 2f, 0.3f)]
    [InlineData("Player", 10f, 10f)]
    [InlineData("Player", 20f, 5f)]
    [InlineData("Entrance", 1f, 0.6f)]
    [InlineData(null, 1f, 0.6f)]
    public void SpeedChooserPicksTheBandOfItsQuarry(string quarryTag, float distanceFromPlayer, float speed)
    {
        Scene.World();
        GameObject bee = Scene.Make("Bee", "Untagged", distanceFromPlayer, 1f, -20f);
        bee.AddComponent<AutonomousVehicle>().CanMove = false;
        SteerForPursuit pursuit = bee.AddComponent<SteerForPursuit>();
        bee.AddComponent<SpeedChooser>().playerBubbleSpeed = 0.3f;
        if (quarryTag == "Player") pursuit._quarry = Scene.Player.GetComponent<DetectableObject>();
        else if (quarryTag != null) pursuit._quarry = Scene.Make("Quarry", quarryTag).AddComponent<DetectableObject>();

        Scene.Run(1);

        Assert.Equal(speed, bee.GetComponent<AutonomousVehicle>().MaxSpeed);
        Assert.Equal(speed, bee.GetComponent<AutonomousVehicle>().MaxForce);
    }
}
