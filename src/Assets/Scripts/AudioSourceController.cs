/*
 * Destroys its own game object after its AudioSource clip's length in seconds, if the kill flag is
 * set before Start runs.
 */
using UnityEngine;

public class AudioSourceController : MonoBehaviour
{
    bool killAfterPlay;
	// Use this for initialization
	void Start ()
    {
        if (killAfterPlay)
        {
            _KillAfterPlay();
        }
	}
	public void setKillAfterPlay(bool value){

		killAfterPlay=value;

	}
    void _KillAfterPlay()
    {
        Destroy(this.gameObject, this.gameObject.GetComponent<AudioSource>().clip.length);
    }
}
