using System.IO;
using UnityEngine;

namespace TalreLia.Storages
{
    public static class KeyValueStoreRepositories
    {
        /// <summary>
        /// Stores kept as JSON files, one per key, in the folder name under persistentDataPath.
        /// </summary>
        public static IKeyValueStoreRepository CreateJsonFileRepository(string name)
        {
            return new JsonFileRepository { name = name };
        }

        private class JsonFileRepository : IKeyValueStoreRepository, DataPath
        {
            internal string name;

            public string Path => System.IO.Path.Combine(Application.persistentDataPath, name);

            public KeyValueStore CreateNewInstance(string key)
            {
                return new KeyValueStore(System.IO.Path.Combine(Path, key + ".json"));
            }
        }
    }
}
