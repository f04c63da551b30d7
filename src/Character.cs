using System.Collections;
using UnityEngine;

/// <summary>
/// The player. It hands the HUD buttons and level changes to the movement of its current form,
/// attacks with its weapon, and reports its distance, its changes of form and its death to
/// GameManager.
/// </summary>
public class Character : MonoBehaviour
{
	public enum Mode { Running, Flying, Transforming, StartingBoost, Dead }

	public enum Skill { None, NatureEssence }

	[System.Serializable]
	public class Meshs
	{
		public GameObject running;
		public GameObject flying;
	}

	public static Character Instance;

	public Meshs meshs;
	public TrailRenderer trail;
	public WeaponHit weapon;
	/// <summary>
	/// Seconds an attack lasts.
	/// </summary>
	public float attackTime = 0.3f;
	/// <summary>
	/// How far below the platforms' spawn area the runner may fall before the run ends.
	/// </summary>
	public float fallLimit = 10;

	public bool CometMode;
	public Transform myTransform;

	Running running;
	Flying flying;
	IMovement[] movements;
	Mode currentMode;

	float maxX;
	float runningDistance;
	float flyingDistance;
	int reportedDistance = -1;

	/// <summary>
	/// A change of form is reported to GameManager, which swaps the sceneries.
	/// </summary>
	public Mode mode
	{
		get { return currentMode; }
		set
		{
			if (currentMode == value) return;
			currentMode = value;
			GameManager.CharacterChanged(value);
		}
	}

	public int TotalDistance
	{
		get { return (int) (runningDistance + flyingDistance); }
	}

	public Vector3 speed
	{
		get { return running.speed; }
	}

	public Vector3 acceleration
	{
		get { return running.acceleration; }
	}

	public Vector3 RunningSpeed
	{
		get { return running.Speed; }
		set { running.Speed = value; }
	}

	void Awake()
	{
		Instance = this;
		myTransform = transform;
		running = GetComponent<Running>();
		flying = GetComponent<Flying>();
		movements = new IMovement[] { running, flying };
		maxX = myTransform.position.x;
		GameManager.OnLivesUpdated += OnLivesUpdated;
	}

	void Start()
	{
		// Subscribed after every Awake, since HUD clears its events in its own Awake.
		HUD.OnMoveButtonAction += OnMoveButton;
		HUD.OnAttackButtonAction += OnAttackButton;
		LevelManager.OnLevelUpdated += OnLevelUpdated;
		if (weapon)
			weapon.OnHit += OnWeaponHit;
	}

	void OnDestroy()
	{
		GameManager.OnLivesUpdated -= OnLivesUpdated;
		HUD.OnMoveButtonAction -= OnMoveButton;
		HUD.OnAttackButtonAction -= OnAttackButton;
		LevelManager.OnLevelUpdated -= OnLevelUpdated;
	}

	void Update()
	{
		// Only forward progress counts, so a respawn further back is not counted twice.
		float x = myTransform.position.x;
		if (x > maxX)
		{
			if (currentMode == Mode.Flying)
				flyingDistance += x - maxX;
			else if (currentMode != Mode.Dead)
				runningDistance += x - maxX;
			maxX = x;
		}
		if (TotalDistance != reportedDistance)
		{
			reportedDistance = TotalDistance;
			GameManager.CharacterDistanceUpdated(TotalDistance, (int) runningDistance, (int) flyingDistance);
		}

		if (currentMode == Mode.Running && myTransform.position.y < PlatformController.SpawnBounds.min.y - fallLimit)
			GameManager.CharacterDead(false);
	}

	public void GoToInitialMode()
	{
		Reset();
	}

	/// <summary>
	/// Back to running, placed over the current platform.
	/// </summary>
	public void Reset()
	{
		mode = Mode.Running;
		CometMode = false;
		Platform platform = PlatformController.CurrentPlatform;
		if (platform)
			myTransform.position = platform.ReSpawnPosition();
		running.Reset();
	}

	public void TransformToMode(Mode toMode)
	{
		if (currentMode == Mode.Transforming || currentMode == Mode.Dead)
			return;
		Transforming.Instance.TransformToMode(toMode);
	}

	void OnLivesUpdated(int lives)
	{
		if (lives <= 0 && (currentMode == Mode.Running || currentMode == Mode.StartingBoost))
			GameManager.CharacterDead(true);
	}

	void OnMoveButton(bool pressed)
	{
		foreach (IMovement movement in movements)
			if (movement.mode == currentMode)
				movement.Move(pressed);
	}

	void OnLevelUpdated(Level level)
	{
		foreach (IMovement movement in movements)
			movement.OnLevelUpdated(level);
	}

	/// <summary>
	/// The weapon's collider is on for a moment; the runner also plays its attack for attackTime.
	/// </summary>
	void OnAttackButton(bool pressed)
	{
		if (!pressed || (currentMode != Mode.Running && currentMode != Mode.Flying))
			return;
		if (weapon)
			weapon.GetComponent<TimedColliderDestructor>().enabled = true;
		if (currentMode == Mode.Running)
		{
			running.AttackAnimation(true);
			StopCoroutine("EndAttack");
			StartCoroutine("EndAttack");
		}
	}

	IEnumerator EndAttack()
	{
		yield return new WaitForSeconds(attackTime);
		running.AttackAnimation(false);
	}

	void OnWeaponHit(Enemy enemy)
	{
		if (!enemy.Neutralized)
			enemy.Die(Skill.None);
	}
}
