/*
 * Timed speed boost: while its object is active the character runs faster and leaves a longer
 * trail. The colour pulse speeds up during the last 2 seconds, then the object switches itself
 * off.
 */
using UnityEngine;

[System.Serializable]
public class NaturesEssence : AvatarChange
{
	public float increasedSpeed;
	public float increaseTrailTime;

	public float slowLerpSpeed;
	public float fastLerpSpeed;

	private PingPongColor[] pingPongColor;

	public float IncreasedSpeed
	{
		get { return increasedSpeed; }
		set { increasedSpeed = value; }
	}

    public override void Reset()
    {
        // Components are fetched once and reused on later enables.
        if (pingPongColor == null)
        {
            pingPongColor = GetComponents<PingPongColor>();
        }
    }

    private void Update()
    {
        currentTime -= Time.deltaTime;

        float lerpSpeed = currentTime < 2 ? fastLerpSpeed : slowLerpSpeed;
        ChangeLerpSpeed(lerpSpeed);

        if (currentTime <= 0)
        {
            Disable();
        }
    }


    void OnEnable()
    {
        Vector3 speed = Character.Instance.RunningSpeed;
        speed.x += increasedSpeed;
        // OnEnable adds and OnDisable subtracts the same amounts, so the changes cancel out. A
        // repeat Enable on an already active object does not fire OnEnable again; it only restarts
        // the timer.
        Character.Instance.RunningSpeed = speed;

        Character.Instance.trail.time += increaseTrailTime;
    }

    void OnDisable()
    {
        Vector3 speed = Character.Instance.RunningSpeed;
        speed.x -= increasedSpeed;
        Character.Instance.RunningSpeed = speed;

        if (Character.Instance.trail)
        {
            Character.Instance.trail.time -= increaseTrailTime;
        }
    }

    private void ChangeLerpSpeed(float newSpeed)
    {
        // Expects at least two PingPongColor components on this object.
        pingPongColor[0].lerpSpeed = newSpeed;
        pingPongColor[1].lerpSpeed = newSpeed;
    }
}
