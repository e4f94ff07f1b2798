// A plain stand-in for the Unity engine's player loop, input, time, GUI and scene loading. There is no
// window or renderer: the host plays frames by calling PlayFrame and reads what GUI drew.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine
{
    public static class Application
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        // The build index asked for during the frame, -1 when none; the host loads it after the frame.
        public static int requestedLevel = -1;

        public static void LoadLevel(int index)
        {
            requestedLevel = index;
        }

        // For the host: Start once for each component not yet started, then Update, the tweens,
        // LateUpdate and OnGUI, on the components of active objects.
        public static void PlayFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            GUI.drawn.Clear();
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (GameObject g in scene.ToArray())
            {
                if (g.activeInHierarchy)
                    live.AddRange(g.components.OfType<MonoBehaviour>());
            }
            foreach (MonoBehaviour m in live.FindAll(m => !m.started))
            {
                m.started = true;
                Call(m, "Start");
            }
            live.ForEach(m => Call(m, "Update"));
            Tween.UpdateAll(deltaTime);
            live.ForEach(m => Call(m, "LateUpdate"));
            live.ForEach(m => Call(m, "OnGUI"));
            Input.keysDown.Clear();
        }

        // For the host: empties the scene before another is built.
        public static void ClearScene()
        {
            scene.Clear();
            Tween.all.Clear();
            requestedLevel = -1;
        }

        // As in Unity, an exception in one script is logged and the frame goes on.
        static void Call(MonoBehaviour m, string name)
        {
            MethodInfo method = m.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(m, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log("Exception in " + m.GetType().Name + "." + name + ": " + e.InnerException.Message);
            }
        }
    }

    public enum KeyCode
    {
        Escape,
        UpArrow,
        LeftArrow,
        RightArrow
    }

    public static class Input
    {
        // For the host: keys that go down in the next frame, and keys held until removed.
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        // Unity names the arrow keys "left", "right" and so on.
        public static bool GetKey(string name)
        {
            return keysHeld.Contains(Enum.Parse<KeyCode>(char.ToUpper(name[0]) + name.Substring(1) + "Arrow"));
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    // There is no renderer: only what is drawn in a frame is kept, for the host to print.
    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public static class GUI
    {
        public static readonly List<string> drawn = new List<string>();

        public static void Box(Rect position, string text)
        {
            drawn.Add("Box \"" + text + "\"");
        }

        public static void Label(Rect position, string text)
        {
            drawn.Add("Label \"" + text + "\"");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadSceneAsync(int sceneBuildIndex)
        {
            Application.requestedLevel = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

// Named by a using in MainMenuUIManager; none of its types is used.
namespace UnityEngine.EventSystems
{
}
