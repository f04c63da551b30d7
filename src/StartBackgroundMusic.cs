/*
 * On start, switches the shared BackgroundMusic player to musicClip unless no player exists or
 * that clip is already assigned.
 */
using UnityEngine;

public class StartBackgroundMusic : MonoBehaviour 
{
	public AudioClip musicClip;
	
	void Start() 
	{
		PlayMusic();
	}
	
	protected void PlayMusic()
	{
		if( BackgroundMusic.Instance == null ) return;
		
		if( BackgroundMusic.Instance.audio.clip != musicClip )
		{
			BackgroundMusic.Instance.audio.Stop();
			BackgroundMusic.Instance.PlayClip( musicClip );
		}
	}
}
