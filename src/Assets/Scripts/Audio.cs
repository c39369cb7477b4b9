/*
 * Spawns configured AudioSource objects from a list of clip settings: at Start, every entry with a
 * Locator gets one, and other scripts call CreateNewAudioSouce with a chosen entry to play a sound
 * at an object. Each spawned source copies the entry's settings, plays at once if PlayOnAwake is
 * set, passes KillAfterPlay to its AudioSourceController, and is recorded in L_AwakeAudioSources.
 */
using System.Collections.Generic;
using UnityEngine;

public class Audio : MonoBehaviour
{
    public List<AudioClipsInfo> L_AudioClipsInfo= new List<AudioClipsInfo>();

    public List<GameObject> L_AwakeAudioSources = new List<GameObject>();

    public GameObject EmptyAudioSource;
	// Use this for initialization
	void Awake () {
	}
	void Start () {
		foreach (AudioClipsInfo _ClipInfo in L_AudioClipsInfo){
			if (_ClipInfo.Locator) {
				CreateNewAudioSouce (_ClipInfo,_ClipInfo.Locator);
			}
		}
	}
    void Update () {
		
	}


	/// <summary>
	/// Returns the new object only when _returnAS is true, otherwise null. EmptyAudioSource must
	/// carry an AudioSource, and an AudioSourceController when KillAfterPlay is set.
	/// </summary>
	public GameObject CreateNewAudioSouce(AudioClipsInfo ClipInfo,GameObject parent,bool _returnAS=false){
        GameObject LastSpawnedAS = Instantiate(EmptyAudioSource,parent.transform);
        LastSpawnedAS.GetComponent<AudioSource>().clip = ClipInfo._AudioClip;
        LastSpawnedAS.GetComponent<AudioSource>().bypassEffects = ClipInfo.BypassEffects;
        LastSpawnedAS.GetComponent<AudioSource>().bypassListenerEffects = ClipInfo.BypassListenerEffects;
        LastSpawnedAS.GetComponent<AudioSource>().bypassReverbZones = ClipInfo.BypassReverbZones;
        LastSpawnedAS.GetComponent<AudioSource>().playOnAwake = ClipInfo.PlayOnAwake;
        LastSpawnedAS.GetComponent<AudioSource>().loop = ClipInfo.Loop;
        LastSpawnedAS.GetComponent<AudioSource>().priority = ClipInfo.Priority;
        LastSpawnedAS.GetComponent<AudioSource>().volume = ClipInfo.Volume;
        LastSpawnedAS.GetComponent<AudioSource>().pitch = ClipInfo.Pitch;
        LastSpawnedAS.GetComponent<AudioSource>().panStereo = ClipInfo.StereoPan;
        LastSpawnedAS.GetComponent<AudioSource>().spatialBlend = ClipInfo.SpatialBlend;
        LastSpawnedAS.GetComponent<AudioSource>().reverbZoneMix = ClipInfo.ReverbZoneMix; 
        if (ClipInfo.PlayOnAwake)
        {
            LastSpawnedAS.GetComponent<AudioSource>().Play();
        }
        if (ClipInfo.KillAfterPlay){
            LastSpawnedAS.GetComponent<AudioSourceController>().setKillAfterPlay(true);
        }
        L_AwakeAudioSources.Add(LastSpawnedAS);
        // The source is spawned under parent to take its position, then moved under this object;
        // world position is kept, so the sound stays where it started instead of following parent.
        LastSpawnedAS.transform.parent = gameObject.transform;
        LastSpawnedAS.transform.name = ClipInfo._AudioClip.name+ " Source";     
		if (_returnAS){
			return LastSpawnedAS;
		}
		return null;
	}
    public void stopCurrentPlaying(GameObject AS)
    {
        AS.GetComponent<AudioSource>().Stop();
    }
}
