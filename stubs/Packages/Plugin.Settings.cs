// Stand-in for the Xam.Plugins.Settings package (no registry here serves it): only the members CyleRa calls.
// Values are kept in settings.json in the data folder: $CYLERA_DATA, else <temp>/cylera (read on each call).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        bool AddOrUpdateValue(string key, string value, string fileName = null);
        string GetValueOrDefault(string key, string defaultValue, string fileName = null);
        void Remove(string key, string fileName = null);
    }
}

namespace Plugin.Settings
{
    using Plugin.Settings.Abstractions;

    public static class CrossSettings
    {
        public static ISettings Current { get; } = new FileSettings();
    }

    /// <summary>
    /// The fileName argument is ignored, so every key shares one settings.json, while the package
    /// keeps each named preferences file apart.
    /// </summary>
    class FileSettings : ISettings
    {
        static readonly object Gate = new object();

        public bool AddOrUpdateValue(string key, string value, string fileName = null)
        {
            lock (Gate)
            {
                var values = Read();
                if (values.TryGetValue(key, out var old) && old == value) return false;
                values[key] = value;
                Write(values);
                return true;
            }
        }

        public string GetValueOrDefault(string key, string defaultValue, string fileName = null)
        {
            lock (Gate)
            {
                return Read().TryGetValue(key, out var value) ? value : defaultValue;
            }
        }

        public void Remove(string key, string fileName = null)
        {
            lock (Gate)
            {
                var values = Read();
                if (values.Remove(key)) Write(values);
            }
        }

        static string FilePath()
        {
            var folder = Environment.GetEnvironmentVariable("CYLERA_DATA");
            if (string.IsNullOrEmpty(folder)) folder = Path.Combine(Path.GetTempPath(), "cylera");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, "settings.json");
        }

        static Dictionary<string, string> Read()
        {
            var path = FilePath();
            if (!File.Exists(path)) return new Dictionary<string, string>();
            return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>();
        }

        static void Write(Dictionary<string, string> values)
        {
            var path = FilePath();
            File.WriteAllText(path + ".tmp", JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
            File.Move(path + ".tmp", path, true);
        }
    }
}
