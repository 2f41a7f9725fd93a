// Stand-in for the Unity engine: preferences, random numbers, the log and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Kept in memory; with a file set, loaded from it and saved to it as plain "key = value" lines.</summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
        static string file;

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();

        /// <summary>Strings are written in double quotes, numbers as they are.</summary>
        public static IEnumerable<string> Lines() => values.Select(p => p.Key + " = " + (p.Value is string s ? "\"" + s + "\"" : p.Value));

        public static void Load(string path)
        {
            file = path;
            if(!File.Exists(path)) return;
            foreach(string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if(eq < 0) continue;
                string key = line.Substring(0, eq).Trim(), value = line.Substring(eq + 1).Trim();
                if(value.StartsWith("\"")) values[key] = value.Trim('"');
                else if(int.TryParse(value, out int i)) values[key] = i;
            }
        }

        public static void Save()
        {
            if(file != null) File.WriteAllLines(file, Lines());
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        /// <summary>The max is left out.</summary>
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = random.NextDouble() * Math.PI * 2, r = Math.Sqrt(random.NextDouble());
                return new Vector2((float)(r * Math.Cos(angle)), (float)(r * Math.Sin(angle)));
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.All)]
    public class HideInInspector : Attribute { }
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
    }
}
