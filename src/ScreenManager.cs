using UnityEngine;

/// <summary>
/// Defines a common interface for all MonoBehaviours responsible for
/// a screen from the main navigation flow.
/// </summary>
public class ScreenManager : MonoBehaviour 
{
	/// <summary>
	/// Handler that receives a string key.
	/// </summary>
	public delegate void StringHandler( string key );
	
	/// <summary>
	/// Notifies when screen has changed. The parameter is the screen name.
	/// </summary>
	public static event StringHandler OnScreenChanged;
	
	/// <summary>
	/// Notifies when a screen has opened. The parameter is the screen name.
	/// </summary>
	public static event StringHandler OnScreenOpened;
	
	/// <summary>
	/// Notifies when a screen has closed. The parameter is the screen name.
	/// </summary>
	public static event StringHandler OnScreenClosed;
	
	/// <summary>
	/// The name of this screen.
	/// </summary>
	public string screen;
	
	/// <summary>
	/// The name of the current screen.
	/// </summary>
	public static string CurrentScreen
	{
		get { return currentScreen; }
	}
		
	private static string currentScreen;
	
	/// <summary>
	/// Only named screens become current and raise OnScreenOpened.
	/// </summary>
	private void OnEnable()
	{
		if( !string.IsNullOrEmpty(screen) )
		{
			currentScreen = screen;
			
			if( OnScreenOpened != null ) OnScreenOpened( screen );
		}
	}
	
	private void OnDisable()
	{
		// Cleared only when this screen is the current one.
		if( currentScreen == screen )
			currentScreen = string.Empty;
		
		if( !string.IsNullOrEmpty(screen) )
		{
			if( OnScreenClosed != null ) OnScreenClosed( screen );
		}
	}
	
	/// <summary>
	/// Notifies all the observers when the screen has changed.
	/// </summary>
	/// <param name='screen'>
	/// The screen that replaced the last one.
	/// </param>
	public static void ScreenChanged( string screen )
	{
		currentScreen = screen;
		
		if( OnScreenChanged != null )
		{
			OnScreenChanged( screen );
		}
	}
}
