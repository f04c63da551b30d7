/*
 * Shows a banner for each completed mission. The banner slides down from its start position to the
 * top edge of the screen, stays for waitTime seconds and slides back up. Missions completed while
 * a banner is up are queued. Update, enabled only while the queue has entries, starts the next
 * banner once the current one is gone. GameManager is told to wait for the dialog while a banner
 * runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissionDialog : MonoBehaviour
{
	public UIMission		uiMission;
	
	private Transform myTransform;
	
	private Vector3 startPosition = new Vector3(0, 0, 0);
	public	float	waitTime = 5;
	
	private float speed;
	
	private Queue<Mission> missionsToShow;
	
	private bool showing = false;
	
	// Final Position
	
	private Vector3 finalPosition;
	
	private Camera cam;

	
	private static MissionDialog _instance;
	
	private static MissionDialog Instance
    {
       get
        {
            if (_instance == null)
            {
                _instance = (MissionDialog) FindObjectOfType(typeof(MissionDialog));
            }
			if(_instance == null){
				print("MissionCompleted not loaded.");
			}
            return _instance;
        }
    }

    void Awake()
    {
		_instance = this;
		myTransform = transform;
		
		cam = myTransform.parent.camera;
		
		float ratio = (float)Screen.height/640;
		
		// Speed scales with screen height: on a screen 1280 pixels tall the ratio is 2 and the
		// speed is 260.
		speed 	    = 130*ratio;
		
		missionsToShow = new Queue<Mission>();
		
		MissionManager.OnMissionCompleted += OnMissionCompleted;
    }

	
	void Start ()
	{
		startPosition = myTransform.position;
		// The screen point at the horizontal centre of the top edge, turned into world space by
		// the parent camera; the banner stops descending once its y reaches this value.
		finalPosition = cam.ScreenToWorldPoint(new Vector3(Screen.width/2, Screen.height, 0.6f));
		
		enabled = false;
	}
	
	void OnEnable()
	{
	}
	
	void Update ()
	{
		if (showing || missionsToShow.Count == 0)
		{
			return;
		}
		
		Show(missionsToShow.Dequeue());
		
		if (missionsToShow.Count == 0)
		{
			enabled = false;
		}
	}
	
	void OnDisable()
	{
		// A banner still on screen clears the wait itself when it has gone back up.
		if (!showing)
			GameManager.WaitMissionDialog(false);
	}
	
    void OnDestroy()
    {
		MissionManager.OnMissionCompleted -= OnMissionCompleted;
	}
	
	private void OnMissionCompleted(Mission mission)
	{
		if (showing || missionsToShow.Count > 0)
		{
			missionsToShow.Enqueue(mission);
			enabled = true;
			return;
		}
		Show(mission);
	}
	
	private void Show(Mission mission)
	{
		if (Tutorial.Running)
		{
			// During the tutorial the mission is dropped without a banner, and showing stays
			// false.
			return;
		}
		
		GameManager.WaitMissionDialog(true);
		
		showing = true;
		uiMission.Title = mission.Title;
		uiMission.Icon = mission.Icon;
		uiMission.Check(true);
		StartCoroutine(Show ());
	}
	
	private IEnumerator Show ()
	{
		float time = .01f;
		while (myTransform.position.y > finalPosition.y)
		{
			// Each step moves time*speed, which is 2.6 units at speed 260, then waits 0.01
			// seconds.
			myTransform.Translate(0, -time*speed, 0);
			yield return new WaitForSeconds (time);
		}
		
		yield return new WaitForSeconds (waitTime);
		
		
		while (myTransform.position.y < startPosition.y)
		{
			myTransform.Translate(0, time*speed, 0);
			yield return new WaitForSeconds (time);
		}
		
		showing = false;
		GameManager.WaitMissionDialog(false);
	}
}
