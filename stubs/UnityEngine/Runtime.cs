// Stand-in for the Unity engine's runtime services: Time, Application (scene loads by build index),
// AsyncOperation, WaitForSeconds, Debug, Screen, immediate-mode GUI, RenderSettings and the inspector
// attributes. Device ends are plain: OpenURL and Debug.Log print a line; GUI.Button answers the host's tap.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; } = 0.02f;
        public static float time { get; internal set; }
    }

    public class AsyncOperation
    {
        internal int buildIndex;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        // Loads at the end of the frame.
        public static void LoadLevel(int index)
        {
            Engine.pendingLoad = new AsyncOperation { buildIndex = index, progress = 0.9f };
        }

        // Progress rises over a few frames, then the scene loads and isDone turns true.
        public static AsyncOperation LoadLevelAsync(int index)
        {
            Engine.pendingLoad = new AsyncOperation { buildIndex = index };
            return Engine.pendingLoad;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        internal static Vector3? tap;

        // The texts that GUI.Label drew in the last frame.
        public static List<string> labels = new List<string>();

        public static bool Button(Rect position, string text)
        {
            return tap.HasValue && tap.Value.x >= position.x && tap.Value.x < position.x + position.width
                && tap.Value.y >= position.y && tap.Value.y < position.y + position.height;
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            labels.Add(text);
        }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public class HideInInspector : Attribute
    {
    }

    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
