/*
 * Measures frame time from real time since startup, so its DeltaTime and timers are not scaled by
 * Time.timeScale, and runs an Invoke-style scheduler on the same clock. The object survives scene
 * loads. Invoke and InvokeRepeating queue requests that Update checks each frame and fires through
 * MonoBehaviour.Invoke with zero delay.
 */
using UnityEngine;
using System.Collections.Generic;
public class FakeDeltaTime : MonoBehaviour {
	private static FakeDeltaTime instance;
	public static FakeDeltaTime Instance {
		get {
			if(!instance)
			{
				instance = (FakeDeltaTime) FindObjectOfType(typeof(FakeDeltaTime));
			}
			return instance;
		}
	}

	private float lastTime;
	private float deltaTime;
	public static float DeltaTime{
		get{
			// Returns 0 when no instance exists.
			if(Instance == null)
				return 0;
			return Instance.deltaTime;
		}
	}

	public List<InvokeRequest> invokes;
	void Awake () {
		DontDestroyOnLoad(gameObject);
		instance = this;
		invokes = new List<InvokeRequest>();
	}

	// Use this for initialization
	void Start () {
		lastTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
		deltaTime = Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup;

		for (int i = 0; i < invokes.Count; i++) {
			InvokeRequest request = invokes[i];
			// A request fires once more than its time has passed since initTime; a null or
			// destroyed target is skipped, but the request is still removed or rescheduled.
			if (Time.realtimeSinceStartup - request.initTime > request.time) {
				if (request.objRequest) 
					request.objRequest.Invoke(request.methodName, 0);
				if (!request.repeating)
					invokes.RemoveAt(i);
				else
					request.initTime = Time.realtimeSinceStartup;
			}
		}
	}

	public class InvokeRequest {
		public string methodName;
		public MonoBehaviour objRequest;
		public float time, initTime;
		public bool repeating;
	}
	/// <summary>
	/// Timing starts from the moment of the call, and Instance must exist for the request to be
	/// queued.
	/// </summary>
	protected static void InitInvoke(MonoBehaviour objRequest, string methodName, float time, bool repeating) {
			InvokeRequest request = new InvokeRequest();
			request.methodName = methodName;
			request.objRequest = objRequest;
			request.time = time;
			request.repeating = repeating;
			request.initTime = Time.realtimeSinceStartup;
			Instance.invokes.Add(request);

	}
	public static void Invoke(MonoBehaviour objRequest, string methodName, float time) {
		InitInvoke(objRequest, methodName, time, false);
	}

	public static void InvokeRepeating(MonoBehaviour objRequest, string methodName, float time){
		InitInvoke(objRequest, methodName, time, true);
	}
}
