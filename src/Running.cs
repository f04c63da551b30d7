/*
 * Drives the character in Running mode. A press from the keyboard or from Move sets pressed and
 * newTouch. LateUpdate passes them to RefreshState; when the state changes, UpdateAnimation plays
 * the clip for the new state, and then UpdateMovement adds gravity and moves the
 * CharacterController on the z = 0 plane. A jump goes TakingOff, then Jumping while the press is
 * held and jumpTime lasts, then into the airborne states. DoubleJumping clears canJump, and only
 * Landing, Rolling, Init or Reset set it again. MinTouch keeps a short tap held until the
 * character has risen 0.3 units, ForceMove holds a press through a whole rise, and on hard levels
 * horizontal speed grows each frame up to maxSpeed.
 */
using System.Collections;
using UnityEngine;

public class Running : MonoBehaviour, IMovement {

    #region Animation Names
    /// <summary>
    /// Clip names in the running mesh's Animation. Awake sets a wrap mode for each clip and puts
    /// ATTACK and HIT on layer 1, limited to the spine.
    /// </summary>
    private const string RUN = "run1";
    private const string RUN_FASTER = "run2";
    private const string TAKEOFF = "jump_takeoff";
    private const string LANDING = "jump_landing1";
    private const string ROLLING = "jump_landing2";
    private const string JUMP_FLIP = "jump_flip";
    private const string JUMP_FLIGHT_DOWNWARDS = "jump_flight_downwards";
    private const string JUMP_FLIGHT_UPWARDS = "jump_flight_upwards";
    private const string ATTACK = "attack";
    private const string HIT = "hit";
    private const string DEATH = "death";
    #endregion
    /// <summary>
    /// Bone that the attack and hit clips are mixed onto. While attackAnimation is set, LateUpdate
    /// also forces its rotation every frame.
    /// </summary>
    public Transform spine;
    bool attackAnimation = false;

    public enum State {
        Init, OnGround, TakingOff, Jumping, InAirUpwards, InAirDownwards, DoubleJumping, DoubleInAir, Landing, Rolling, Attacking, Hitting, Dead, Final, NaturesDash
    }

    #region Variables
    /// <summary>
    /// Longest time, in seconds, that holding the press keeps Jumping. jumpTimeLeft counts it down,
    /// and TakingOff and the in-air states refill it.
    /// </summary>
    public float jumpTime = 0.2f;
    /// <summary>
    /// A double jump sets vertical speed to this factor times speed.y. With the defaults that is
    /// 1.3 * 15.4 = 20.02.
    /// </summary>
    public float doubleJumpFactor = 1.3f;

    /// <summary>
    /// Reaching the ground while falling faster than this (y below -25) gives Rolling instead of
    /// Landing, unless NaturesTouch is in use.
    /// </summary>
    public float landingSpeed = -25f;
    /// <summary>
    /// Above this x speed, RUN_FASTER is picked instead of RUN.
    /// </summary>
    public float runFasterSpeed = 15f;
    /// <summary>
    /// Upper limit for the speed growth on hard levels.
    /// </summary>
    public float maxSpeed = 22f;
    /// <summary>
    /// Base speed. Awake stores it in speed with y multiplied by 2.2, so the default jump speed is
    /// 7 * 2.2 = 15.4.
    /// </summary>
    public Vector3 runningSpeed = new Vector3(11, 7, 0);

    /// <summary>
    /// Incremented while in DoubleJumping. RefreshState leaves that state after one tick, so the
    /// count rises once per double jump while movement is not blocked.
    /// </summary>
    public int doubleJumpCounter;
    public Vector3 friction = new Vector3(-10,0, 0);
        
    /// <summary>
    /// True while MinTouch runs. During that time Move only records the latest wish in tryPressed,
    /// and MinTouch applies it when it ends.
    /// </summary>
    bool inMinTouch = false;
    bool tryPressed = false;
    float initJumpHeight;
    Running.State state = State.InAirDownwards;
    CharacterController controller;
        
    float jumpTimeLeft;
    bool canJump = true;
    /// <summary>
    /// True during ForceMove. A fresh press in a falling state then starts a full Jump instead of a
    /// double jump.
    /// </summary>
    bool forcingJump = false;
    
    public float controllerRadius = 0.5f;
    public float controllerHeight = 2;
    public Vector3 controllerCenter = new Vector3(0, 1, 0);

