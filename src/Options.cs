/*
 * Keeps the sound toggle: Start sets listener volume and button state from Profile.SoundEnabled,
 * and EnableSound flips the saved flag, volume and button together.
 */
using UnityEngine;

public class Options : MonoBehaviour 
{
	private static Options _instance;
	public static Options Instance
	{
		get {
			if( _instance == null )
			{
				_instance = GameObject.FindObjectOfType( typeof(Options) ) as Options;
			}
			return _instance;
		}
	}
	
	public UIStateToggleBtn toogleBtn;
	private bool started;
	public bool mustIgnoreOnEnable;
	
	private void Awake()
	{
		_instance = this;
	}
	
	void OnEnable()
	{
		// After Start has run, each re-enable flips the sound setting, unless mustIgnoreOnEnable
		// is set, which skips one enable and then clears itself.
		if( mustIgnoreOnEnable )
		{
			mustIgnoreOnEnable = false;
			return;
		}
		if( started )
		{
			EnableSound();
		}
	}
	
	private void Start()
	{
		if( !Profile.SoundEnabled )
		{
			AudioListener.volume = 0f;
			toogleBtn.SetToggleState( "OFF" );
			started = true;
		}
		else
		{
			AudioListener.volume = 1f;
			toogleBtn.SetToggleState( "ON" );
			started = true;
		}
	}
	
	public void EnableSound()
	{		
		if( !Profile.SoundEnabled )
		{
			AudioListener.volume = 1f;
			Profile.SoundEnabled = true;
			toogleBtn.SetToggleState( "ON" );
		}
		else
		{			
			AudioListener.volume = 0f;
			Profile.SoundEnabled = false;
			toogleBtn.SetToggleState( "OFF" );
		}
	}
		
	public void Quit()
	{
		Application.Quit();
	}
}
