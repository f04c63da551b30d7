/*
 * Plays music clips through the attached audio source, reached via a static instance that Awake
 * sets or the getter finds in the scene.
 */
using UnityEngine;

public class BackgroundMusic : MonoBehaviour {
	private static BackgroundMusic _instance;
		
	public BackgroundMusic(){}
	
    public static BackgroundMusic Instance{
        get{
            // Searches again on each read while nothing is cached; the last object to run Awake
            // replaces the cache.
            if(_instance == null){
                _instance = (BackgroundMusic)FindObjectOfType(typeof(BackgroundMusic));
            }
            return _instance;
        }
    }
	
	void Awake () {
		_instance = this;
	}
	
	public void PlayClip(AudioClip clip){
		if(transform.audio.clip) transform.audio.Stop();
		transform.audio.clip = clip;
		transform.audio.Play();
	}
	
	public void Mute(bool mute){
		// Volume zero silences without stopping, so the clip keeps playing.
		transform.audio.volume = mute ? 0 : 1;
	}
}
