/*
 * Moves the character between Running and Flying through an in-between Transforming mode.
 * TransformToMode records the target, sets Character to Transforming, raises the matching exit
 * event and starts the camera's transition. While in that mode, Update plays a holding clip on the
 * running mesh and eases the character toward a point placed relative to the camera. End sets the
 * final mode, resets the movement, camera and HUD pieces for that mode and raises the enter event.
 * ChangeMesh shows the mesh for the target mode.
 */
using UnityEngine;

public class Transforming : MonoBehaviour {
    public static Transforming Instance;

    public delegate void OnChangeMode();

    public static event OnChangeMode OnEnterRunningMode;
    public static event OnChangeMode OnEnterFlyingMode;

    public static event OnChangeMode OnExitRunningMode;
    public static event OnChangeMode OnExitFlyingMode;

    public Character.Mode mode { get; set; }
    /// <summary>
    /// Targets in the camera's local space, turned into world points every frame so they follow the
    /// camera.
    /// </summary>
    public Vector3 toRunningLocalPosition;

    public Vector3 toFlyingLocalPosition;

    /// <summary>
    /// World offsets added to the target while fixOnScreen is false. During the tutorial, the y
    /// part of the flying offset is taken back out.
    /// </summary>
    public Vector3 initFlyingOffset;

    public Vector3 initRunningOffset;

    public Godrays godRays;
    /// <summary>
    /// Multiplies characterSpeed once in Start, and is exposed statically as SpeedFactor.
    /// </summary>
    public float speedFactor = 1;

    public static float SpeedFactor { get { return Instance.speedFactor; } }
    public float naturesEssenceTime = 2;

    /// <summary>
    /// Lerp rate for the move toward the target. Each frame covers Time.deltaTime * characterSpeed
    /// of the remaining gap, for example 0.016 * 5 = 8 percent.
    /// </summary>
    public float characterSpeed;

    public Character.Mode transformToMode { get; set; }
    public bool fixOnScreen { get; set; }


    Vector3 newCharacterPosition;

    Transform cameraTransform;
    public Transform myTransform { get; set; }

    /// <summary>
    /// Instance is assigned in Start, so it stays null until this component has started.
    /// </summary>
    void Start() {
        Instance = this;

        myTransform = transform;
        cameraTransform = Camera.main.transform;
        mode = Character.Mode.Transforming;
        characterSpeed *= speedFactor;
    }

    void Update() {
        if (Character.Instance.mode != mode)
            return;

        UpdateAnimation();
        Translate();
    }

    /// <summary>
    /// Replayed every frame. Going to flying holds the takeoff clip, and going to running holds the
    /// falling clip, both on the running mesh.
    /// </summary>
    void UpdateAnimation() {
        switch (transformToMode) {
            case Character.Mode.Flying:
                Character.Instance.meshs.running.animation.Play("jump_takeoff");
                break;
            case Character.Mode.Running:
                Character.Instance.meshs.running.animation.Play("jump_flight_downwards");
                break;
        }
    }

    void Translate() {
        Vector3 target;
        if (transformToMode == Character.Mode.Flying)
            target = cameraTransform.TransformPoint(toFlyingLocalPosition);
        else
            target = cameraTransform.TransformPoint(toRunningLocalPosition);

        if (!fixOnScreen) {
            if (transformToMode == Character.Mode.Flying) {
                target += initFlyingOffset;
                if (Tutorial.Running)
                    target.y -= initFlyingOffset.y;
            }
            else
                target += initRunningOffset;
        }
        myTransform.position = Vector3.Lerp(myTransform.position, target, Time.deltaTime * characterSpeed);
    }

    /// <summary>
    /// Leaving running also hides the god rays, which End shows again on return.
    /// </summary>
    void Begin() {
        if (transformToMode == Character.Mode.Flying) {
            godRays.renderer.enabled = false;
            OnExitRunning();
        }
        else {
            OnExitFlying();
        }

        fixOnScreen = true;
    }

    /// <summary>
    /// The mode is set first, so the Flying.Start call below sees flying mode and starts the camera
    /// lerp. The flying movement is reset by rerunning its Start, and the camera height is placed
    /// 0.5 above the centre of the spawn bounds.
    /// </summary>
    public void End() {
        Character.Instance.mode = transformToMode;

        switch (transformToMode) {
            case Character.Mode.Flying:
                Flying.Instance.Start();
                Flying.Instance.numberOfEagleForms++;

                CameraFlying.Instance.cameraHeight = TrunkController.SpawnBounds.center.y + 0.5f;
                OnEnterFlying();
                break;
            case Character.Mode.Running:
                Character.Instance.Reset();
                CameraRunning.Instance.Reset();
                HUDConsumableItensControl.Instance.Show();
                AvatarChangesManager.EnableNaturesEssence(naturesEssenceTime);
                godRays.renderer.enabled=true;
                OnEnterRunning();
                break;
        }

        AvatarChangesManager.Instance.SelectAttackEquip();
    }

    /// <summary>
    /// Enables only the mesh of the target mode and disables the other.
    /// </summary>
    public void ChangeMesh() {
        Character.Instance.meshs.running.SetActiveRecursively(transformToMode == Character.Mode.Running);
        Character.Instance.meshs.flying.SetActiveRecursively(transformToMode == Character.Mode.Flying);
    }


    /// <summary>
    /// The consumable HUD is hidden when going to flying; End shows it again on return to running.
    /// </summary>
    public void TransformToMode(Character.Mode toMode) {
        if (toMode == Character.Mode.Flying)
            HUDConsumableItensControl.Instance.Hide();

        transformToMode = toMode;
        Character.Instance.mode = Character.Mode.Transforming;

        Begin();
        CameraTransforming.Instance.Begin();
    }

    /// <summary>
    /// Each event is raised only when it has at least one subscriber.
    /// </summary>
    protected void OnEnterRunning() { if (OnEnterRunningMode != null) OnEnterRunningMode(); }
    protected void OnEnterFlying() { if (OnEnterFlyingMode != null) OnEnterFlyingMode(); }

    protected void OnExitRunning() { if (OnExitRunningMode != null) OnExitRunningMode(); }
    protected void OnExitFlying() { if (OnExitFlyingMode != null) OnExitFlyingMode(); }
}
