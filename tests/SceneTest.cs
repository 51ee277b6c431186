using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene holding the game with its parts, built under an inactive
/// root as a scene loads; Wake activates it.
/// </summary>
public abstract class SceneTest
{
    protected const float dt = 1 / 64f;
    protected readonly Transform root;
    protected readonly bcGame game;

    protected SceneTest()
    {
        Engine.NewScene();
        Application.isEditor = false;
        Application.isPlaying = true;
        root = new GameObject("Scene").transform;
        root.gameObject.SetActive(false);
        game = OpeningScene.MakeGame(root);
    }

    protected T Add<T>(string name, Component parent = null) where T : Component =>
        OpeningScene.Add<T>(name, parent ? parent.transform : root);

    protected void Wake() => root.gameObject.SetActive(true);

    protected static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += dt) Engine.Frame(dt);
    }
}
