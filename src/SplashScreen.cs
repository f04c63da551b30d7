/*
 * Shows splash images for time seconds each, then starts loading sceneToLoad. Run advances
 * stateIndex, which OnGUI reads every frame to draw the optional full-screen background and the
 * foreground scaled to cover the screen.
 */
using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour 
{
	[System.Serializable]
	public class SplashState
	{
		public Texture2D foreground;
		public Texture2D background;
	}
	
	public string sceneToLoad;
	public SplashState[] states;
	private int stateIndex;
	public float time = 2;
	
	
	void Start () 
	{
		StartCoroutine( Run() );
	}
	
	IEnumerator Run()
	{
		yield return new WaitForSeconds( time );
		
		// Example: three states with time 2 show states 0, 1 and 2 for two seconds each, so
		// loading starts after six seconds.
		while( stateIndex < states.Length - 1 )
		{
			stateIndex++;
			yield return new WaitForSeconds( time );
		}
		
		if( !sceneToLoad.Equals( string.Empty ) )
		{
			AdsBinding.ShowAdsWhenLaunch();
			Application.LoadLevelAsync( sceneToLoad );
		}
	}
	
	void OnGUI()
	{
		SplashState state = states[ stateIndex ];
		Texture2D fore = state.foreground;
		Texture2D back = state.background;		
		if( back )
		{
			CalcAndDraw( back, true );
		}
		CalcAndDraw( fore, false );
	}
	
	void CalcAndDraw( Texture2D texture, bool fullScreen )
	{
		float widthTexture = fullScreen ? Screen.width : texture.width;
		float heightTexture = fullScreen ? Screen.height : texture.height;
		// Example: a 512x256 texture on a 1024x768 screen becomes 1024x512, then 1536x768 to cover
		// the height, centered so it overflows 256 pixels per side.
		if( widthTexture != Screen.width )
		{
			heightTexture *= Screen.width / widthTexture;
			widthTexture = Screen.width;
		}
		if( heightTexture < Screen.height )
		{
			widthTexture *= Screen.height / heightTexture;
			heightTexture = Screen.height;
		}
		GUI.DrawTexture( 
			new Rect( 
				Screen.width / 2 - widthTexture / 2, 
				Screen.height / 2 - heightTexture / 2, 
				widthTexture, 
				heightTexture ), 
			texture);
	}
}
