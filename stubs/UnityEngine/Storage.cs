// Stand-in for the Unity engine's saved preferences (PlayerPrefs, kept in one file so that progress
// survives a restart) and its Resources folder (text files, images by name, nothing decoded, and
// prefabs that the host registers).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string file = System.IO.Path.Combine(Environment.CurrentDirectory, "playerprefs.txt");
        static Dictionary<string, object> values;

        /// <summary>Where the preferences are kept; setting it reads that file.</summary>
        public static string Path
        {
            get { return file; }
            set
            {
                file = value;
                values = null;
            }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(file))
                    {
                        foreach (string line in File.ReadAllLines(file))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length != 3)
                            {
                                continue;
                            }
                            string text = Uri.UnescapeDataString(parts[2]);
                            values[Uri.UnescapeDataString(parts[0])] = parts[1] == "int" ? int.Parse(text, CultureInfo.InvariantCulture)
                                : parts[1] == "float" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
                        }
                    }
                }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        static void Save()
        {
            var text = new StringBuilder();
            foreach (var pair in values)
            {
                string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                text.Append(Uri.EscapeDataString(pair.Key)).Append('\t').Append(type).Append('\t')
                    .Append(Uri.EscapeDataString(Convert.ToString(pair.Value, CultureInfo.InvariantCulture))).Append('\n');
            }
            File.WriteAllText(file, text.ToString());
        }

        static T Get<T>(string key, T defaultValue)
        {
            return Values.TryGetValue(key, out object value) && value is T typed ? typed : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return Get(key, defaultValue);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
            {
                Save();
            }
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, object>();
            File.Delete(file);
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly string[] imageExtensions = { ".png", ".jpg" };
        static string root;

        /// <summary>The project's Resources folder: by default the nearest one above the program.</summary>
        public static string Root
        {
            get
            {
                for (string dir = AppContext.BaseDirectory; root == null && dir != null; dir = System.IO.Path.GetDirectoryName(dir))
                {
                    if (Directory.Exists(System.IO.Path.Combine(dir, "Resources")))
                    {
                        root = System.IO.Path.Combine(dir, "Resources");
                    }
                }
                return root;
            }
            set { root = value; }
        }

        /// <summary>The host registers a prefab: it leaves the scene and is found by its path.</summary>
        public static void AddPrefab(string path, GameObject prefab)
        {
            prefab.isAsset = true;
            Scene.roots.Remove(prefab);
            prefabs[path] = prefab;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type type)
        {
            if (prefabs.TryGetValue(path, out GameObject prefab) && type.IsAssignableFrom(typeof(GameObject)))
            {
                return prefab;
            }
            string file = System.IO.Path.Combine(Root, path);
            if (File.Exists(file + ".txt") && type.IsAssignableFrom(typeof(TextAsset)))
            {
                return new TextAsset { name = System.IO.Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
            }
            foreach (string extension in imageExtensions)
            {
                if (File.Exists(file + extension))
                {
                    return Image(file + extension, type);
                }
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = System.IO.Path.Combine(Root, path);
            if (!Directory.Exists(folder))
            {
                return new T[0];
            }
            return Directory.GetFiles(folder).Where(f => imageExtensions.Contains(System.IO.Path.GetExtension(f)))
                .OrderBy(f => f, StringComparer.Ordinal).Select(f => Image(f, typeof(T)) as T).Where(a => a != null).ToArray();
        }

        static Object Image(string file, Type type)
        {
            Object asset = type == typeof(Sprite) ? new Sprite() : type.IsAssignableFrom(typeof(Texture2D)) ? new Texture2D() : null;
            if (asset != null)
            {
                asset.name = System.IO.Path.GetFileNameWithoutExtension(file);
            }
            return asset;
        }
    }
}
