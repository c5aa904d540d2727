// Stand-in of the Unity engine: the plain values, the console, resources and the animator that the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector3
    {
        /// <summary>
        /// The coordinates are dropped, unlike Unity, which stores them in x, y and z.
        /// </summary>
        public Vector3(float x, float y, float z)
        {
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        // Assets/Resources/<path>.png of the game, beside the build output.
        public static T Load<T>(string path) where T : Object, new()
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path + ".png");
            return File.Exists(file) ? new T { name = Path.GetFileName(path) } : null;
        }
    }

    public class Animator : Component
    {
        // The animator controller: the event that each trigger's animation ends in.
        public Dictionary<string, string> controller = new Dictionary<string, string>();

        public void SetTrigger(string name)
        {
            // No clip plays: a mapped trigger fires its end event one frame later, unlike Unity's
            // Animator, which waits for the animation to reach the event.
            if (controller.TryGetValue(name, out var endEvent))
                Engine.later.Add(() =>
                {
                    if (Engine.scene.Contains(gameObject))
                        gameObject.components.ForEach(component => Engine.Call(component, endEvent));
                });
        }
    }
}
