// Stand-in for the phone's IsolatedStorageSettings: the app's settings, kept as JSON in a file of the
// app's own folder of the user's data, read at launch and saved when the app closes.
using System.Collections.Generic;
using System.Text.Json;

namespace System.IO.IsolatedStorage
{
    /// <summary>
    /// Values read from the file stay JsonElement until TryGetValue converts them; unlike the
    /// phone's class, the indexer has no getter and Save is internal, called on closing.
    /// </summary>
    public sealed class IsolatedStorageSettings
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly string file;

        public static IsolatedStorageSettings ApplicationSettings { get; private set; }

        IsolatedStorageSettings(string folder)
        {
            file = Path.Combine(folder, "ApplicationSettings.json");
            if (File.Exists(file))
            {
                foreach (KeyValuePair<string, JsonElement> kv in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)))
                    values[kv.Key] = kv.Value;
            }
        }

        internal static void Open(string folder)
        {
            ApplicationSettings = new IsolatedStorageSettings(folder);
        }

        public object this[string key]
        {
            set { values[key] = value; }
        }

        public bool Contains(string key)
        {
            return values.ContainsKey(key);
        }

        public void Add(string key, object value)
        {
            values.Add(key, value);
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            object found;
            if (!values.TryGetValue(key, out found))
            {
                value = default(T);
                return false;
            }
            value = found is JsonElement json ? json.Deserialize<T>() : (T)found;
            return true;
        }

        internal void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonSerializer.Serialize(values));
        }
    }
}
