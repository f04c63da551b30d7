using UnityEngine;

public class LifeCycleManager : MonoBehaviour {
	
	public PauseControl pauseControl;
	
	void OnApplicationPause(bool pause)
	{
		// Evita que o jogo pause de novo caso o jogo já esteja pausado
		if ( GameManager.isPaused() ) return;
		
		if ( !pause ) return;
		
		pauseControl.Pause();
	}
}
