/*
 * A ScriptableObject, made from the asset menu, that holds a Root and a Root2 value; both nest the
 * same First and Second classes plus a string, but only Root adds Separator headers.
 */
using System;
using TalreLia.Attributes;
using UnityEngine;

namespace OneLine.Example
{
    [CreateAssetMenu(fileName = "SlicesTest", menuName = "OneLine/Tests/SlicesTest")]
    public class SlicesTest : ScriptableObject
    {
        [Serializable]
        public class First
        {
            public string first;
            public string second;
        }

        [Serializable]
        public class Second
        {
            public string[] array;
        }

        [Serializable]
        public class Root
        {
            public First  first;
            [Separator("Test1")]
            public Second second;

            [Separator("Test2")]
            public string third;
        }

        [Serializable]
        public class Root2
        {
            public First  first;
            
            public Second second;

            public string third;
        }

        /// <summary>
        /// Only root carries the OneLine attribute; root2 has no attribute of its own.
        /// </summary>
        [OneLine]
        
        public Root root;
        public Root2 root2;
    }
}
