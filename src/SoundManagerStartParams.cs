/*
 * Reads the MUSIC_ON and FX_ON settings (default true) at start: effects play at 0.4 or silent,
 * music unmuted at 0.3 or muted.
 */
using UnityEngine;

public class SoundManagerStartParams : MonoBehaviour
{
    void Start()
    {
        var music = bool.Parse(CheatToolkit.GetString("MUSIC_ON", "true"));
        var fx = bool.Parse(CheatToolkit.GetString("FX_ON", "true"));
        SoundManager.SetVolumeSFX(fx ? 0.4f : 0f);
        SoundManager.MuteMusic(!music);
        if (music) SoundManager.SetVolumeMusic(0.3f);
    }
}