    /// <summary>
    /// Units per second added to speed.x on hard levels.
    /// </summary>
    public float hardDifficultyAcceleration;
    string runAnimation = RUN;
    Vector3 moveDirection = Vector3.zero;
    bool pressed;
    /// <summary>
    /// True only on the frame a press begins. LateUpdate clears it after one use, so holding the
    /// key does not trigger another jump.
    /// </summary>
    bool newTouch;
    // Instance
    static Running _instance;
    /// <summary>
    /// When set, states still change and animate, but the controller is not moved.
    /// </summary>
    bool blockMovement = false;
    /// <summary>
    /// True for 0.1 s after walking off the ground without jumping. A fresh press in that window
    /// gives a normal Jump and leaves the double jump unspent.
    /// </summary>
    bool startingInAirDownwards;
    float lastHeight;
    #endregion

    #region MonoBehaviour
    public Animation myAnimation { get; set; }
    public Transform myTransform { get; set; }

    public Character.Mode mode { get; set; }

    public Vector3 speed { get; set; }
    /// <summary>
    /// Setting through Speed, unlike speed, also rescales the playback rate of the run clips.
    /// </summary>
    public Vector3 Speed {
        get { return speed; }
        set { 
            speed = value;
            UpdateAnimationSpeed();
        }
    }

    public Vector3 acceleration { get; set; }

    public bool BlockMovement {
        set {
            blockMovement = value;
        }
    }
    /// <summary>
    /// Falls back to a scene search if Awake has not yet stored the instance.
    /// </summary>
    public static Running Instance {
        get {
            if (_instance == null) {
                _instance = (Running)FindObjectOfType(typeof(Running));
            }
            return _instance;
        }
    }

    /// <summary>
    /// The base layer loops by default; one-shot clips play once, and takeoff and death hold their
    /// last frame. Attack and hit sit on layer 1, mixed only on the spine and disabled until
    /// needed. Jump speed is scaled by 2.2 and gravity by 4.84, which is 2.2 squared, so a free arc
    /// from that speed reaches the same height, v²/2g, in 1/2.2 of the time.
    /// </summary>
    void Awake() {
        _instance = this;


        myTransform = transform;
        myAnimation = Character.Instance.meshs.running.animation;

        var newSpeed = runningSpeed;
        newSpeed.y *= 2.2f;
        speed = newSpeed;

        var newAcceleration = Physics.gravity;
        newAcceleration.y *= 4.84f;
        acceleration = newAcceleration;

        myAnimation.wrapMode = WrapMode.Loop;

        myAnimation[TAKEOFF].wrapMode = WrapMode.ClampForever;
        myAnimation[LANDING].wrapMode = WrapMode.Once;
        myAnimation[ROLLING].wrapMode = WrapMode.Once;
        myAnimation[JUMP_FLIP].wrapMode = WrapMode.Once;
        myAnimation[DEATH].wrapMode = WrapMode.ClampForever;

        var attackState = myAnimation[ATTACK];
        attackState.layer = 1;
        attackState.wrapMode = WrapMode.ClampForever;
        attackState.AddMixingTransform(spine);
        attackState.weight = 1;
        attackState.enabled = false;

        var hitState = myAnimation[HIT];
        hitState.layer = 1;
        hitState.wrapMode = WrapMode.Once;
        hitState.AddMixingTransform(spine);
        hitState.weight = 1;
        hitState.enabled = false;

        myAnimation[LANDING].speed = 0.5f;

        controller = GetComponent<CharacterController>();
    }

    void Start() {
        UpdateAnimationSpeed();
        Reset();
    }

