// The host: does Unity's part for the game's scripts. It makes the AppController asset, builds each
// scene's objects (Scenes.cs), runs the frames and turns typed lines into taps and contacts.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// One frame is a sixtieth of a second, so wait turns seconds into frames: wait 0.5 gives
    /// Math.Round(30) = 30 frames, and wait 0.001 rounds to zero and runs no frame.
    /// </summary>
    const float FrameTime = 1 / 60f;

    /// <summary>
    /// The asset of the current run. Boot replaces it, and the scene builder hands it to each
    /// InitLevel.
    /// </summary>
    public static AppController App;

    public static void Main()
    {
        Boot();
        // Each input line is one command, and the loop ends when ReadLine gives null at the end of
        // input.
        for (string line; (line = Console.ReadLine()) != null;)
            Step(line);
    }

    /// <summary>Starts a new run from a clean engine: the asset, then Lobby. Saved progress stays.</summary>
    public static AppController Boot(Action<AppController> configure = null)
    {
        // Clears every object, timer and coroutine, and restores time scale and volume, so nothing
        // of an earlier run is left in the engine.
        Engine.Reset();
        // Clearing the static Instance keeps it from still naming the previous run's asset.
        AppController.Instance = null;
        App = ScriptableObject.CreateInstance<AppController>();
        // Twelve default level entries, one for each of the scene names Level1 to Level12 that
        // Scenes.Build accepts.
        App.levels = Enumerable.Range(0, 12).Select(i => new AppController.Level()).ToArray();
        App.androidBannerID = "interstitial-unit";
        App.starDisable = new Color(0.5f, 0.5f, 0.5f);
        App.arrowDisable = new Color(1, 1, 1, 0.5f);
        // The hook runs after these defaults and before Lobby is built, so it can override any of
        // them before a scene script reads the asset.
        configure?.Invoke(App);
        // The builder has to be set before the first frame, because LoadScene only records the
        // name and the start of the frame builds Lobby through this builder.
        Engine.sceneBuilder = Scenes.Build;
        SceneManager.LoadScene("Lobby");
        Engine.Frame(FrameTime);
        return App;
    }

    public static void Step(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            // The rest of the line is joined again, so a name with a space, such as Main Camera,
            // can be tapped.
            case "tap" when words.Length > 1:
                Tap(string.Join(" ", words.Skip(1)));
                break;
            case "contact" when words.Length == 4:
                Contact(words[1], words[2], words[3]);
                break;
            // The invariant culture parses 0.5 the same way in any locale. A number that doesn't
            // parse falls to the default case.
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
                    Engine.Frame(FrameTime);
                break;
            case "load" when words.Length == 2:
                SceneManager.LoadScene(words[1]);
                // LoadScene is deferred, so this frame is what builds the new scene.
                Engine.Frame(FrameTime);
                break;
            case "show" when words.Length == 1:
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line + " (tap NAME, contact EVENT A B, wait SECONDS, load SCENE, show)");
                break;
        }
    }

    /// <summary>Pointer down, then click, to each enabled handler of the first active object of that name.</summary>
    static void Tap(string name)
    {
        var target = Find(name);
        if (target == null)
            return;
        var data = new PointerEventData();
        // All down handlers run before any click handler, in component order, and disabled ones
        // are skipped.
        foreach (var handler in target.GetComponents<IPointerDownHandler>().Where(Enabled))
            handler.OnPointerDown(data);
        foreach (var handler in target.GetComponents<IPointerClickHandler>().Where(Enabled))
            handler.OnPointerClick(data);
        // The frame afterwards lets deferred effects, such as a scene load or a Destroy, happen
        // before the next command.
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// Components that are not Behaviours have no enabled flag and count as enabled.
    /// </summary>
    static bool Enabled(object component) => !(component is Behaviour behaviour) || behaviour.enabled;

    /// <summary>Each object gets the event with the other, as Unity's SendMessage; both need an enabled collider.</summary>
    static void Contact(string physicsEvent, string nameA, string nameB)
    {
        // Any event name of PhysController.Events except its first is accepted.
        if (!Enum.GetNames(typeof(PhysController.Events)).Skip(1).Contains(physicsEvent))
        {
            Console.WriteLine("unknown event " + physicsEvent);
            return;
        }
        GameObject a = Find(nameA), b = Find(nameB);
        if (a == null || b == null)
            return;
        // A missing collider gives null, and null != true, so it is refused like a disabled one.
        if (a.GetComponent<Collider2D>()?.enabled != true || b.GetComponent<Collider2D>()?.enabled != true)
        {
            Console.WriteLine($"no contact: {nameA} and {nameB} need enabled colliders");
            return;
        }
        a.SendMessage(physicsEvent, Other(physicsEvent, b));
        b.SendMessage(physicsEvent, Other(physicsEvent, a));
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// Collision events get a Collision2D whose gameObject is the other object, and trigger events
    /// get the other object's Collider2D. For contact OnTriggerEnter2D Ball DeadZone, Ball receives
    /// DeadZone's Collider2D.
    /// </summary>
    static object Other(string physicsEvent, GameObject other) =>
        physicsEvent.Contains("Collision") ? new Collision2D { gameObject = other } : other.GetComponent<Collider2D>();

    static GameObject Find(string name)
    {
        var found = GameObject.Find(name);
        if (found == null)
            Console.WriteLine("no active object " + name);
        return found;
    }

    static void Show()
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, timeScale {Time.timeScale}, volume {AudioListener.volume}");
        foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
            Show(root, "");
    }

    static void Show(GameObject go, string indent)
    {
        // An inactive object is left out together with all its children, even active ones.
        if (!go.activeSelf)
            return;
        var line = indent + go.name + " at " + go.transform.position;
        var text = go.GetComponent<TMP_Text>()?.text ?? go.GetComponent<TextMesh>()?.text;
        if (text != null)
            line += $" text \"{text}\"";
        if (go.GetComponent<Image>() is Image image)
            line += " color " + image.color + (image.sprite != null ? " sprite " + image.sprite.name : "");
        if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
            line += " color " + sprite.color;
        if (go.GetComponent<Rigidbody2D>() is Rigidbody2D body)
            line += $" velocity {body.velocity} spin {body.angularVelocity}";
        if (go.GetComponent<Camera>() is Camera camera)
            line += $" size {camera.orthographicSize:F2}";
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++)
            Show(go.transform.GetChild(i).gameObject, indent + "  ");
    }
}
