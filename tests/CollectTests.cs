/*
 * Tests pollen collection: a worker fills its left basket, then its right, ignores pollen while
 * both are full, and at the Entrance banks both into Scoreboard.collected, right basket first,
 * with the banked pollen destroyed. The player banks the same way without a navigator, and a
 * collision switches on a pollen's effect. Each test builds a fresh scene with the Scene helper.
 * Some tests let the worker fly for up to a capped number of frames; others turn movement off and
 * place it by hand, running one frame after each move.
 */
using BehaviorDesigner.Runtime;
using UnityEngine;
using Xunit;

public class CollectTests
{
    [Fact]
    public void WorkerFliesToPollenAndCarriesItInItsLeftBasket()
    {
        Scene.World();
        GameObject worker = Scene.Worker(0f, 1f, 0f);
        GameObject pollen = Scene.Pollen(3f, 1f, 0f), next = Scene.Pollen(3f, 1f, 3f);

        // Frames run one at a time so the loop stops on the first frame the pollen is carried; 500
        // is only a cap, and the asserts below fail if it is reached.
        for (int frame = 0; frame < 500 && !Scene.Scoreboard.workerPollen.Contains(pollen); frame++) Scene.Run(1);

        Assert.Contains(pollen, Scene.Scoreboard.workerPollen);
        Assert.Equal("leftBasket", pollen.transform.parent.name);
        Assert.Equal(3f, worker.transform.position.x, 0.7f);

        // With the first pollen carried, it goes on to the next one, banks both and then takes a new one.
        for (int frame = 0; frame < 1500 && Scene.Scoreboard.collected.Count < 2; frame++) Scene.Run(1);
        // next was picked up second, so it sat in the right basket, and the right basket is banked
        // before the left, as the second test also shows.
        Assert.Equal(new[] { next, pollen }, Scene.Scoreboard.collected);
        GameObject last = Scene.Pollen(10f, 1f, 2f);
        for (int frame = 0; frame < 500 && !Scene.Scoreboard.workerPollen.Contains(last); frame++) Scene.Run(1);
        Assert.Contains(last, Scene.Scoreboard.workerPollen);
    }

    /// <summary>
    /// Walks from a pollen to its flower through the collectible's parent transform, so tests can
    /// read that flower's stamen list.
    /// </summary>
    static Flower FlowerOf(GameObject pollen) => pollen.GetComponent<CollectibleObject>().collectibleParent.parent.GetComponent<Flower>();

    [Fact]
    public void WorkerFillsLeftThenRightIgnoresAThirdAndBanksBothAtTheEntrance()
    {
        // With movement off, the worker only goes where the test puts it, one frame per spot.
        Scene.World().canMove = false;
        GameObject worker = Scene.Worker(0f, 1f, 0f);
        GameObject first = Scene.Pollen(2f, 1f, 0f), second = Scene.Pollen(4f, 1f, 0f), third = Scene.Pollen(6f, 1f, 0f);
        Collect collect = worker.GetComponent<Collect>();
        Scene.Run(1);
        Assert.Same(Scene.Player.transform, worker.GetComponent<BehaviorTree>().variables["Player"]);
        Assert.Same(GameObject.FindGameObjectWithTag("Entrance").transform, worker.GetComponent<BehaviorTree>().variables["Entrance"]);

        // third is reached when both baskets are already full, so it must stay a free Pollen on
        // its flower.
        foreach (GameObject pollen in new[] { first, second, third })
        {
            worker.transform.position = pollen.transform.position;
            Scene.Run(1);
        }

        Assert.Equal("leftBasket", first.transform.parent.name);
        Assert.Equal("rightBasket", second.transform.parent.name);
        Assert.Equal(new[] { first, second }, Scene.Scoreboard.workerPollen);
        Assert.True(collect.basketsFull);
        Assert.Equal("Carried Pollen", first.tag);
        Assert.False(second.GetComponent<SphereCollider>().enabled);
        Assert.Empty(FlowerOf(first).stamen);
        Assert.Equal("Pollen", third.tag);
        Assert.Single(FlowerOf(third).stamen);

        worker.transform.position = GameObject.FindGameObjectWithTag("Entrance").transform.position;
        Scene.Run(1);

        Assert.Equal(new[] { second, first }, Scene.Scoreboard.collected);
        Assert.Empty(Scene.Scoreboard.workerPollen);
        // Unity's overloaded == makes a destroyed pollen compare equal to null.
        Assert.True(first == null && second == null);
        Assert.DoesNotContain(first, worker.GetComponent<CollectNavigator>().queue);
        Assert.DoesNotContain(second, worker.GetComponent<CollectNavigator>().queue);
    }

    [Fact]
    public void PlayerWithNoNavigatorBanksTheSameWay()
    {
        Scene.World();
        Scene.Baskets(Scene.Player);
        GameObject pollen = Scene.Pollen(0f, 1f, -15f);

        Scene.Player.transform.position = pollen.transform.position;
        Scene.Run(1);
        Assert.Equal("leftBasket", pollen.transform.parent.name);

        Scene.Player.transform.position = GameObject.FindGameObjectWithTag("Entrance").transform.position;
        Scene.Run(1);
        Assert.Equal(new[] { pollen }, Scene.Scoreboard.collected);
        Assert.True(pollen == null);
    }

    [Fact]
    public void PollenShowsItsEffectOnACollision()
    {
        Scene.World();
        GameObject pollen = Scene.Make("Pollen", "Pollen", 0f, 5f, 0f);
        Scene.Sphere<Pollen>(pollen, 0.1f, false);
        GameObject effect = Scene.Make("Effect");
        effect.transform.SetParent(pollen.transform);
        effect.SetActive(false);
        Scene.Run(1);
        Assert.False(effect.activeSelf);

        // The stone's sphere, radius 0.2, sits 0.2 above the pollen's centre, so it reaches that
        // centre and the next frame reports a new contact.
        Scene.Sphere<Rigidbody>(Scene.Make("Stone", "Untagged", 0f, 5.2f, 0f), 0.2f, false);
        Scene.Run(1);
        Assert.True(effect.activeSelf);
    }
}
