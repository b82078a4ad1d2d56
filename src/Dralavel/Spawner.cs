/*
 * Pools instances of one prefab as children of this object. Spawn first reuses an inactive tracked
 * instance, found by Pop, and instantiates only when none is free. Remove just deactivates an
 * instance so that it can be reused. spawnList holds the instances this spawner made, and its
 * searches skip null entries left by destroyed objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dralavel
{
    public class Spawner : MonoBehaviour
    {
        [SerializeField]
        private GameObject prefab;

        protected List<Transform> spawnList = new List<Transform>();

        public GameObject MyPrefab => prefab;

        public void UpdatePrefab(GameObject newPrefab)
        {
            // Only later instantiations use the new prefab, and Spawn can still return inactive
            // instances made from the old one.
            prefab = newPrefab;
        }

        protected virtual Transform Pop()
        {
            // Returns the first inactive live entry in creation order, or null when every entry is
            // active or destroyed.
            return spawnList.Find(obj => obj != null && !obj.gameObject.activeSelf);
        }

        public List<Transform> GetChildrenActiveObjList()
        {
            // Unlike GetCurrentActiveObjList, this includes every active child, even ones this
            // spawner did not make.
            var list = new List<Transform>();
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeSelf)
                    list.Add(child);
            }
            return list;
        }

        public List<Transform> GetCurrentActiveObjList()
        {
            return spawnList.FindAll(obj => obj != null && obj.gameObject.activeSelf);
        }

        public int GetCountOfCurrentActivateObj()
        {
            return GetCurrentActiveObjList().Count;
        }

        /// <summary>
        /// Reuses a removed object if there is one, else makes a new one.
        /// </summary>
        public Transform Spawn()
        {
            var obj = Pop();
            if (obj == null)
                return SpawnNow();
            obj.gameObject.SetActive(true);
            return obj;
        }

        public Transform Spawn(Vector3 pos)
        {
            var obj = Spawn();
            obj.position = pos;
            return obj;
        }

        public Transform Spawn(Vector3 pos, Vector3 rotation)
        {
            var obj = Spawn(pos);
            obj.eulerAngles = rotation;
            return obj;
        }

        /// <summary>
        /// Makes a new object under this one, without reuse.
        /// </summary>
        public Transform SpawnNow()
        {
            var obj = Instantiate(prefab, transform).transform;
            obj.gameObject.SetActive(true);
            spawnList.Add(obj);
            return obj;
        }

        public void Remove(GameObject obj)
        {
            obj.SetActive(false);
        }

        public void RemoveAll()
        {
            foreach (var obj in GetCurrentActiveObjList())
                Remove(obj.gameObject);
        }

        public void DeleteAll()
        {
            foreach (var obj in spawnList)
            {
                if (obj != null)
                    Destroy(obj.gameObject);
            }
            // Destroy is deferred to the end of the frame, but the list is emptied at once so no
            // later Pop returns a dying object.
            spawnList.Clear();
        }

        /// <summary>
        /// Destroys every child, spawned or not.
        /// </summary>
        public void Clear()
        {
            foreach (Transform child in transform)
                Destroy(child.gameObject);
            spawnList.Clear();
        }
    }
}
