/*
 * Tints the character's visible form for a set time, then deactivates itself; on disable it
 * subtracts only the tint it added.
 */
using UnityEngine;

public class VisualHit : MonoBehaviour {
	public Color color;
	public float time;
	public string colorNameInShader;
	
	float currentTime;
	Material characterMaterial;
	Color addedColor;

	// Update is called once per frame
	void Update () {
		currentTime -= Time.deltaTime;

		if (currentTime <= 0) {
			gameObject.active = false;
		}
	}

	void OnEnable () {
		// The tint goes on the form that is shown.
		GameObject form = Character.Instance.meshs.running.active ? Character.Instance.meshs.running : Character.Instance.meshs.flying;
		characterMaterial = form.GetComponentInChildren<Renderer>().material;
		Color currentColor = characterMaterial.GetColor (colorNameInShader);
		// Keeping the difference lets OnDisable undo just this tint: current (0.2, 0.2, 0.2) and
		// color (1, 0, 0) add (0.8, -0.2, -0.2).
		addedColor = color - currentColor;

		characterMaterial.SetColor (colorNameInShader, currentColor + addedColor);

		currentTime = time;
	}

	void OnDisable () {
		Color currentColor = characterMaterial.GetColor (colorNameInShader);
		characterMaterial.SetColor (colorNameInShader, currentColor - addedColor);
	}
}
