using UnityEngine;

/// <summary>
/// A stage's lighting: the ambient light and the fog that Apply sets on the scene.
/// </summary>
public class EnvironmentSetting : ScriptableObject
{
    [SerializeField]
    private Color ambientLight = Color.white;

    [SerializeField]
    private bool fog;

    [SerializeField]
    private Color fogColor = Color.gray;

    public virtual void Apply()
    {
        RenderSettings.ambientLight = ambientLight;
        RenderSettings.fog = fog;
        RenderSettings.fogColor = fogColor;
    }
}
