/*
 * Gives screen size in points on iOS by dividing pixels by a native window scale, and raw pixels
 * on other platforms.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class IlsXcodeUtils  {

	[DllImport ("__Internal")]
	extern static float _GetWindowScale();

	/// <summary>
	/// -1 marks "not fetched yet", so the native call runs once.
	/// </summary>
	private static float windowScale = -1.0f;
	public static float WindowScale
	{
		get
		{
			if (Application.platform != RuntimePlatform.IPhonePlayer)
			    return 1.0f;

			if(windowScale == -1.0f) {
				windowScale = _GetWindowScale();
			}
			return windowScale;
		}
	}

	public static Vector2 ScreenSize
	{		
		get
		{
            if (Application.platform != RuntimePlatform.IPhonePlayer)
                return new Vector2(Screen.width, Screen.height);

			// For example, 1536 by 2048 pixels at scale 2 gives 768 by 1024.
			return new Vector2( Screen.width / WindowScale, Screen.height / WindowScale);
		}
	}
}
