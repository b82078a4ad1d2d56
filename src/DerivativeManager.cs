using System;
using SolroTix;
using UnityEngine;

/// <summary>
/// Holds the prefabs of objects the stage derives at run time.
/// </summary>
public class DerivativeManager : SingletonMonobehaviour<DerivativeManager>
{
    [Serializable]
    public class PrefabManager
    {
        [SerializeField]
        private GameObject noBatteryPlug;

        /// <summary>
        /// Plug prefab shared by the hook-up objects.
        /// </summary>
        public GameObject Get_NoBattery_Plug => noBatteryPlug;
    }

    public PrefabManager prefabManager = new PrefabManager();

    /// <summary>
    /// Removes a plug's rope from the stage.
    /// </summary>
    public void Destroy_NoBattery_RopeObject(MyRope rope)
    {
        if (rope != null)
            Destroy(rope.gameObject);
    }
}
