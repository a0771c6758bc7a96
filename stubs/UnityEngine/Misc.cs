// Stand-in for Unity's small services: cursor, frame rate, player prefs, log, random, time and attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue)
        {
            return strings.TryGetValue(key, out var value) ? value : defaultValue;
        }

        /// <summary>
        /// Kept in memory only, unlike Unity's PlayerPrefs, which persist between runs.
        /// </summary>
        public static void SetString(string key, string value) => strings[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        // The game's 50 frames a second.
        public static float deltaTime => 0.02f;
    }

    public class SerializeField : Attribute
    {
    }

    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }
}
