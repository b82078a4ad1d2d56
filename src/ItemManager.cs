using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds an item's model: ObjectInit brings it back as it was made, shown; its configs give its
/// design scale per use. Instance.Init brings back every item of the scene.
/// </summary>
public class ItemManager : MonoBehaviour
{
    public enum ConfigType
    {
        Stage = 0,
        Viewer = 1,
    }

    [System.Serializable]
    public class Config
    {
        public ConfigType type;

        public Vector3 designScale = Vector3.one;
    }

    [SerializeField]
    private ConfigType configEnumType = ConfigType.Viewer;

    [SerializeField]
    private List<Config> configs = new List<Config>();

    private Vector3 startPosition, startScale;

    private Quaternion startRotation;

    // Any holder of the scene, shown or hidden: the scene keeps its item holders hidden until used.
    public static ItemManager Instance => FindObjectOfType<ItemManager>(true);

    public ConfigType ConfigEnumType => configEnumType;

    private void Awake()
    {
        startPosition = transform.localPosition;
        startRotation = transform.localRotation;
        startScale = transform.localScale;
    }

    public Config GetConfig(ConfigType type)
    {
        return configs.Find(config => config.type == type) ?? new Config { type = type };
    }

    public void ObjectInit()
    {
        gameObject.SetActive(true);
        transform.localPosition = startPosition;
        transform.localRotation = startRotation;
        transform.localScale = startScale;
    }

    public void Init()
    {
        foreach (var item in FindObjectsOfType<ItemManager>())
            item.ObjectInit();
    }
}
