using SolroTix;
using UnityEngine;

/// <summary>
/// Sound effects played on sources of their own; an effect's id is its source's index.
/// </summary>
public class SoundManager : SingletonMonobehaviour<SoundManager>
{
    [SerializeField]
    private AudioSource[] seSources;

    public void StopSe(int id)
    {
        seSources[id].Stop();
    }
}
