using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fetches the item database: the material entries that hold the item screen's models. Its init
/// event runs what waits for the data once it is fetched (at once for a later listener).
/// </summary>
public class DataFetcher : MonoBehaviour
{
    public class InitEvent
    {
        private Action listeners;

        public bool IsFetched { get; private set; }

        public void Register(Action listener)
        {
            if (IsFetched)
                listener();
            else
                listeners += listener;
        }

        public void Invoke()
        {
            IsFetched = true;
            listeners?.Invoke();
            listeners = null;
        }
    }

    public class MaterialTable
    {
        private readonly List<TypeInfo> entries;

        public MaterialTable(List<TypeInfo> entries)
        {
            this.entries = entries;
        }

        public TypeInfo Get(int id)
        {
            return entries.Find(entry => entry.id == id);
        }

        public TypeInfo Get(MaterialName name)
        {
            return Get((int)name);
        }
    }

    public static InitEvent databaseInitEvent = new InitEvent();

    public static MaterialTable material;

    [SerializeField]
    private List<TypeInfo> materials = new List<TypeInfo>();

    // A new scene fetches again: what registers from now on waits for it.
    private void Awake()
    {
        databaseInitEvent = new InitEvent();
    }

    private void Start()
    {
        material = new MaterialTable(materials);
        databaseInitEvent.Invoke();
    }
}
