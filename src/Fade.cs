using UnityEngine;
using UnityEngine.UI;

public class Fade : MonoBehaviour {

	// The full-screen overlay whose alpha is faded.
	public Image overlay;
	public float fadeTime = 1f;

	int fadeDir = -1;
	float alpha;

	// Starts fading toward black (1) or clear (-1) and returns the seconds that takes.
	public float BeganFade (int direction) {
		fadeDir = direction;
		return fadeTime;
	}

	void Update () {
		alpha = Mathf.MoveTowards (alpha, fadeDir > 0 ? 1 : 0, Time.deltaTime / fadeTime);
		overlay.color = new Color (0, 0, 0, alpha);
	}
}
