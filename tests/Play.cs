using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the host as a player would: a fresh engine on a scene, then host commands.</summary>
static class Play
{
    public static void Scene(int scene, params string[] commands)
    {
        Host.Start(scene);
        Engine.Log.Clear();
        Run(commands);
    }

    public static void Run(params string[] commands)
    {
        foreach (var command in commands)
            Host.Exec(command);
    }

    /// <summary>Runs the commands with the log cleared first.</summary>
    public static void Then(params string[] commands)
    {
        Engine.Log.Clear();
        Run(commands);
    }

    public static Transform T(string name) { return GameObject.Find(name).transform; }

    public static string Sprite(string name) { return GameObject.Find(name).GetComponent<SpriteRenderer>().sprite?.name; }

    public static bool Saw(string line) { return Engine.Log.Contains(line); }

    public static int Count(string line) { return Engine.Log.Count(l => l == line); }

    public static void At(float x, float y, Vector3 position)
    {
        Assert.Equal(x, position.x, 2);
        Assert.Equal(y, position.y, 2);
    }
}
