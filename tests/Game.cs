using UnityEngine;
using UnityEngine.SceneManagement;

// The engine stand-in's state is static: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scenes through SceneManager and looks up their objects.</summary>
static class Game
{
    /// <summary>Loads the scene with a fixed seed and runs its first frame (Start, one step),
    /// with the runner's DifPoint set as the scene wakes.</summary>
    public static PlayerController Load(string scene, float difPoint = 0f)
    {
        Scenes.Register();
        Random.InitState(1);
        Loop.Load(scene);
        if (difPoint > 0f) Get<PlayerController>("Player").DifPoint = difPoint;
        Host.Frame();
        return GameObject.Find("Player")?.GetComponent<PlayerController>();
    }

    /// <summary>Loads the scene with the runner on the ground, past the first 21 steps.</summary>
    public static PlayerController Grounded(string scene, float difPoint = 0f)
    {
        PlayerController runner = Load(scene, difPoint);
        Host.Touch("JumpDetect", "Ground");
        Host.Frames(20);
        return runner;
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static string Scene => SceneManager.GetActiveScene().name;
}
