// Stand-in for UnityEngine's static services: Time, Input and KeyCode, Debug, Application and RuntimePlatform,
// RenderSettings, and UnityEngine.SceneManagement (SceneManager, Scene).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// This is fixed at 0.02 s every frame here; Unity gives the measured duration of the last
        /// frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
        public static float time => (float)Engine.Now;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        static readonly HashSet<int> s_ButtonsUp = new HashSet<int>();

        public static bool GetKeyDown(KeyCode key) => s_KeysDown.Contains(key);
        public static bool GetMouseButtonUp(int button) => s_ButtonsUp.Contains(button);
        // host: true during the next frame only.
        public static void SetKeyDown(KeyCode key) => s_KeysDown.Add(key);
        public static void SetMouseButtonUp(int button) => s_ButtonsUp.Add(button);
        internal static void Clear() { s_KeysDown.Clear(); s_ButtonsUp.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message?.ToString() ?? "Null");
        public static void LogError(object message) => Console.Out.WriteLine("ERROR: " + (message?.ToString() ?? "Null"));
        public static void LogException(Exception exception) => Console.Out.WriteLine("EXCEPTION: " + exception);
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        // host-settable: the folder the game reads and writes its data files in.
        public static string dataPath { get; set; } = Environment.CurrentDirectory;
        /// <summary>
        /// This is always LinuxPlayer here, whatever machine runs it, unlike Unity.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static void Quit() => Engine.RequestQuit();
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string m_Name;
        internal int m_Index;
        public string name => m_Name;
        public int buildIndex => m_Index;
    }

    public static class SceneManager
    {
        // Deferred to the end of the frame, as Unity does.
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
        public static Scene GetActiveScene() => Engine.s_ActiveScene;
    }
}
