using UnityEngine;

public class Life : MonoBehaviour {
	private UIStateToggleBtn button;
	
	public void Enable(bool turnOffOn){
		// The button is looked up lazily, so Enable works even when called before Awake.
		if(!button) button = transform.GetComponent<UIStateToggleBtn>();
		button.SetState(turnOffOn ? 0 : 1 );
	}
	
	// Use this for initialization
	void Awake () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
