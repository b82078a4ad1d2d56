/*
 * Three volume targets: master, master BGM and master SE.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace SolroTix
{
    public enum AudioVolumeSettingType
    {
        Master,
        MasterBGM,
        MasterSE
    }
}
