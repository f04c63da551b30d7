/*
 * Drives the character while it is in Flying mode. Keyboard input in Update, or a call to Move,
 * sets a press flag. LateUpdate waits until at least 0.01 seconds have gathered, then advances a
 * state machine (Init, Glide, Flap, Attack, Max, Min, Died) and moves the CharacterController with
 * a vertical part clamped between two limits. The vertical band comes from
 * TrunkController.SpawnBounds; reaching its floor puts the state in Min, which asks Character to
 * switch to Running. Start is public and resets speed, state and the animation bookkeeping, so it
 * can be run again each time flying is entered; the attack event and ShowDeathAnimation change the
 * state from outside the tick.
 */
using System.Linq;
using UnityEngine;

public class Flying : MonoBehaviour, IMovement {
    /// <summary>
    /// Scales Physics.gravity into the vertical acceleration set in Start. That acceleration is
    /// added to moveDirection.y once per tick, and a second time while gliding.
    /// </summary>
    public float gravityMultiplier;
    public float impulsionMultiplier;
    /// <summary>
    /// Each tick adds speed.x * timePassed * this value to moveDirection.x, so horizontal speed
    /// keeps growing until maxSpeed caps it.
    /// </summary>
    public float speedAcceleration;

    /// <summary>
    /// Copied into speed by Start. Its x is the lowest horizontal speed allowed after a tick; its y
    /// is the upward push added on a flap, before the cap of 55 and impulsionMultiplier are
    /// applied.
    /// </summary>
    public Vector3 flapSpeed = new Vector3(25, 10, 0);
    public float limitUpAcceleration = 6;
    public float limitDownAcceleration = -6;
    public float maxSpeed = 60;

    /// <summary>
    /// Collider shape that Reset writes into the CharacterController on the first tick after Start.
    /// </summary>
    public float controllerRadius = 0.5f;
    public float controllerHeight = 2;
    public Vector3 controllerCenter = new Vector3(0, 1, 0);

    private const string GLIDE = "glide";
    private const string FLIGHT = "flight";
    private const string FLIGHT_LOOPED = "flightLooped";
    private const string DEATH = "death";
    private const string ATTACK = "attack";

    /// <summary>
    /// Set by a key press or by Move, and cleared at the end of each tick that runs, so one press
    /// is seen by one state update.
    /// </summary>
    public bool pressed;
    /// <summary>
    /// Time gathered across frames. LateUpdate acts only once this reaches 0.01 seconds, uses the
    /// gathered value as the motion step, and then zeroes it.
    /// </summary>
    public float timePassed;

    public int numberOfEagleForms;
    public enum State { Init, Min, Flap, Attack, Glide, Max, Died }
    State state;

    private Vector3 moveDirection = Vector3.zero;
    CharacterController controller;

    public static Flying Instance { get; set; }
    /// <summary>
    /// Vertical band read from the spawn bounds in Start. A height at or below minFly ends the
    /// flight, and a height above maxFly is pinned back to it.
    /// </summary>
    public float maxFly { get; set; }
    public float minFly { get; set; }
    /// <summary>
    /// Name of the last clip this class started; ShowFlapAnimation uses it to tell whether the
    /// flight clip is already running.
    /// </summary>
    string animationState;
    public float rotationSpeed;
    /// <summary>
    /// Seconds since the last flap animation began, counted in UpdateState. After one second the
    /// glide clip takes over even if flight is still playing.
    /// </summary>
    float timeToStopFlating;
    /// <summary>
    /// False until the first tick calls Reset. Start clears it, so the collider shape is applied
    /// again after each re-entry.
    /// </summary>
    bool started;

    public Transform myTransform { get; set; }
    public Animation myAnimation { get; set; }

    public Character.Mode mode { get; set; }

    public Vector3 speed { get; set; }
    public Vector3 Speed {
        get { return speed; }
        set { speed = value; }
    }

    public Vector3 acceleration { get; set; }
    #region MonoBehaviour
    /// <summary>
    /// Character.Instance must already exist here, because the flying mesh's Animation is read from
    /// it.
    /// </summary>
    void Awake() {
        Instance = this;

        HUD.OnAttackButtonAction += OnAttackButtonAction;

        myTransform = transform;
        myAnimation = Character.Instance.meshs.flying.animation;
        mode = Character.Mode.Flying;
        controller = GetComponent<CharacterController>();
        Character.Instance.meshs.flying.animation[FLIGHT].speed = 1f;
    }

