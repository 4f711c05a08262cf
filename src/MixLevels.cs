using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Holds the master mixer whose exposed levels the menu and the saves read and set.
/// </summary>
public class MixLevels : MonoBehaviour
{
    public AudioMixer masterMixer;
}
