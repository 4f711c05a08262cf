using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Holds the master mixer whose exposed levels the menu and the saves read and set; the sound
/// panels' sliders and mute toggle call the setters below.
/// </summary>
public class MixLevels : MonoBehaviour
{
    public AudioMixer masterMixer;

    public void SetPlayerSoundLvl(float playerSoundLvl)
    {
        masterMixer.SetFloat("PlayerSound", playerSoundLvl);
    }

    public void SetWeaponSoundLvl(float weaponSoundLvl)
    {
        masterMixer.SetFloat("WeaponSound", weaponSoundLvl);
    }

    public void SetEnemiesSoundLvl(float enemiesSoundLvl)
    {
        masterMixer.SetFloat("EnemiesSound", enemiesSoundLvl);
    }

    public void SetBackgroundMusicLvl(float backgroundMusicLvl)
    {
        masterMixer.SetFloat("BackgroundMusic", backgroundMusicLvl);
    }

    // Mute shows as on only at -80, so muting sets Master to exactly that.
    public void MuteAll(bool mute)
    {
        masterMixer.SetFloat("Master", mute ? -80f : 0f);
    }
}
