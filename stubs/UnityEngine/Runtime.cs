// Stand-in for the Unity engine's runtime services: console logging, the frame clock, held keys,
// curves, name hashing, the streaming-assets folder and the display. The host (the example or a
// test) plays the engine's part: it advances the clock, holds keys and sets the display.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object inMessage) { Console.WriteLine(inMessage); }
        public static void LogWarning(object inMessage) { Console.WriteLine("Warning: " + inMessage); }
        public static void LogError(object inMessage) { Console.Error.WriteLine("Error: " + inMessage); }
    }

    /// <summary>
    /// The frame clock: time is the current frame's time in seconds, set by the host.
    /// </summary>
    public static class Time
    {
        public static float time { get; set; }
    }

    /// <summary>
    /// Keys held on the input device; the host holds and releases them.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode inKey) { return s_Held.Contains(inKey); }

        public static void HoldKey(KeyCode inKey) { s_Held.Add(inKey); }

        public static void ReleaseKey(KeyCode inKey) { s_Held.Remove(inKey); }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float inTime, float inValue) { time = inTime; value = inValue; }
    }

    /// <summary>
    /// A curve through its keys, linear between neighbouring keys and flat beyond the ends.
    /// </summary>
    public class AnimationCurve
    {
        private readonly Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] inKeys)
        {
            m_Keys = (Keyframe[])inKeys.Clone();
            Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
        }

        public float Evaluate(float inTime)
        {
            if (m_Keys.Length == 0)
                return 0;
            if (inTime <= m_Keys[0].time)
                return m_Keys[0].value;
            for (int i = 1; i < m_Keys.Length; ++i)
            {
                Keyframe a = m_Keys[i - 1], b = m_Keys[i];
                if (inTime <= b.time)
                    return a.value + (b.value - a.value) * (inTime - a.time) / (b.time - a.time);
            }
            return m_Keys[m_Keys.Length - 1].value;
        }
    }

    public static class Animator
    {
        /// <summary>
        /// A deterministic 32-bit hash of the text (FNV-1a over its UTF-16 code units); 0 for null
        /// or empty text.
        /// </summary>
        public static int StringToHash(string inName)
        {
            if (string.IsNullOrEmpty(inName))
                return 0;
            uint hash = 2166136261;
            foreach (char c in inName)
                hash = (hash ^ c) * 16777619;
            return unchecked((int)hash);
        }
    }

    public static class Application
    {
        /// <summary>
        /// The StreamingAssets folder beside the program.
        /// </summary>
        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }
    }

    /// <summary>
    /// The stand-in display: a plain default mode that the host may change.
    /// </summary>
    public static class Screen
    {
        public static Resolution currentResolution { get; set; } = new Resolution() { width = 1920, height = 1080, refreshRate = 60 };
    }

    public class Display
    {
        public static Display main { get; } = new Display();

        public int systemWidth { get; set; } = 1920;
        public int systemHeight { get; set; } = 1080;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// Listeners run in the order they were added.
    /// </summary>
    public class UnityEvent
    {
        private readonly List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction inListener) { m_Listeners.Add(inListener); }

        public void RemoveListener(UnityAction inListener) { m_Listeners.Remove(inListener); }

        public void Invoke()
        {
            foreach (UnityAction listener in m_Listeners.ToArray())
                listener();
        }
    }
}
