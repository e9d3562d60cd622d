// Drives the example's scenes frame by frame with input, as the example does.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static readonly List<string> loaded = new List<string>();

    static Play()
    {
        Scenes.Register(loaded.Add);
    }

    // Loads "Game" and runs its first frame.
    public static GameObject Game()
    {
        SceneManager.LoadScene("Game");
        Engine.Frame();
        return GameObject.Find("GameManager");
    }

    // Runs frames for the given seconds with presses KEY@SECONDS; returns the time of each beat tick.
    public static List<float> Run(float seconds, params string[] presses)
    {
        var beats = new List<float>();
        Program.Run(seconds, presses, line => beats.Add(Time.time));
        return beats;
    }
}
