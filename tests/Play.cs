using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine and the game keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game through the host, as a user types its commands.</summary>
static class Play
{
    /// <summary>A new run whose saved progress the game itself wipes, through AppController.clear.</summary>
    public static AppController Fresh(Action<AppController> configure = null) =>
        Host.Boot(app =>
        {
            app.clear = true;
            configure?.Invoke(app);
        });

    /// <summary>Runs the host's commands and gives what they printed.</summary>
    public static string Run(params string[] lines) => Capture(() =>
    {
        foreach (var line in lines)
            Host.Step(line);
    });

    public static string Capture(Action action)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>The commands that play a level through with that many stars.</summary>
    public static string[] Complete(int level, int stars) =>
        new[] { "load Level" + level, "tap Screen" }
            .Concat(Enumerable.Range(1, stars).Select(i => "contact OnTriggerEnter2D Ball Star" + i))
            .Concat(new[] { "wait 2", "contact OnTriggerEnter2D Ball EndZone" }).ToArray();

    public static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>The first active object of the path's first name, then its children by name, active or not.</summary>
    public static GameObject Find(string path)
    {
        var names = path.Split('/');
        var found = GameObject.Find(names[0]);
        foreach (var name in names.Skip(1))
            found = Enumerable.Range(0, found.transform.childCount).Select(i => found.transform.GetChild(i).gameObject).First(c => c.name == name);
        return found;
    }

    public static string Text(string path) => Find(path).GetComponent<TMP_Text>().text;
}
