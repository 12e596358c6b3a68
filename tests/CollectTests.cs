using UnityEngine;
using Xunit;

public class CollectTests
{
    [Fact]
    public void WorkerFliesToPollenAndCarriesItInItsLeftBasket()
    {
        Scene.World();
        GameObject worker = Scene.Worker(0f, 1f, 0f);
        GameObject pollen = Scene.Pollen(3f, 1f, 0f);

        for (int frame = 0; frame < 500 && !Scene.Scoreboard.workerPollen.Contains(pollen); frame++) Scene.Run(1);

        Assert.Contains(pollen, Scene.Scoreboard.workerPollen);
        Assert.Equal("leftBasket", pollen.transform.parent.name);
        Assert.Equal(3f, worker.transform.position.x, 0.7f);
    }
}
