// The start: does the engine's part for the scripts and no more. It registers the scenes, starts in "Menu",
// feeds the presses given on the command line and runs frames, and prints each scene loaded and, after each
// beat tick, one line of what the screen shows.
//   dotnet run --project example -- SECONDS [KEY@SECONDS ...]   KEY: A, Z, E, R, Fire1 or Click
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register(name => Console.WriteLine("scene " + name));
        SceneManager.LoadScene("Menu");
        Run(float.Parse(args[0], CultureInfo.InvariantCulture), args.Skip(1), Console.WriteLine);
    }

    // Runs frames for the given seconds, each press KEY@SECONDS counted from the start of the run. A beat tick
    // shows on screen as the progress bar starting again.
    public static void Run(float seconds, IEnumerable<string> presses, Action<string> beat)
    {
        float start = Time.time, width = 0;
        var pending = presses.Select(press => press.Split('@'))
            .Select(press => (key: press[0] == "Click" ? "Mouse0" : press[0], at: start + float.Parse(press[1], CultureInfo.InvariantCulture))).ToList();
        ProgressBar bar = null;
        while (Time.time < start + seconds)
        {
            foreach (var press in pending.Where(press => press.at <= Time.time).ToList())
            {
                Engine.Press(press.key);
                pending.Remove(press);
            }
            Engine.Frame();
            ProgressBar shown = UnityEngine.Object.FindObjectOfType<ProgressBar>();
            if (shown != null && shown == bar && shown.transform.localScale.x < width)
                beat(Screen());
            bar = shown;
            width = shown == null ? 0 : shown.transform.localScale.x;
        }
    }

    static string Screen()
    {
        GameObject manager = GameObject.Find("GameManager");
        GameManagerScript game = manager.GetComponent<GameManagerScript>();
        var popups = Enumerable.Range(1, 10).Select(i => GameObject.Find("Text (" + i + ")")).Where(text => text != null);
        string line = FormattableString.Invariant($"{Time.time:F2}s clip={manager.GetComponent<MusicManager>().m_source.clip.name}")
            + " " + manager.GetComponent<ScoreManager>().scoreText.text + " lives=" + game.TimeText.text
            + " popups=[" + string.Join(" ", popups.Select(text => text.GetComponent<TextMesh>().text)) + "]"
            + " fish=" + Places("Fish") + " sharks=" + Places("Shark") + " platforms=" + Places("Plateform")
            + " globe=" + (GameObject.Find("Globe").GetComponent<Globe>()._inflated ? "inflated" : "deflated")
            + " eel=" + Place(GameObject.Find("Anguille").transform.GetComponentsInChildren<Transform>()[1]);
        if (game.endText.color.a > 0)
            line += " end=\"" + game.endText.text.Replace("\n", " ").Replace("  ", " ") + "\"";
        return line;
    }

    static string Places(string tag) => "[" + string.Join(" ", GameObject.FindGameObjectsWithTag(tag).Select(go => Place(go.transform))) + "]";

    static string Place(Transform transform) => FormattableString.Invariant($"({transform.position.x:F1},{transform.position.y:F1})");
}
