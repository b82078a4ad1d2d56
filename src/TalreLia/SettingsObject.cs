namespace TalreLia
{
    using System;
    using UnityEngine;

    public abstract class SettingsObject<T> : ScriptableObject where T : ScriptableObject, IInitializable
    {
        public const string SettingsDirectory = "Settings";

        /// <summary>
        /// Not serialized, so the flag is never saved into the asset and starts false on every
        /// load.
        /// </summary>
        [NonSerialized]
        private bool isInitialized;
        public  bool IsInitialized
        {
            get
            {
                return isInitialized;
            }

            protected set
            {
                isInitialized = value;
            }
        }

        private static T instance;
        public  static T Instance
        {
            get
            {
                return instance ?? Load();
            }
        }

        /// <summary>
        /// load asset
        /// </summary>
        /// <returns>return object</returns>
        public static T Load()
        {
            if (instance == null)
            {
                instance = LoadFromResources();
                // Instance is cached before Init, so Instance calls made during Init
                // get this object instead of loading again.
                instance.Init();
                (instance as SettingsObject<T>).IsInitialized = true;
            }

            return instance;
        }

        /// <summary>
        /// Does the asset exist? Asks Resources alone, so an absent asset is not stood in for.
        /// </summary>
        public static bool Exists()
        {
            return Resources.Load<T>(GetResourcesPath()) != null;
        }

        /// <summary>
        /// load from resources
        /// </summary>
        /// <returns>return object</returns>
        private static T LoadFromResources()
        {
            var path = GetResourcesPath();
            // Path is just T's class name, e.g. class GameSettings loads Resources/GameSettings;
            // when absent, an unsaved in-memory instance is used.
            return Resources.Load<T>(path) ?? Create();
        }

        /// <summary>
        /// get resources path
        /// </summary>
        /// <returns>parsed resources path</returns>
        private static string GetResourcesPath()
        {
            return typeof(T).Name;
        }

        /// <summary>
        /// create instance
        /// </summary>
        /// <returns>create instance</returns>
        private static T Create()
        {
            return ScriptableObjectCreator.CreateInstance<T>();
        }
    }
}
