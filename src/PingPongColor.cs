/*
 * Moves a shader color of one material back and forth between two colors, and puts back the color
 * it had at enable time on disable.
 */
using UnityEngine;

public class PingPongColor : MonoBehaviour {
	public Color firstColor;
	public Color secondColor;
	public float lerpSpeed;
	public string colorNameInShader;
	Color originalColor;

	public Material changedMaterial;

	bool goToColor = true;

	void Awake () {
	}

	void Update () {
		Color color = changedMaterial.GetColor (colorNameInShader);
		Color lerpColor;

		if (goToColor == true) {
			// Each frame covers Time.deltaTime * lerpSpeed of the remaining gap, e.g. 0.02 * 5 is
			// 10%; the direction flips only when the result exactly equals either color.
			lerpColor = Color.Lerp (color, firstColor, Time.deltaTime * lerpSpeed);
		} else {
			lerpColor = Color.Lerp (color, secondColor, Time.deltaTime * lerpSpeed);
		}

		changedMaterial.SetColor (colorNameInShader, lerpColor);

		if (lerpColor == firstColor || lerpColor == secondColor) {
			goToColor = !goToColor;
		}
	}

	void OnEnable () {
		goToColor = true;
		originalColor = changedMaterial.GetColor (colorNameInShader);
	}

	void OnDisable () {
		changedMaterial.SetColor (colorNameInShader, originalColor);
	}
}
