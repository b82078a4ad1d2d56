/*
 * Applies the environment setting chosen by index at Start and whenever inspector values change,
 * so edits show in the editor.
 */
using UnityEngine;

public class StageColorCoordinator : SolroTix.SingletonMonobehaviour<StageColorCoordinator>
{
    //環境設定情報
    [SerializeField] private MyEnvironmentSetting[] settings;
    [SerializeField] private int index;

    //変更があった時
    private void OnValidate()
    {
        Init();
    }

    protected override void Start()
    {
        base.Start();
        Init();
    }

    /// <summary>
    /// Applies the chosen setting.
    /// </summary>
    public void Init()
    {
        // index must lie within settings, or this throws.
        ApplyEnviromentSetting(settings[index]);
    }

    public void ApplyEnviromentSetting(MyEnvironmentSetting setting)
    {
        setting.Apply();
    }
}