    /// <summary>
    /// Also resets the flags LateUpdate relies on, so a repeated call starts a fresh flight from
    /// Init.
    /// </summary>
    public void Start() {
        speed = flapSpeed;
        acceleration = Physics.gravity * gravityMultiplier;

        state = State.Init;
        moveDirection = Vector3.zero;
        animationState = FLIGHT_LOOPED;

        // The camera lerp starts only if Character is already in flying mode when Start runs.
        if (Character.Instance.mode == Character.Mode.Flying)
            CameraFlying.Instance.InitLerp();

        pressed = false;
        timeToStopFlating = 0;
        started = false;

        // Read on every Start, so each entry into flying uses the spawn bounds current at that
        // moment.
        minFly = TrunkController.SpawnBounds.min.y;
        maxFly = TrunkController.SpawnBounds.max.y;
    }


    /// <summary>
    /// Ignored unless flying is the active mode and the character is alive. Only a press acts; a
    /// release does nothing. On the next tick UpdateState moves out of Attack to Min, Flap or
    /// Glide.
    /// </summary>
    public void OnAttackButtonAction(bool press) {
        if (Character.Instance.mode != mode)
            return;

        if (state == State.Died)
            return;

        if (press) {  // Pressed//
            Character.Instance.meshs.flying.animation.Play(ATTACK);
            animationState = ATTACK;
            state = State.Attack;
        }
    }

    void ShowGlideAnimation() {
        Character.Instance.meshs.flying.animation.CrossFade(GLIDE, 0.5f);
        animationState = GLIDE;
    }

    /// <summary>
    /// If the flight clip is still playing from an earlier flap, another cycle is queued so the
    /// wingbeat is not cut. Otherwise the clip is rewound and cross-faded in. In both cases the
    /// one-second glide timer restarts.
    /// </summary>
    void ShowFlapAnimation() {
        if (animationState == FLIGHT && Character.Instance.meshs.flying.animation.IsPlaying(FLIGHT))
            Character.Instance.meshs.flying.animation.CrossFadeQueued(FLIGHT);
        else {
            Character.Instance.meshs.flying.animation[FLIGHT].time = 0;
            Character.Instance.meshs.flying.animation.CrossFade(FLIGHT);
        }
        animationState = FLIGHT;
        timeToStopFlating = 0;
    }

    /// <summary>
    /// Once the state is Died, LateUpdate stops calling UpdateState.
    /// </summary>
    public void ShowDeathAnimation() {
        Character.Instance.meshs.flying.animation.CrossFade(DEATH);
        animationState = DEATH;
        state = State.Died;
    }

