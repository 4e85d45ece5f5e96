// Stand-in for the Unity engine (Input, Event, KeyCode, Time, Screen, Application, Debug) - not the real engine.
using System;

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition => Engine.mousePos;
        public static bool GetMouseButton(int button) => button == 0 && Engine.mouseHeld;
        /// <summary>
        /// True only in the one frame the host pressed the key, unlike Unity, where GetKey stays
        /// true every frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => Engine.keyThisFrame == key;
        public static Vector3 acceleration => Vector3.zero;
    }

    public enum EventType { KeyDown = 4, Repaint = 7 }

    public class Event
    {
        public static Event current { get; set; }
        public EventType type { get; set; } = EventType.Repaint;
        public KeyCode keyCode { get; set; }
    }

    public enum KeyCode { Return = 13, Escape = 27, Space = 32, F = 102, N = 110, F1 = 282 }

    /// <summary>Simulated time: deltaTime = Engine.FrameTime * timeScale, independent of the wall clock.</summary>
    public static class Time
    {
        public static float deltaTime => Engine.FrameTime * Engine.timeScale;
        public static float time => (float)Engine.time;
        public static float realtimeSinceStartup => (float)Engine.unscaledTime;
        public static int frameCount => Engine.frameCount;
        public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = value; }
    }

    public static class Screen
    {
        /// <summary>
        /// Always 768 by 1024, unlike Unity, which reports the real window size.
        /// </summary>
        public static int width => 768;
        public static int height => 1024;
        public static int sleepTimeout { get; set; }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, Android = 11, FlashPlayer = 15
    }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
        public static void Quit() => Engine.QuitRequested = true;
        public static void OpenURL(string url)
        {
            Engine.OpenedUrls.Add(url);
            Console.WriteLine("OPEN URL " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine("LOG " + message);
    }
}
