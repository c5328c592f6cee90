/*
 * Changes a signal from red to yellow and then green when any collider enters its trigger while
 * red, playing the station sound and adding to the player's count once green. Leaving the trigger
 * cancels any change still pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SignalScript : MonoBehaviour {
	

	public GameObject redLight, greenLight, yellowLight;
	public AudioSource StationSound;
	public GameObject CUBE;

	void OnTriggerEnter(Collider other){
		if (StationSound != null) {
			StationSound.Play ();
		}
		if (redLight.activeInHierarchy)
		{
			Debug.Log("player");
			if (CUBE!=null) {
				CUBE.SetActive (false);
			}
			// Stopping first keeps a re-entry from running two timers of each kind.
			StopCoroutine ("YellowSignal");
			StopCoroutine ("GreenSignal");
			StartCoroutine("YellowSignal");
			StartCoroutine ("GreenSignal");
		}
	}

	void OnTriggerExit(Collider other){
		StopCoroutine ("YellowSignal");
		StopCoroutine ("GreenSignal");
	}

	IEnumerator YellowSignal(){
		yield return new WaitForSeconds(2.5f);
		redLight.SetActive(false);
		greenLight.SetActive(false);
		yellowLight.SetActive (true);
	}
	IEnumerator GreenSignal(){
		Debug.Log ("started coroutine");
		// Green comes one second after yellow, which is set at 2.5 seconds.
		yield return new WaitForSeconds(3.5f);
		PlayerController.instance.count++;
		PlayerController.instance.TextScrean();
		redLight.SetActive (false);
		greenLight.SetActive (true);
		yellowLight.SetActive (false);
	}
}
