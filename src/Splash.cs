/*
 * Shows the splash for three seconds, then loads the scene at build index 1.
 */
using System.Collections;
using UnityEngine;	

public class Splash : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine ("SplashSH");
	}

	IEnumerator SplashSH () {
		yield return new WaitForSeconds (3);
		UnityEngine.SceneManagement.SceneManager.LoadScene (1);
	}
}
