using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EngineTests
{
    [Fact]
    public void J21_SceneryDriftsLeftATenthAStep()
    {
        SceneManager.Register("Drift", () => new GameObject("Clouds").AddComponent<AreaMove>().transform.position = new Vector3(5f, 3f, 0f));
        Loop.Load("Drift");
        for (int i = 0; i < 10; i++) Loop.Frame();
        Assert.Equal(4f, GameObject.Find("Clouds").transform.position.x, 3);
        Assert.Equal(3f, GameObject.Find("Clouds").transform.position.y, 3);
    }
}
