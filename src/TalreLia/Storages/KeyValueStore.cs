using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace TalreLia.Storages
{
    /// <summary>
    /// Values kept by key in one JSON file: Set and Delete change the store, Save writes the file.
    /// Each value goes through JsonUtility inside a ValueHolder.
    /// </summary>
    public class KeyValueStore
    {
        private const char GroupSeparator = '/';

        private readonly string path;
        private Entries entries;

        [Serializable]
        private class Entries
        {
            public List<string> keys = new List<string>();
            public List<string> values = new List<string>();
            /// <summary>
            /// The type of a value set in a group, so that it is read back as what it was.
            /// </summary>
            public List<string> types = new List<string>();
        }

        public KeyValueStore(string path)
        {
            this.path = path;
            entries = File.Exists(path) ? JsonUtility.FromJson<Entries>(File.ReadAllText(path)) : new Entries();
        }

        public bool Has(string key)
        {
            return entries.keys.Contains(key);
        }

        public T Get<T>(string key)
        {
            return Get(key, default(T));
        }

        public T Get<T>(string key, T defaultValue)
        {
            var index = entries.keys.IndexOf(key);
            return index < 0 ? defaultValue : JsonUtility.FromJson<ValueHolder<T>>(entries.values[index]).value;
        }

        public KeyValueStore Set<T>(string key, T value)
        {
            return Put(key, JsonUtility.ToJson(new ValueHolder<T> { value = value }), "");
        }

        public void SetValue(string group, string key, object value)
        {
            Put(group + GroupSeparator + key, JsonUtility.ToJson(value), value.GetType().AssemblyQualifiedName);
        }

        /// <summary>
        /// The values set in the group, as a collection T of them (e.g. a LinkedList); null when the
        /// group has none.
        /// </summary>
        public T GetValue<T>(string group) where T : class
        {
            var prefix = group + GroupSeparator;
            var values = Enumerable.Range(0, entries.keys.Count)
                .Where(i => entries.keys[i].StartsWith(prefix, StringComparison.Ordinal))
                .Select(i => JsonUtility.FromJson(entries.values[i], Type.GetType(entries.types[i])))
                .ToList();
            if (values.Count == 0)
            {
                return null;
            }

            var cast = typeof(Enumerable).GetMethod(nameof(Enumerable.Cast))
                .MakeGenericMethod(typeof(T).GetGenericArguments()[0]);
            return (T)Activator.CreateInstance(typeof(T), cast.Invoke(null, new object[] { values }));
        }

        public void Delete(string key)
        {
            var index = entries.keys.IndexOf(key);
            if (index >= 0)
            {
                entries.keys.RemoveAt(index);
                entries.values.RemoveAt(index);
                entries.types.RemoveAt(index);
            }
        }

        /// <summary>
        /// Empties the store and removes its file.
        /// </summary>
        public void Clear()
        {
            entries = new Entries();
            File.Delete(path);
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonUtility.ToJson(entries, true));
        }

        private KeyValueStore Put(string key, string json, string type)
        {
            var index = entries.keys.IndexOf(key);
            if (index < 0)
            {
                entries.keys.Add(key);
                entries.values.Add(json);
                entries.types.Add(type);
            }
            else
            {
                entries.values[index] = json;
                entries.types[index] = type;
            }

            return this;
        }
    }
}
