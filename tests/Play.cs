using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the game as the example does: its scenes, its typed input, the stand-in's frames.
static class Play
{
    public static void Load(string scene)
    {
        // The host is reset before scenes are registered, so no state carries over between tests.
        Host.Reset();
        Scenes.Register();
        Host.Load(scene);
    }

    /// <summary>
    /// The first word is a frame count, the rest are inputs for those frames or a click.
    /// </summary>
    public static void Input(string line) { Program.Run(line.Split(' ')); }

    /// <summary>
    /// An object that cannot be found throws here rather than returning null.
    /// </summary>
    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    public static PlayerController Player { get { return Get<PlayerController>("Player"); } }

    public static string Scene { get { return SceneManager.GetActiveScene().name; } }

    public static int Count(string name) { return Host.Objects.Count(g => g.name == name); }

    // The audio source that the AudioManager made for a clip, if it is still there.
    public static AudioSource Sound(string clip)
    {
        Transform source = GameObject.Find("AudioManager").transform.Find(clip + " Source");
        // A removed source gives null, not an exception.
        return source ? source.GetComponent<AudioSource>() : null;
    }

    public static void Place(string name, float x, float y) { GameObject.Find(name).transform.position = new Vector3(x, y, 0); }
}
