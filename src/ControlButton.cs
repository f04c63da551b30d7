using UnityEngine;

public class ControlButton : MonoBehaviour{
    private AutoSpriteControlBase button;
    //call from HUD control into Character
    public delegate void OnPressHandler();
    //string button for get callback in CameraFollower
    public delegate void OnReleaseHandler(bool on);
    //button press and release events
    public event OnPressHandler OnPress;
    public event OnReleaseHandler OnRelease;

    void Awake(){
        button = transform.GetComponent<AutoSpriteControlBase>();
        //register event
        button.AddInputDelegate(OnClick);
    }
    void OnDestroy(){
        button.RemoveInputDelegate(OnClick);
    }
    //deal with input events as state machine
    void OnClick(ref POINTER_INFO ptr){
        // PRESS maps to OnPress; RELEASE and TAP map to OnRelease(true); dragging off or releasing
        // off maps to OnRelease(false).
        switch (ptr.evt){
            //ON_PRESS
            case POINTER_INFO.INPUT_EVENT.PRESS:
                if (OnPress != null){
                    OnPress ();
                }
                break;
            //ON_UP
            case POINTER_INFO.INPUT_EVENT.RELEASE:
            case POINTER_INFO.INPUT_EVENT.TAP:
                //CHANGING AFTER TO TAP
                ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
                if (OnRelease != null){
                    OnRelease (true);
                }
                break;
			//ON_UP2
            case POINTER_INFO.INPUT_EVENT.MOVE_OFF:
            case POINTER_INFO.INPUT_EVENT.RELEASE_OFF:

                if (OnRelease != null)
                {
                    OnRelease(false);
                }
                break;
            default:
                break;

        }
    }

}