    void Update() {
        if (Character.Instance.mode != mode)
            return;

        if (GameManager.isPaused())
            return;

        if (Input.GetKeyDown("space") || Input.GetKeyDown(KeyCode.UpArrow)) {
            pressed = true;
            newTouch = true;
        }

        else if (Input.GetKeyDown(KeyCode.RightControl) || Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.RightArrow))
            HUD.Instance.OnAttackPress();
    }

    /// <summary>
    /// Order matters: the state is updated from this frame's press, the animation changes if the
    /// state did, the body moves, and then newTouch is cleared, so each tap reaches exactly one
    /// RefreshState call.
    /// </summary>
    void LateUpdate() {
        if (Character.Instance.mode != mode || GameManager.isPaused())
            return;
        
        bool stateChanged = UpdateState(pressed, newTouch);

        if (stateChanged) {
            UpdateAnimation();


            if (state == State.DoubleJumping)
                GameManager.CharacterDoubleJumping();

            // A takeoff within 1 unit along x of the current platform's end is reported as an edge
            // jump.
            if (state == State.TakingOff) {
                if (Mathf.Abs(myTransform.position.x - PlatformController.CurrentPlatform.WorldEnd().x) < 1)
                    GameManager.CharacterJumpedOnTheEdge();
            }
        }

        if (!blockMovement) {
            UpdateMovement();
        }

        newTouch = false;

        // On hard levels x grows by hardDifficultyAcceleration per second, capped at maxSpeed. For
        // example, 1 per second at 60 fps adds about 0.0167 per frame. Going through Speed also
        // updates the clip rates.
        if (LevelManager.CurrentLevel.mode == Level.HARD) {
            var target = speed;
            target.x += Time.deltaTime * hardDifficultyAcceleration;

            if (target.x > maxSpeed)
                target.x = maxSpeed;

            Speed = target;

            runAnimation = speed.x > runFasterSpeed ? RUN_FASTER : RUN;
        }

        // Applied in LateUpdate, after the animation has posed the bones for this frame, so the
        // spine angle holds during the attack.
        if (attackAnimation)
            spine.rotation = Quaternion.Euler(new Vector3(0, 0, -105));

    }
    #endregion MonoBehaviour

    /// <summary>
    /// Puts the runner in the falling state with a fresh jump, the falling clip, x velocity equal
    /// to Speed.x and a facing of 90 degrees around y, then reapplies the collider shape.
    /// </summary>
    public void Reset() {
        mode = Character.Mode.Running;
        state = State.InAirDownwards;
        jumpTimeLeft = jumpTime;
        canJump = true;

        myAnimation.Play(JUMP_FLIGHT_DOWNWARDS, PlayMode.StopAll);
        moveDirection = new Vector3(Speed.x, 0, 0);

        Character.Instance.myTransform.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        CharacterController controller = myTransform.GetComponent<CharacterController>();
        controller.radius = controllerRadius;
        controller.height = controllerHeight;
        controller.center = controllerCenter;
    }

    public void ForceMove() {
        StartCoroutine(_ForceMove());
    }

    /// <summary>
    /// Holds a press from outside: after at least one frame, it keeps waiting while the state is
    /// TakingOff, Jumping or InAirUpwards, and then releases. forcingJump is set for the whole
    /// time.
    /// </summary>
    IEnumerator _ForceMove() {

        forcingJump = true;
        Move(true);

        do {
            yield return null;
        }
        while (state == State.TakingOff || state == State.Jumping || state == State.InAirUpwards);

        forcingJump = false;
        Move(false);

    }

    /// <summary>
    /// While MinTouch is running, only tryPressed changes. newTouch is true only for a press that
    /// follows a release, so repeated Move(true) calls do not retrigger a jump. Each accepted press
    /// starts MinTouch.
    /// </summary>
    public void Move(bool _pressed) {
        tryPressed = _pressed;

        if (inMinTouch) return;

        newTouch = _pressed == true && _pressed != pressed;
        pressed = _pressed;

        if (_pressed)
            StartCoroutine(MinTouch());
    }

    /// <summary>
    /// After one frame, it records the height and keeps pressed true until the character is 0.3
    /// above that height, or the state is DoubleInAir, DoubleJumping or OnGround. Example for a
    /// tap: Jumping continues until the 0.3 rise; then, if tryPressed is false, pressed clears and
    /// Jumping moves on to InAirUpwards.
    /// </summary>
    IEnumerator MinTouch() {
        inMinTouch = true;
        yield return null;

        float minJump = 0.3f;

        initJumpHeight = myTransform.position.y;

        pressed = true;

        float distance = myTransform.position.y - initJumpHeight;

        while (distance < minJump && (state != State.DoubleInAir && state != State.DoubleJumping && state != State.OnGround)) {
            yield return null;

            distance = myTransform.position.y - initJumpHeight;
        }

        inMinTouch = false;

        if (!tryPressed)
            pressed = false;
    }

    public void OnLevelUpdated(Level level) { UpdateSpeed(level); }

    /// <summary>
    /// The run clips speed up with x. At speed.x 11, RUN plays at 1 + 11/50 = 1.22 and RUN_FASTER
    /// at 1 + 11/80 = 1.1375. Returns early if called before Awake sets myAnimation.
    /// </summary>
    void UpdateAnimationSpeed() {
        if (myAnimation == null) return;

        myAnimation[RUN].speed = 1 + (speed.x / 50);
        myAnimation[RUN_FASTER].speed = 1 + (speed.x / 80);
    }
    /// <summary>
    /// Multiplies x by the level's speedIncrease (for example 11 * 1.1 = 12.1) and picks the run
    /// clip. The clip restarts at once only when the runner is on the ground; other states use
    /// runAnimation when they next play it.
    /// </summary>
    void UpdateSpeed(Level level) {
        var target = speed;
        target.x *= level.speedIncrease;
        Speed = target;

        runAnimation = speed.x > runFasterSpeed ? RUN_FASTER : RUN;

        if (state == State.OnGround)
            myAnimation.Play(runAnimation, PlayMode.StopAll);
    }

    /// <summary>
    /// Each state first sets or adjusts velocity; then gravity is added and the controller is moved
    /// for every state. Jumping resets y to speed.y every frame, so gravity only takes over once
    /// the state leaves Jumping. DoubleJumping sets y once, and TakingOff and the in-air states
    /// refill jumpTimeLeft for the next jump.
    /// </summary>
    void UpdateMovement() {
        switch (state) {
            case State.Init:
                canJump = true;
                
                moveDirection = myTransform.forward * speed.x;
                moveDirection.y = 0;
                break;
            case State.OnGround:
                // Ground velocity is reset only while the controller reports contact; otherwise
                // gravity keeps building until RefreshState sees the fall.
                if (controller.isGrounded) {
                    moveDirection.x = speed.x;
                    moveDirection.y = 0;
                }
                break;
            case State.TakingOff:
                jumpTimeLeft = jumpTime;
                break;
            case State.Jumping:
                jumpTimeLeft -= Time.deltaTime;
                moveDirection.y = speed.y;
                break;
            case State.DoubleJumping:
                canJump = false;
                moveDirection.y = doubleJumpFactor * (speed.y);
                doubleJumpCounter++;
                break;
            case State.InAirUpwards:
            case State.InAirDownwards:
            case State.DoubleInAir:
                jumpTimeLeft = jumpTime;
                break;
            case State.Landing:
            case State.Rolling:
                canJump = true;
                if (controller.isGrounded)
                    moveDirection.y = 0;
                break;
        }

        moveDirection += acceleration * Time.deltaTime;

        controller.Move(moveDirection * Time.deltaTime);

        myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, 0);
    }
    
    /// <summary>
    /// Called only when the state changes. OnGround queues the run clip after the current clips
    /// complete, so a landing clip is not cut off. Landing switches to run at once, and Rolling
    /// plays the roll. A double jump mixes in the flip and queues the falling clip. InAirUpwards
    /// and DoubleInAir keep whatever clip is already playing.
    /// </summary>
    public void UpdateAnimation() {
        switch (state) {
            case State.Init:
                myAnimation.Play(runAnimation);
                break;
            case State.OnGround:
                AudioControl.Play(AudioControl.Sound.Landing);
                myAnimation.PlayQueued(runAnimation, QueueMode.CompleteOthers);
                break;
            case State.TakingOff:
                myAnimation.Play(TAKEOFF, PlayMode.StopAll);
                break;
            case State.Jumping:
                myAnimation.Play(JUMP_FLIGHT_UPWARDS, PlayMode.StopAll);
                AudioControl.Play(AudioControl.Sound.Jump);
                break;
            case State.DoubleJumping:
                myAnimation.Play(JUMP_FLIP, AnimationPlayMode.Mix);
                myAnimation.PlayQueued(JUMP_FLIGHT_DOWNWARDS);
                AudioControl.Play(AudioControl.Sound.Jump);
                break;
            case State.InAirDownwards:
                myAnimation.CrossFade(JUMP_FLIGHT_DOWNWARDS);
                break;
            case State.Landing:
                myAnimation.Play(runAnimation, PlayMode.StopAll);
                break;
            case State.Rolling:
                myAnimation.Play(ROLLING, PlayMode.StopAll);
                break;
        }
    }

    bool UpdateState() { return UpdateState(false, false); }
    /// <summary>
    /// Returns true only when RefreshState gives a different state, which tells LateUpdate to play
    /// the new animation.
    /// </summary>
    bool UpdateState(bool tap, bool newTouch) {
        var oldState = state;
        var newState = RefreshState(oldState, tap, newTouch);

        if (oldState != newState) {
            state = newState;
            return true;
        }
        return false;
    }
    Running.State RefreshState(Running.State oldState) { return RefreshState(oldState, false, false); }
    /// <summary>
    /// Transition table: every jump needs both pressed and newTouch, that is, a fresh press. States
    /// without a case, and cases that break, return oldState unchanged.
    /// </summary>
    Running.State RefreshState(Running.State oldState, bool pressed, bool newTouch) {
        switch (oldState) {
            case State.Init:
                if (pressed && newTouch)
                    return State.TakingOff;

                if (moveDirection != Vector3.zero || controller.isGrounded)
                    return State.OnGround;
                break;
            case State.OnGround:
            case State.Landing:
            case State.Rolling:
                if (pressed && newTouch)
                    return State.TakingOff;

                // Counts as walking off only when the controller is not grounded and no collider
                // lies within 1 unit below. A brief loss of isGrounded with ground close
                // underneath keeps the ground state.
                if (!controller.isGrounded && !Physics.Raycast(myTransform.position, -myTransform.up, 1f)) {
                    StartCoroutine(StartingInAirDownwards());
                    return State.InAirDownwards;
                }

                if (controller.isGrounded)
                    return State.OnGround;
                break;
            case State.TakingOff:
                // TakingOff always lasts a single tick.
                return State.Jumping;
            case State.Jumping:
                // Jumping ends on a release, on a second fresh press, or once jumpTimeLeft falls
                // below zero, which is after about 0.2 s with the default jumpTime.
                if (!pressed || newTouch ||  jumpTimeLeft < 0)
                    return State.InAirUpwards;

                if (controller.isGrounded)
                    return State.Landing;
                break;
            case State.DoubleJumping:
                if (controller.isGrounded)
                    return State.Landing;
                return State.DoubleInAir;
            case State.InAirUpwards:
                if (controller.isGrounded) 
                    return State.Landing;

                if (canJump && pressed && newTouch) return State.DoubleJumping;

                // Rising slower than 8 counts as the top of the arc.
                if (moveDirection.y < 8)                
                    return State.InAirDownwards;
                break;
            case State.InAirDownwards:
            case State.DoubleInAir:
                // Example: reaching the ground at y = -30 is below -25, so the result is Rolling;
                // at -20 it is Landing.
                if (controller.isGrounded)
                    // Rough or soft landing
                    return NaturesTouch.Instance.Using ? State.Landing :
                        moveDirection.y < landingSpeed ? State.Rolling : State.Landing;

                if (canJump && pressed && newTouch) {
                     if (forcingJump || startingInAirDownwards)
                        return State.Jumping;
                    else
                        return State.DoubleJumping;
                }
                break;
        }
        return oldState;
    }

    /// <summary>
    /// Opens the 0.1 s window in which a press after walking off a ledge counts as a normal jump.
    /// </summary>
    IEnumerator StartingInAirDownwards() {
        startingInAirDownwards = true;
        yield return new WaitForSeconds(0.1f);        
        startingInAirDownwards = false;
    }

    #region Attack animation
    public void SetAttackAnimationLength(float length) {
        var attackState = myAnimation[ATTACK];
        // The clip speed is set so the attack lasts the given number of seconds. For example, a 1
        // second clip with a length of 0.5 plays at speed 2.
        attackState.speed = attackState.length / length;
    }
    
    /// <summary>
    /// A press rewinds and enables the layer-1 attack clip and turns on the spine override in
    /// LateUpdate; a release disables both. The weight is put back to 1 whenever it differs.
    /// </summary>
    public void AttackAnimation(bool pressed) {
        var attackState = myAnimation[ATTACK];
        if (pressed)
            attackState.time = 0;

        if (attackState.weight != 1)
            attackState.weight = 1;

        attackState.enabled = pressed;
        attackAnimation = pressed;
    }
    #endregion

    /// <summary>
    /// HIT is on layer 1 and wraps Once, so it plays over the spine a single time without stopping
    /// the base clips.
    /// </summary>
    public void AnimationHit() {
        myAnimation.Play(HIT);
    }
}
