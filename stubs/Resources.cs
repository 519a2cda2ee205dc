// Stand-in for Unity's Resources and PlayerPrefs: Resources/ in the output folder (.csv as
// TextAsset, .wav as AudioClip) and the prefabs a scene registers; PlayerPrefs in the file named
// by the environment variable PLAYERPREFS, else playerprefs.txt in the working directory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Load looks only for .csv and .wav files under Resources, besides registered assets, and a
    /// .wav gives an AudioClip with a name but no sound data, whereas Unity loads any kind of asset
    /// kept in a Resources folder.
    /// </summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        internal static void Register(string path, Object asset) { assets[path] = asset; }

        internal static void Clear() { assets.Clear(); }

        public static Object Load(string path)
        {
            if (assets.TryGetValue(path, out var asset)) return asset;
            var file = Path.Combine(Root, path);
            if (File.Exists(file + ".csv")) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".csv") };
            if (File.Exists(file + ".wav")) return new AudioClip { name = Path.GetFileName(path) };
            return null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir)
                .Select(f => Path.Combine(path, Path.GetFileNameWithoutExtension(f)))
                .OrderBy(p => p, StringComparer.Ordinal)
                .Select(Load).OfType<T>().ToArray();
        }
    }

    public class PlayerPrefsException : Exception
    {
        public PlayerPrefsException(string message) : base(message) { }
    }

    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, string>();
                    if (File.Exists(loadedFrom))
                    {
                        foreach (var line in File.ReadAllLines(loadedFrom))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                        }
                    }
                }
                return values;
            }
        }

        public static void SetString(string key, string value) { Values[key] = value; }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out var v) ? v : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        /// <summary>
        /// Values reach the file only through this call, whereas Unity's PlayerPrefs also writes
        /// them to disk when the application quits.
        /// </summary>
        public static void Save()
        {
            try
            {
                File.WriteAllLines(FilePath, Values.Select(p => Escape(p.Key) + "\t" + Escape(p.Value)));
            }
            catch (IOException e)
            {
                throw new PlayerPrefsException(e.Message);
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\t", "\\t"); }

        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    i++;
                    sb.Append(s[i] == 'n' ? '\n' : s[i] == 't' ? '\t' : s[i]);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // At the end of the frame: destroys what DontDestroyOnLoad does not keep, then builds the
        // registered scene (an unknown name leaves an empty scene).
        public static void LoadScene(string sceneName) { Player.RequestLoad(sceneName); }
    }
}
