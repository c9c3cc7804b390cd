// stand-in for the Unity engine (written for this project, not the engine): PlayerPrefs
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>saved ints, kept as "key=value" lines in playerprefs.txt in the working folder</summary>
    public static class PlayerPrefs
    {
        const string FileName = "playerprefs.txt";
        static Dictionary<string, int> values;

        // read from the file on first use
        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    var lines = File.Exists(FileName) ? File.ReadAllLines(FileName) : new string[0];
                    foreach (var line in lines.Where(l => l.Contains('=')))
                    {
                        var at = line.LastIndexOf('=');
                        values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(FileName, Values.Select(pair => pair.Key + "=" + pair.Value));
    }
}