    /// <summary>
    /// Input is ignored outside flying mode and while paused. The jump keys only set pressed, which
    /// leaves every state change to LateUpdate.
    /// </summary>
    void Update() {
        if (Character.Instance.mode != mode)
            return;

        if (GameManager.isPaused())
            return;

        if (Input.GetKeyDown("space") || Input.GetKeyDown(KeyCode.UpArrow))
            pressed = true;

        else if (Input.GetKeyDown(KeyCode.RightControl) || Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.RightArrow))
            HUD.Instance.OnAttackPress();
    }

    public void LateUpdate() {
        if (Character.Instance.mode != mode)
            return;

        timePassed += Time.deltaTime;

        // Frames shorter than 0.01 seconds are gathered rather than processed, so pressed stays
        // set until a tick actually runs.
        if (timePassed < 0.01) return;
        if (!started)
            Reset();

        if (state != State.Died)
            state = UpdateState();

        UpdateMoviment();
        pressed = false;
        timePassed = 0;
    }

    public void Reset() {
        started = true;
        CharacterController controller = transform.GetComponent<CharacterController>();
        controller.radius = controllerRadius;
        controller.height = controllerHeight;
        controller.center = controllerCenter;
    }

    /// <summary>
    /// Sets the press flag directly; like a key press, it is cleared after the next tick.
    /// </summary>
    public void Move(bool pressed) { this.pressed = pressed; }
    public void OnLevelUpdated(Level level) { }
    #endregion

    /// <summary>
    /// Returns the next state and starts the matching animation. Glide, Flap and Attack leave for
    /// Min at or below minFly, and Glide and Flap leave for Max above maxFly. Flap lasts one tick
    /// unless pressed again, then drops to Glide. Cases that break instead of returning fall
    /// through to the animation check at the end and keep their state.
    /// </summary>
    State UpdateState() {
        var current = state;
        switch (state) {
            case State.Init:
                if (pressed) {
                    ShowFlapAnimation();
                    return State.Flap; 
                }
                else if (moveDirection != Vector3.zero) {
                    ShowGlideAnimation(); 
                    return State.Glide; 
                }
                break;

            case State.Glide:
                if (myTransform.position.y <= minFly) return State.Min;
                if (myTransform.position.y > maxFly) return State.Max;
                if (pressed) { 
                    ShowFlapAnimation(); 
                    return State.Flap; 
                }
                break;

            case State.Flap:
                // The fly sound plays on every tick spent in Flap, before the exit checks.
                AudioControl.Play(AudioControl.Sound.Fly);
                if (myTransform.position.y <= minFly) 
                    return State.Min;
                if (myTransform.position.y > maxFly)
                    return State.Max; 
                if (pressed) { 
                    ShowFlapAnimation(); 
                    return State.Flap; 
                }
                return State.Glide;

            // While in Max, UpdateMoviment sets the height to exactly maxFly, so this check then
            // returns to Glide.
            case State.Max:
                if (myTransform.position.y <= maxFly) 
                    return State.Glide;
                break;

            // Min has no exit in this machine; it hands control back to running mode.
            case State.Min:
                Character.Instance.TransformToMode(Character.Mode.Running);
                break;

            case State.Attack:
                if (myTransform.position.y <= minFly) 
                    return State.Min;
                if (pressed) {
                    ShowFlapAnimation();
                    return State.Flap;
                }
                return State.Glide;

            default:
                return current;
        }

        // Reached only by Init, Glide, Max and Min when they keep their state. The glide clip
        // replaces flight once neither flight nor attack is playing, or once a second has passed
        // since the last flap.
        timeToStopFlating += Time.deltaTime;
        if (!Character.Instance.meshs.flying.animation.IsPlaying(FLIGHT) &&
            !Character.Instance.meshs.flying.animation.IsPlaying(ATTACK) )           
            ShowGlideAnimation();
        else
            if (timeToStopFlating >= 1)
                ShowGlideAnimation();

        return current;
    }


    /// <summary>
    /// Integrates motion using the gathered timePassed as the step. Before the switch, gravity is
    /// added to y and x grows; each state then overrides part of that. Example with speed.y 10 and
    /// impulsionMultiplier 1, where y is -3 after the gravity step and the state is Flap: y becomes
    /// min(10 - 3, 55) = 7, and is later clamped to limitUpAcceleration, which is 6 by default.
    /// </summary>
    private void UpdateMoviment() {
        moveDirection.y += acceleration.y * timePassed;
        moveDirection.x += speed.x * timePassed * speedAcceleration;

        switch (state) {
            case State.Init:
                // Init throws away the built-up motion and moves along the transform's forward
                // axis at speed.x, with no vertical part.
                moveDirection = myTransform.forward * speed.x;
				moveDirection.y = 0;
				break;
            case State.Glide:
                // Gliding adds gravity a second time this tick, on top of the common step above.
                moveDirection.y += acceleration.y * timePassed;
                break;
            case State.Flap:
                moveDirection.y = Mathf.Min(speed.y + moveDirection.y, 55) * impulsionMultiplier;
                break;
            case State.Max:
                // Pins the height to maxFly, puts z on 0 and removes vertical speed.
                myTransform.position = new Vector3(myTransform.position.x, maxFly, 0);
                moveDirection.y = 0;
                break;
            case State.Min:
                break;
            case State.Died:
                moveDirection.x = 0;
                break;
        }

        
        // When y is exactly 0, the body turns back to 90 degrees around y at ten times the usual
        // rate. Otherwise, unless dead, it pitches by -15 degrees per unit of y, held within ±20.
        // Example: y = 1 gives a pitch of -15; y = -2 gives -30, clamped to -20, so a pitch of
        // +20.
        if (moveDirection.y == 0)
            Character.Instance.transform.rotation = Quaternion.Lerp(Character.Instance.transform.rotation, Quaternion.Euler(new Vector3(0, 90, 0)), timePassed * rotationSpeed * 10);
        else if (state != State.Died) {
            Character.Instance.transform.rotation = Quaternion.Lerp(Character.Instance.transform.rotation, Quaternion.Euler(new Vector3((Mathf.Clamp(moveDirection.y * 15, -20, 20)  * -1), 90, 0)), timePassed * rotationSpeed);  
        }
        if (moveDirection.x > maxSpeed)
            moveDirection.x = maxSpeed;

        // The clamp comes after the tilt, so the pitch is worked out from the unclamped y.
        moveDirection.y = Mathf.Clamp(moveDirection.y, limitDownAcceleration, limitUpAcceleration);
        
        // After the maxSpeed cap, x never ends a tick below speed.x.
        if (moveDirection.x < speed.x)
            moveDirection.x = speed.x;

        controller.Move(moveDirection * timePassed);
        // Keeps the flyer on the z = 0 plane after each move.
        myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, 0);
    }
}
