/*
 * Abstract base for per-level platform placement. Subclasses supply jump curves for the up, down
 * and far cases and a probability shape, and this class draws the next platform's place, size, gap
 * and height. Place weights are kept per current place, so the odds after an up platform can
 * differ from those after a down one. The Formula helpers solve the curve y = (vy/vx)x +
 * (a/2)(x/vx)^2 for y or for x, and Seed samples from Probability by rejection, with a uniform
 * fallback.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class PlatformSelector : MonoBehaviour {
	protected const float EPSILON = 0.002f;
	
	[System.Serializable]
	public class Weights {
		public SizeWeight size;
		public PositionWeight up;
		public PositionWeight down;
		public PositionWeight far;
	}
	
	[System.Serializable]
	public class PositionWeight {
		public int up;
		public int down;
		public int far;
		public Platform.Position Pick() {
			int total = up + down + far;
			// When all weights are zero, a uniform index from 0 to 2 is cast to a place.
			if (total == 0) return (Platform.Position) Random.Range(0, 3);
			// For example, up 2, down 1 and far 1 give a total of 4: rnd 0 or 1 picks Up, 2 picks
			// Down, and 3 picks Far.
			int rnd = Random.Range(0, total);
			if (rnd < up) return Platform.Position.Up;
			if (rnd < up + down) return Platform.Position.Down;
			return Platform.Position.Far;
		}
		/// <summary>
		/// Replaces all-zero weights with equal ones.
		/// </summary>
		public void Normalize() {
			if (up + down + far == 0)
				up = down = far = 1;
		}
	}
	
	[System.Serializable]
	public class SizeWeight {
		public int largest;
		public int large;
		public int medium;
		public int small;
		public int smallest;
		public Platform.Size Pick() {
			int total = largest + large + medium + small + smallest;
			if (total == 0) return (Platform.Size) Random.Range(0, 5);
			int rnd = Random.Range(0, total);
			// Buckets are cumulative from smallest upward, which is the reverse of the field
			// order.
			if (rnd < smallest) return Platform.Size.Smallest;
			if (rnd < smallest + small) return Platform.Size.Small;
			if (rnd < smallest + small + medium) return Platform.Size.Medium;
			if (rnd < smallest + small + medium + large) return Platform.Size.Large;
			return Platform.Size.Largest;
		}
	}
	
	public string level;
	public Weights weights;
	public Range any;
	
	protected float radius = 5f;
	protected Character character;
	protected Dictionary<Platform.Position, PositionWeight> positions;
	
	void Awake() {
		positions = new Dictionary<Platform.Position, PositionWeight>();
		positions.Add(Platform.Position.Up, weights.up);
		positions.Add(Platform.Position.Down, weights.down);
		positions.Add(Platform.Position.Far, weights.far);
		
		character = Character.Instance;
	}
	
	/// <summary>
	/// Draws the platform that follows current: its place relative to current (from the weights
	/// kept for current's own place), its gap and height (from the level's jump curves, measured
	/// from current's end) and its size. Returns the prefab, the position to spawn it at and its
	/// place.
	/// </summary>
	public GameObject NextPlatform(Platform current, out Vector3 position, out Platform.Position place) {
		// Current's recorded place must be Up, Down or Far, or the lookup throws.
		place = positions[current.GetPosition()].Pick();
		Vector3 end = current.WorldEnd();
		Vector2 next;
		if (place == Platform.Position.Up)
			next = Up(end.x, end.y);
		else if (place == Platform.Position.Down)
			next = Down(end.x, end.y);
		else
			next = Far(end.x, end.y);
		
		Platform platform = Pick(PlatformController.GetPlatforms(weights.size.Pick()), next.y, PlatformController.SpawnBounds);
		// next.x is the gap after current's end and next.y the height where the new platform begins.
		position = platform.Center(new Vector3(end.x + next.x, next.y, end.z));
		return platform.gameObject;
	}
	
	protected abstract Vector2 Up(float x, float y);
	protected abstract Vector2 Down(float x, float y);
	protected abstract Vector2 Far(float x, float y);
	
	static Platform Pick(List<Platform> allPlatforms, float y, Bounds bounds) {
		List<Platform> possible = new List<Platform>();
		float maxHeight = float.MaxValue;
		Platform highest = null;
		foreach (Platform item in allPlatforms) {
			if (Mathf.Abs(item.Height()) < maxHeight)
				highest = item;
			// Keeps platforms whose y plus Height falls strictly inside the bounds' vertical
			// range: y 4 and height 3 give 7, which fits within 0 to 10.
			if (y + item.Height() > bounds.min.y)
				if (y + item.Height() < bounds.max.y)
					possible.Add(item);
		}
		// When no platform fits, this falls back to highest instead of failing.
		if (possible.Count == 0) return highest;
		return possible[Random.Range(0, possible.Count)];
	}
	
	/// <summary>
	/// For example, x 2, vx 1, vy 3 and a -2 give 3·2 + (-1)·4 = 2.
	/// </summary>
	protected float FormulaY(float x, float vx, float vy, float a) {
		float vx1 = 1 / vx;
		float x1 = x * vx1;
		return (vy * vx1) * x + a * 0.5f * (x1 * x1);
	}
	
	protected float FormulaX1(float y, float vx, float vy, float a) {
		if (float.IsNaN(a) || float.IsInfinity(a))
			Debug.Log("FormularX1: A error");
		// The two x roots of the same curve; Sqrt gives NaN when 2ay + vy² is negative, and an a
		// of zero makes the division infinite or NaN.
		return (vx * Mathf.Sqrt(2 * a * y + vy * vy) - vx * vy) / a;
	}
	
	protected float FormulaX2(float y, float vx, float vy, float a) {
		if (float.IsNaN(a) || float.IsInfinity(a))
			Debug.Log("FormularX2: A error");
		return -(vx * Mathf.Sqrt(2 * a * y + vy * vy) + vx * vy) / a;
	}
	
	protected float Seed() {
		// Makes up to six tries, each accepting r with chance Probability(r); if all six fail, it
		// falls back to a uniform draw in any.
		for (int i = 0; i < 6; i++) {
			float r = Random.value;
			float o = Random.value;
			float p = Probability(r);
			if (o < p) return r;
		}
		return Any();
	}
	
	protected abstract float Probability(float r);
	
	protected float Rand(float min, float max) {
		// Mathf.Lerp clamps its factor to 0..1, so a Seed from Any that falls outside that range
		// still yields min or max.
		return Mathf.Lerp(min, max, Seed());
	}
	
	protected float TrueMin(float h, float min) {
		// Raises the minimum gap so that the point (gap, h) lies at least radius from the origin:
		// h 3 gives sqrt(25 - 9) = 4, so a min of 2 becomes 4.
		if (Mathf.Abs(h) < radius)
			return Mathf.Max(min, Mathf.Sqrt(radius * radius - h * h));
		else
			return min;
	}
	
	float Any() {
		return Random.Range(any.min, any.max);
	}
}
