// Shared set-up: a cleared stand-in with the room's layer settings and a main camera.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Stage
{
    protected GameObject camera;
    protected int loads;

    protected Stage()
    {
        Engine.Clear();
        Room.Settings();
        MakeCamera();
    }

    void MakeCamera()
    {
        camera = Room.MainCamera();
    }

    /// <summary>
    /// Starts the scenes; each load is counted and gets a new camera.
    /// </summary>
    protected void Begin(params string[] scenes)
    {
        SceneManager.sceneLoaded += scene => {
            loads++;
            MakeCamera();
        };
        Engine.Begin(scenes);
    }

    protected static void Press(int frames, params KeyCode[] keys)
    {
        Engine.Hold(keys);
        Engine.Frame(frames);
        Engine.ReleaseAll();
    }

    protected static void At(float x, float y, GameObject thing)
    {
        Assert.Equal(x, thing.transform.position.x, 2);
        Assert.Equal(y, thing.transform.position.y, 2);
    }

    protected static GameObject Wall(float x, float y)
    {
        return Room.Make("Wall", "Wall", x, y, true);
    }

    /// <summary>
    /// An enemy that stands still: health and a body, no wanderer.
    /// </summary>
    protected static GameObject Target(float x, float y)
    {
        GameObject target = Room.Make("Target", "enemy", x, y, true);
        target.AddComponent<Rigidbody>();
        target.AddComponent<Movement>();
        target.AddComponent<HealthSystem>();
        return target;
    }

    protected static void Face(GameObject player, string way)
    {
        player.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "player_" + way };
    }

    protected static float Health(GameObject thing)
    {
        return thing.GetComponent<HealthSystem>().GetCurrentHealth();
    }

    protected static int Count<T>() where T : Object
    {
        return Object.FindObjectsOfType<T>().Length;
    }

    /// <summary>
    /// The engine's log lines, starting with the given text, written while the frames run.
    /// </summary>
    protected static string Log(string start, int frames)
    {
        TextWriter before = System.Console.Error;
        StringWriter log = new StringWriter();
        System.Console.SetError(log);
        Engine.Frame(frames);
        System.Console.SetError(before);
        return string.Join("\n", log.ToString().Split('\n').Where(l => l.StartsWith(start)));
    }
}
