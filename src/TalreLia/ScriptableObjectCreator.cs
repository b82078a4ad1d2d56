namespace TalreLia
{
    using UnityEngine;

    public static class ScriptableObjectCreator
    {
        /// <summary>
        /// create asset
        /// </summary>
        /// <param name="directoryPath">target directory path</param>
        public static T CreateAsset<T>(string directoryPath) where T : ScriptableObject
        {
            return null;
        }

        /// <summary>
        /// create instance
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // Creates an in-memory object only; nothing is written as an asset, so it is lost when
            // the session ends.
            return ScriptableObject.CreateInstance<T>();
        }
    }
}
