// Stand-in for the Unity engine's scene registry and player loop, as the host drives them: the host
// registers one builder per build index, loads the first scene, runs frames and passes taps on.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public const float frameTime = 0.02f;

        public static void Register(int buildIndex, Action build)
        {
            Engine.scenes[buildIndex] = build;
        }

        public static void Load(int buildIndex)
        {
            Engine.Load(buildIndex);
        }

        public static void Run(float seconds)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds / frameTime)); i > 0; i--)
                Engine.Frame(frameTime);
        }

        // A tap at a screen point, seen by GUI.Button in the next frame.
        public static void Click(float x, float y)
        {
            GUI.tap = new Vector3(x, y, 0f);
            Engine.Frame(frameTime);
        }
    }
}
