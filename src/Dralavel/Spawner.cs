using System.Collections.Generic;
using UnityEngine;

namespace Dralavel
{
    public class Spawner : MonoBehaviour
    {
        /// <summary>
        /// Serialized private field, so the prefab is set in the Inspector; UpdatePrefab is the
        /// public way to change it.
        /// </summary>
        [SerializeField]
        private GameObject prefab;

        /// <summary>
        /// Protected so subclasses that override Pop can read and change the list directly.
        /// </summary>
        protected List<Transform> spawnList;

        public GameObject MyPrefab
        {
            get;
        }

        public void UpdatePrefab(GameObject newPrefab)
        {
        }

        /// <summary>
        /// Virtual so subclasses can change how an object is taken for reuse.
        /// </summary>
        protected virtual Transform Pop()
        {
            return null;
        }

        public List<Transform> GetChildrenActiveObjList()
        {
            return null;
        }

        public List<Transform> GetCurrentActiveObjList()
        {
            return null;
        }

        public int GetCountOfCurrentActivateObj()
        {
            return 0;
        }

        public Transform Spawn()
        {
            return null;
        }

        public Transform Spawn(Vector3 pos)
        {
            return null;
        }

        public Transform Spawn(Vector3 pos, Vector3 rotation)
        {
            return null;
        }

        public Transform SpawnNow()
        {
            return null;
        }

        public void Remove(GameObject obj)
        {
        }

        public void RemoveAll()
        {
        }

        public void DeleteAll()
        {
        }

        public void Clear()
        {
        }
    }
}
