using UnityEngine;

/// <summary>
/// The starting boost: the character becomes a comet that flies straight ahead, killing the
/// enemies it touches, for the distance of the boost's level, then runs on from the platform it
/// reached.
/// </summary>
public class StartingBoost : MonoBehaviour
{
	public float speed = 60;
	/// <summary>
	/// Distance of each level, level 1 first.
	/// </summary>
	public float[] distances = { 100, 200, 300 };
	public GameObject comet;

	float distanceLeft;

	public void Active(int level)
	{
		Character character = Character.Instance;
		distanceLeft = distances[level - 1];
		character.mode = Character.Mode.StartingBoost;
		character.CometMode = true;
		if (comet)
			comet.SetActiveRecursively(true);
	}

	void Update()
	{
		Character character = Character.Instance;
		if (!character || character.mode != Character.Mode.StartingBoost)
			return;

		float step = speed * Time.deltaTime;
		character.myTransform.position += new Vector3(step, 0, 0);
		distanceLeft -= step;
		if (distanceLeft > 0)
			return;

		if (comet)
			comet.SetActiveRecursively(false);
		character.Reset();
	}
}
