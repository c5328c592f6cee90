using System.Collections;
using UnityEngine;	

public class SceanManager : MonoBehaviour {

	public Sprite OnVolume;
	public Sprite OffVolume;
	public UnityEngine.UI.Button volume;

	public GameObject ratePanel;

	int rated;
	int gamesPlayed;

	public int showRateAfterGameOver = 3;

	int CurrentLevel;

	void Start () {

		// Check if player had rated my game
		rated = PlayerPrefs.GetInt("Rated");

		gamesPlayed = PlayerPrefs.GetInt("GamesPlayed");

		CurrentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);

		// If you haven't rated yet
		if (rated == 0)
		{
			// Counts menu starts only while unrated. With showRateAfterGameOver 3 the panel opens
			// on the fourth start, and the count then restarts from 0.
			gamesPlayed += 1;

			// Is it time to show the message ?
			if(gamesPlayed > showRateAfterGameOver)
			{
				// reset gamesPlayed
				gamesPlayed = 0;
	
				// Show the panel
				ratePanel.SetActive(true);
			}

			// Save the value
			PlayerPrefs.SetInt("GamesPlayed", gamesPlayed);
		}


			// Only the muted sprite is set here, so any other volume keeps the button sprite from
			// the scene.
			if (AudioListener.volume == 0) {
				// Mute
				volume.GetComponent<UnityEngine.UI.Image> ().sprite = OffVolume;
			}
	}

	public void RateBtn()
	{
		// Rated is Yes
		rated = 1;

		// Save the value
		PlayerPrefs.SetInt("Rated", rated);

		// Open store URL to edit reviews
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.pritavel.indiantrain.simulator");

		// Close the panel
		ratePanel.SetActive(false);	
	}

	public void LaterBtn()
	{
		// Close the panel
		ratePanel.SetActive(false);	
	}
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
			ExitBtn();
        }
    }
	public void VolumeBtn()
	{
		// Treats only exactly 1 as unmuted. Any other volume counts as muted and is restored to 1.
		if (AudioListener.volume == 1) {
			AudioListener.volume = 0;
			volume.GetComponent<UnityEngine.UI.Image> ().sprite = OffVolume;
		}
		else {
			volume.GetComponent<UnityEngine.UI.Image> ().sprite = OnVolume;
			AudioListener.volume = 1;
		}
	}

	public GameObject instructionPanel;
	public void InstructionsBtnClose()
	{
		instructionPanel.SetActive (false);
	}
	public void InstructionsBtn()
	{
		instructionPanel.SetActive (true);
	}
		

	public void PlayBtn()
	{
		StartCoroutine ("PlayEnum");
	}

	IEnumerator PlayEnum()
	{
		// Waits the duration BeganFade returns so the scene loads after the fade.
		float fadeTime = GameObject.Find ("Main Camera").GetComponent<Fade> ().BeganFade (1);
		yield return new WaitForSeconds (fadeTime);
		int level = PlayerPrefs.GetInt ("CurrentLevel");
		// A missing key reads 0. Values 0 and 1 both load build index 2, because index 1 is the
		// menu that Splash loads.
		if (level <= 1) {
			level = 2;
		}
		UnityEngine.SceneManagement.SceneManager.LoadScene (level);
	}

	public void ExitBtn()
	{
		Application.Quit ();
	}
}
