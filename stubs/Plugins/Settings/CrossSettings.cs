// Stand-in for the Plugin.Settings package (not served here): string and bool settings kept in a
// JSON file, so the stored endpoint, token and actor survive a restart. The file is named by the
// CALVAVIK_SETTINGS environment variable, else ~/.calvavik-tiltak-settings.json.
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        bool GetValueOrDefault(string key, bool defaultValue);
        bool AddOrUpdateValue(string key, string value);
        bool AddOrUpdateValue(string key, bool value);
        bool Contains(string key);
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        private static readonly Lazy<ISettings> _current = new Lazy<ISettings>(() => new JsonFileSettings(SettingsPath()));

        public static ISettings Current => _current.Value;

        private static string SettingsPath()
        {
            var path = Environment.GetEnvironmentVariable("CALVAVIK_SETTINGS");
            if (!string.IsNullOrEmpty(path))
                return path;
            var home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            return Path.Combine(home, ".calvavik-tiltak-settings.json");
        }
    }

    /// <summary>
    /// Keys and values in one JSON object. The file is read at first use and rewritten on every
    /// change. A null string is stored as JSON null and read back as null.
    /// </summary>
    internal class JsonFileSettings : ISettings
    {
        private readonly object _lock = new object();
        private readonly string _path;
        private JObject _values;

        public JsonFileSettings(string path)
        {
            _path = path;
        }

        public string GetValueOrDefault(string key, string defaultValue)
        {
            lock (_lock)
            {
                if (!Values.TryGetValue(key, out JToken token))
                    return defaultValue;
                if (token.Type == JTokenType.Null)
                    return null;
                return token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);
            }
        }

        public bool GetValueOrDefault(string key, bool defaultValue)
        {
            lock (_lock)
            {
                if (!Values.TryGetValue(key, out JToken token))
                    return defaultValue;
                if (token.Type == JTokenType.Boolean)
                    return (bool)token;
                if (token.Type == JTokenType.String && bool.TryParse((string)token, out bool parsed))
                    return parsed;
                return defaultValue;
            }
        }

        public bool AddOrUpdateValue(string key, string value)
        {
            return Set(key, value == null ? JValue.CreateNull() : new JValue(value));
        }

        public bool AddOrUpdateValue(string key, bool value)
        {
            return Set(key, new JValue(value));
        }

        public bool Contains(string key)
        {
            lock (_lock)
            {
                return Values.ContainsKey(key);
            }
        }

        private bool Set(string key, JToken value)
        {
            lock (_lock)
            {
                Values[key] = value;
                try
                {
                    var dir = Path.GetDirectoryName(Path.GetFullPath(_path));
                    if (!string.IsNullOrEmpty(dir))
                        Directory.CreateDirectory(dir);
                    File.WriteAllText(_path, Values.ToString(Formatting.Indented));
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        // Call only while holding _lock.
        private JObject Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new JObject();
                    try
                    {
                        if (File.Exists(_path))
                        {
                            var text = File.ReadAllText(_path);
                            if (!string.IsNullOrWhiteSpace(text) && JToken.Parse(text) is JObject obj)
                                _values = obj;
                        }
                    }
                    catch (Exception)
                    {
                        // An unreadable file starts as empty settings; the next change overwrites it.
                    }
                }
                return _values;
            }
        }
    }
}
