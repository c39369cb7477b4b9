/*
 * Inspector-editable settings for one sound, copied onto a spawned AudioSource by
 * Audio.CreateNewAudioSouce; a set Locator makes Audio spawn it at Start.
 */
using UnityEngine;
[System.Serializable]
public class AudioClipsInfo
{
    [Header("Audio Source Options")]
    public AudioClip _AudioClip;
    public bool Loop = true;
    public bool Mute, BypassEffects,BypassListenerEffects,BypassReverbZones,PlayOnAwake;
    public int Priority = 128;
    public float Volume = 0.5f,Pitch=1.0f,StereoPan,SpatialBlend,ReverbZoneMix=1.0f;
    [Header("Ixrovan Options")]
    public bool KillAfterPlay = false;
    public GameObject Locator;
}
