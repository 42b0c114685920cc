using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine with the example's scenes, and fails if a script logged an
// exception, but for one: back in the menu, the labels of levels not yet played read past the end
// of the list of counters, as MenuCollectibleCount's own comment says.
public abstract class GameTest : IDisposable
{
    readonly StringWriter errors = new StringWriter();
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Engine.Clear();
        Console.SetError(errors);
        Console.SetOut(output);
        Scenes.Register();
    }

    public void Dispose() => Assert.All(errors.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries),
        line => Assert.StartsWith("ArgumentOutOfRangeException in MenuCollectibleCount", line));

    protected static void Load(string scene, float seconds)
    {
        SceneManager.LoadScene(scene);
        Engine.Run(seconds);
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static Transform Player => GameObject.Find("Player").transform;

    // Puts the player at (x, y) for a frame, as a dash through that place would.
    protected static void Touch(float x, float y, float seconds = 1 / 60f)
    {
        Player.position = new Vector3(x, y, 0);
        Engine.Run(seconds);
    }

    // The pointer over world point (x, y) of a level, whose camera is centred: 108 pixels a unit.
    protected static void Pointer(float x, float y) => Input.mousePosition = new Vector3(960 + 108 * x, 540 + 108 * y, 0);

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f) =>
        Assert.True(Vector3.Distance(expected, actual) < tolerance, $"expected {(Vector2)expected}, got {(Vector2)actual}");
}
