// Stand-in for the rest of the Unity engine that the game's scripts call: its components, scenes,
// PlayerPrefs, JsonUtility and attributes (UnityEngine, UnityEngine.SceneManagement), the UI and
// event-system packages (UnityEngine.UI, UnityEngine.EventSystems), TextMesh Pro (TMPro) and the
// iTween library. Not the real packages: plain replacements that print what a device would show
// or play.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    /// <summary>Kept in a file in the working directory, so it outlives a run.</summary>
    public static class PlayerPrefs
    {
        const string Path = "PlayerPrefs.json";

        static Dictionary<string, string> Read() => File.Exists(Path)
            ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(Path))
            : new Dictionary<string, string>();

        static void Write(Dictionary<string, string> prefs) => File.WriteAllText(Path, JsonConvert.SerializeObject(prefs));

        public static string GetString(string key) => Read().TryGetValue(key, out var value) ? value : "";

        public static void SetString(string key, string value)
        {
            var prefs = Read();
            prefs[key] = value;
            Write(prefs);
        }

        public static void DeleteKey(string key)
        {
            var prefs = Read();
            prefs.Remove(key);
            Write(prefs);
        }
    }

    /// <summary>Public fields, through Newtonsoft.Json.</summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);

        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 720 by 1280 in this stub, unlike Unity, which reports the real
        /// screen size.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 1;

        /// <summary>
        /// Gives the first Camera on an active object, with no tag check, unlike Unity, which looks
        /// for an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public bool playOnAwake = true;

        public void Play() => Debug.Log($"play {gameObject.name} at volume {AudioListener.volume}");

        internal override void Enabled()
        {
            if (playOnAwake && gameObject.activeInHierarchy)
                Play();
        }
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName) => Debug.Log($"{gameObject.name} plays {stateName}");
    }

    /// <summary>No gravity and no collision detection: contacts are the host's input.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;

        public void AddForce(Vector2 force) => velocity += force * 0.02f;
    }

    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1);
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object { }

    public class Font : Object
    {
        public Material material;
    }

    public enum TextAnchor { MiddleCenter }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text;
        public Font font;
        public TextAnchor anchor;
        public int fontSize;
        public Color color = new Color(1, 1, 1);
    }

    /// <summary>A named blank.</summary>
    public class Sprite : Object { }

    public class Canvas : Behaviour { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;

        public RequireComponent(Type type) => this.type = type;
    }

    public class CreateAssetMenu : Attribute
    {
        public string fileName;
    }

    public class HideInInspector : Attribute { }

    public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        /// <summary>The objects without a parent, those kept from earlier scenes too, in creation order.</summary>
        public GameObject[] GetRootGameObjects() => Engine.objects.Where(o => o.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1);
        public Sprite sprite;
    }

    public class Button : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace TMPro
{
    public enum TextAlignmentOptions { Center }

    public class TMP_Text : Behaviour
    {
        public string text = "";
        public TextAlignmentOptions alignment;
        public float fontSize;
        public Color color = new Color(1, 1, 1);
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }
}

/// <summary>Moves the target in a straight line over that many seconds of scaled time.</summary>
public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float duration, elapsed;

    /// <summary>
    /// Moves at constant speed with no easing, unlike iTween, whose MoveTo eases by default.
    /// </summary>
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        var tween = target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = position;
        tween.duration = time;
    }

    void Update()
    {
        elapsed = Math.Min(elapsed + Time.deltaTime, duration);
        transform.position = from + (to - from) * (duration > 0 ? elapsed / duration : 1);
        if (elapsed >= duration)
            enabled = false;
    }
}
