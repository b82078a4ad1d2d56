/*
 * Names two configuration values: vibration use and audio enabling.
 */
using UnityEngine;

namespace SolroTix
{
    public enum ConfigValueName
    {
        UseVibration,
        AudioEnable,
    }
}
