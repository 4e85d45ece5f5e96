// Stand-in for the Unity engine (Input, Event, KeyCode, Time, Screen, Application, Debug) - not the real engine.
using System;

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition => Engine.mousePos;
        public static bool GetMouseButton(int button) => button == 0 && Engine.mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mousePressed;
        public static bool GetMouseButtonUp(int button) => button == 0 && Engine.mouseReleased;
        public static bool GetKey(KeyCode key) => Engine.keyThisFrame == key;
        public static bool GetKeyDown(KeyCode key) => Engine.keyThisFrame == key;
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool anyKey => Engine.keyThisFrame.HasValue || Engine.mouseHeld;
        public static bool anyKeyDown => Engine.keyThisFrame.HasValue || Engine.mousePressed;
        public static Vector3 acceleration => Vector3.zero;
        public static int touchCount => 0;
        public static bool multiTouchEnabled { get; set; }
        public static float GetAxis(string axisName) => 0f;
        public static bool GetButton(string buttonName) => false;
        public static bool GetButtonDown(string buttonName) => false;
    }

    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, DragUpdated = 9, DragPerform = 10, Ignore = 11, Used = 12 }

    public class Event
    {
        public static Event current { get; set; }
        public EventType type { get; set; } = EventType.Repaint;
        public KeyCode keyCode { get; set; }
        public char character { get; set; }
        public Vector2 mousePosition { get; set; }
        public bool isKey => type == EventType.KeyDown || type == EventType.KeyUp;
        public bool isMouse => type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseDrag || type == EventType.MouseMove;
        public void Use() { type = EventType.Used; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279,
        PageUp = 280, PageDown = 281, F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290,
        F10 = 291, F11 = 292, F12 = 293, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
        RightAlt = 307, LeftAlt = 308, Menu = 319, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    /// <summary>Simulated time: deltaTime = Engine.FrameTime * timeScale, independent of the wall clock.</summary>
    public static class Time
    {
        public static float deltaTime => Engine.FrameTime * Engine.timeScale;
        public static float unscaledDeltaTime => Engine.FrameTime;
        public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
        public static float smoothDeltaTime => deltaTime;
        public static float time => (float)Engine.time;
        public static float timeSinceLevelLoad => (float)Engine.time;
        public static float unscaledTime => (float)Engine.unscaledTime;
        public static float realtimeSinceStartup => (float)Engine.unscaledTime;
        public static int frameCount => Engine.frameCount;
        public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = value; }
    }

    public static class Screen
    {
        public static int width => 768;
        public static int height => 1024;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool fullScreen { get; set; }
        public static float dpi => 160f;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; }
        public static bool autorotateToLandscapeRight { get; set; }
        public static bool showCursor { get; set; } = true;
    }
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, XBOX360 = 10, Android = 11, LinuxPlayer = 13, FlashPlayer = 15
    }

    public static class Application
    {
        public static RuntimePlatform platform => Engine.Platform;
        public static bool isEditor => platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        public static bool isPlaying => true;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static string persistentDataPath => Environment.GetEnvironmentVariable("GAME_PREFS_DIR") ?? System.IO.Directory.GetCurrentDirectory();
        public static string dataPath => System.IO.Directory.GetCurrentDirectory();
        public static string loadedLevelName => "Main";
        public static int loadedLevel => 0;
        public static void Quit() => Engine.QuitRequested = true;
        public static void OpenURL(string url)
        {
            Engine.OpenedUrls.Add(url);
            Console.WriteLine("OPEN URL " + url);
        }
        public static void LoadLevel(int index) { }
        public static void LoadLevel(string name) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine("LOG " + message);
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("LOG WARNING " + message);
        public static void LogError(object message) => Console.Error.WriteLine("LOG ERROR " + message);
        public static void LogException(Exception e) => Console.Error.WriteLine("LOG EXCEPTION " + e);
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void Break() { }
        public static bool isDebugBuild => true;
    }
}
