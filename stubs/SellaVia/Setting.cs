// Stand-in for the SellaVia framework: the settings store (SellaVia.Setting).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace SellaVia
{
    /// <summary>
    /// Settings by section and key. SetValue takes effect at once in memory; only Save writes the
    /// file that Load read.
    /// </summary>
    public static class Setting
    {
        private static readonly object s_lock = new object();
        private static readonly Dictionary<string, Dictionary<string, string>> s_values = new Dictionary<string, Dictionary<string, string>>();
        private static string s_fileName;

        /// <summary>
        /// An empty path means the application's folder in the user's application data; the
        /// profile names the file.
        /// </summary>
        public static void Load(string path, string profile)
        {
            if (string.IsNullOrEmpty(path))
            {
                string application = Assembly.GetEntryAssembly()?.GetName().Name ?? "SellaVia";
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), application);
            }
            lock (s_lock)
            {
                s_fileName = Path.Combine(path, profile + ".settings.xml");
                s_values.Clear();
                if (!File.Exists(s_fileName))
                    return;
                foreach (XElement section in XDocument.Load(s_fileName).Root.Elements("Section"))
                    foreach (XElement value in section.Elements("Value"))
                        Set((string)section.Attribute("Name"), (string)value.Attribute("Key"), value.Value);
            }
        }

        public static void Save()
        {
            lock (s_lock)
            {
                if (s_fileName == null)
                    return;
                var root = new XElement("Settings");
                foreach (var section in s_values)
                {
                    var element = new XElement("Section", new XAttribute("Name", section.Key));
                    foreach (var value in section.Value)
                        element.Add(new XElement("Value", new XAttribute("Key", value.Key), value.Value));
                    root.Add(element);
                }
                Directory.CreateDirectory(Path.GetDirectoryName(s_fileName));
                new XDocument(root).Save(s_fileName);
            }
        }

        /// <summary>
        /// Returns the default for a missing key or a value that does not convert to T.
        /// </summary>
        public static T GetValue<T>(string section, string key, T defaultValue)
        {
            string text;
            lock (s_lock)
            {
                if (!s_values.TryGetValue(section, out var values) || !values.TryGetValue(key, out text))
                    return defaultValue;
            }
            try
            {
                return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(text);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        public static void SetValue(string section, string key, string value)
        {
            lock (s_lock)
                Set(section, key, value);
        }

        private static void Set(string section, string key, string value)
        {
            if (!s_values.TryGetValue(section, out var values))
                s_values[section] = values = new Dictionary<string, string>();
            values[key] = value;
        }
    }
}
