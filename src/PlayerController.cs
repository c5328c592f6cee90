/*
 * Runs one level of a train-driving game: it measures the train's speed, checks it against a
 * per-step limit, shows each step's instruction, and ends the run in failure or completion.
 * SpeedReader writes Speed every 0.1 s, and Update compares it each frame with the integer parsed
 * back out of SpeedLimitText, so the current limit lives only in that UI text. OnTriggerEnter
 * advances the shared step index count on "next" triggers and calls TextScrean, which picks the
 * instruction and limit from the scene name and count. A failed run (signal, person on track, five
 * seconds over the limit) goes through GameOverIen and reloads the scene; an end trigger goes
 * through GameCompleteIen, which stores CurrentLevel and loads the next scene. One-time
 * instruction panels pause time and mute audio until their close handler stores a PlayerPrefs
 * flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GoogleMobileAds.Api; 

public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// GOobj is the game over banner and GCobj the completion banner, each shown for two seconds by
    /// its coroutine. Update also reads GOobj.activeSelf to keep the failure reason on screen.
    /// </summary>
    public GameObject GOobj,GCobj;
    /// <summary>
    /// The slider value scales the reported speed and, above 1, turns on the running sound. Both
    /// end coroutines set it to 0.
    /// </summary>
    public Slider slider;
    public AudioSource TrainRunning, TrainHorn;
    /// <summary>
    /// SpeedLimitText is also where the current limit is stored: Update parses it with
    /// Convert.ToInt32 every frame, so it must always hold integer text. TextScrean only ever
    /// writes whole numbers into it.
    /// </summary>
    public Text LevelText, SpeedText, SpeedLimitText;
    /// <summary>
    /// Written only by SpeedReader, once per 0.1 s sample, and read by Update in every frame
    /// between samples.
    /// </summary>
    double Speed;
    bool OverSpeedingTrue = false;

    /// <summary>
    /// Each panel is optional and is null-checked before use. Each has its own PlayerPrefs flag,
    /// where 0 means not yet dismissed.
    /// </summary>
    public GameObject instructionsPanel;
    public GameObject instructionsStopPanel;
    public GameObject instructionsHornPanel;
    public GameObject instructionsSignalPanel;

    /// <summary>
    /// Position at the start of the current 0.1 s sample; the difference from it gives the distance
    /// moved.
    /// </summary>
    Vector3 previousPosition;
    Vector3 PosDifference;
    public Text ScreanText;
    public GameObject textHolder;
    /// <summary>
    /// Index of the current instruction step. Start resets it to 0 whatever the inspector holds,
    /// and each "next" trigger adds one. TextScrean maps it to text and a limit.
    /// </summary>
    public int count;

    private string LevelName;
    /// <summary>
    /// Points to the controller whose Start ran most recently.
    /// </summary>
    public static PlayerController instance;

    /// <summary>
    /// Scratch holder for whichever PlayerPrefs flag is being checked. GetInt returns 0 for a key
    /// that was never set, so a fresh install shows every panel once.
    /// </summary>
    int instructionsCount;
    void Start()
    {
        string appID = "YOUR_ADMOB_APP_ID";
        // The Mobile Ads SDK is initialized before the interstitial is requested.
        MobileAds.Initialize(appID);

        // One interstitial is loaded per scene load and reused by Escape, HomeBtn and level
        // completion. Each caller checks IsLoaded before Show.
        RequestInterstitial();

        // The first-run panel mutes audio but leaves Time.timeScale alone, so instructionsClose
        // only restores the volume.
        if (instructionsPanel != null)
        {
            instructionsCount = PlayerPrefs.GetInt("instCount");

            if (instructionsCount == 0)
            {
                instructionsPanel.SetActive(true);
                AudioListener.volume = 0;
            }
        }


        instance = this;
        // The scene name selects the switch case in TextScrean; a scene with none of the ten names
        // gets no text or limit from it.
        LevelName = SceneManager.GetActiveScene().name;
        count = 0;

        // Start runs before the first Update, so SpeedLimitText holds a number before Update first
        // parses it.
        TextScrean();

        // Started by name so that it restarts itself by name each cycle.
        StartCoroutine("SpeedReader");

    }

    InterstitialAd interstitial;
    /// <summary>
    /// Builds a default ad request and starts loading. The ad may still be loading when a caller
    /// wants it, which is why every Show is guarded by IsLoaded.
    /// </summary>
    void RequestInterstitial()
    {
        string adUnitID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
        interstitial = new InterstitialAd(adUnitID);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// Stores flag 1 so later loads of any scene skip this panel.
    /// </summary>
    public void instructionsClose()
    {
        instructionsPanel.SetActive(false);
        PlayerPrefs.SetInt("instCount", 1);
        AudioListener.volume = 1;
    }

    /// <summary>
    /// Time.timeScale returns to 1 because OnTriggerEnter set it to 0 when it opened this panel.
    /// WaitForSeconds uses scaled time, so speed sampling and the overspeed timer were frozen until
    /// now.
    /// </summary>
    public void instructionsStopClose()
    {
        instructionsStopPanel.SetActive(false);
        PlayerPrefs.SetInt("instStopCount", 1);
        Time.timeScale = 1;
        AudioListener.volume = 1;
    }

    /// <summary>
    /// Same resume steps as the stop panel, for the panel opened on entering a ManOnTrack trigger.
    /// </summary>
    public void instructionsHornClose()
    {
        instructionsHornPanel.SetActive(false);
        PlayerPrefs.SetInt("instHornCount", 1);
        Time.timeScale = 1;
        AudioListener.volume = 1;
    }

    /// <summary>
    /// Same resume steps, for the panel opened on the first "next" trigger.
    /// </summary>
    public void instructionsSignalClose()
    {
        instructionsSignalPanel.SetActive(false);
        PlayerPrefs.SetInt("instSignalCount", 1);
        Time.timeScale = 1;
        AudioListener.volume = 1;
    }

    //Reads Actual SPeed Before Slider Adjustments
    IEnumerator SpeedReader()
    {
        previousPosition = transform.position;
        // Scaled time: while timeScale is 0 this wait does not finish, and Speed keeps its last
        // value.
        yield return new WaitForSeconds(0.1f);
        PosDifference = transform.position - previousPosition;
        // The distance moved in 0.1 s is multiplied by the slider value and by 3, with no division
        // by time. Example: 2 units moved with the slider at 5 gives 2 × 5 × 3 = 30.
        Speed = (PosDifference.magnitude) * slider.value * 3;
        // "f0" shows the speed with no decimal places.
        SpeedText.text = Speed.ToString("f0");
        // Instead of looping, each run starts a fresh SpeedReader and then ends, so one sampling
        // cycle runs at a time.
        StartCoroutine("SpeedReader");
    }


    void Update()
    {
        // Escape leaves the level for build index 1 and shows the interstitial first if it has
        // loaded.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }
            SceneManager.LoadScene(1);
        }

        // Convert.ToInt32 on a string throws FormatException for non-integer text, so
        // SpeedLimitText must hold digits from the first frame.
        int speedLimit = System.Convert.ToInt32(SpeedLimitText.text);
        // Convert.ToInt32 on a double rounds to nearest with ties to even. For example, 20.5
        // becomes 20 and does not exceed a limit of 20, while 21.5 becomes 22.
        int roundedSpeed = System.Convert.ToInt32(Speed);

        if (roundedSpeed > speedLimit)
        {
            SpeedText.color = Color.red;
            ScreanText.text = "OverSpeed";
            ScreanText.color = Color.red;
            // This is called on every frame the speed is over the limit, and each call starts
            // another five-second OverSpeeding timer. The earliest timer ends the run five seconds
            // after the speed first went over, unless a frame at or under the limit comes first.
            StartCoroutine("OverSpeeding");
            OverSpeedingTrue = true;
        } else
        {
            // StopCoroutine with a name stops every running OverSpeeding timer on this behaviour.
            // One frame at or under the limit therefore restarts the five-second count from zero.
            StopCoroutine("OverSpeeding");
            OverSpeedingTrue = false;
            SpeedText.color = Color.black;
            ScreanText.color = Color.black;
            // Rewrites the current step's instruction every frame while under the limit, replacing
            // "OverSpeed", but not while the game over banner shows why the run ended. TextScrean
            // also re-sets SpeedLimitText, which has no effect because count has not changed.
            if (!GOobj.activeSelf)
            {
                TextScrean();
            }
        }

        // Turning off the AudioSource component stops its sound, so the running sound follows the
        // slider each frame.
        if (slider.value > 1f)
        {
            TrainRunning.enabled = true;
        }
        else
        {
            TrainRunning.enabled = false;
        }
    }

    //If train Passes Red Signal

    private void OnTriggerExit(Collider collision)
    {

        // Checked when the train leaves the trigger. The run fails if the first child of the
        // signal's first child is active at that moment. StartCoroutine runs GameOverIen up to its
        // first wait at once, so GOobj is active and Update will not overwrite "Missed".
        if (collision.gameObject.name == "signal" && collision.transform.GetChild(0).transform.GetChild(0).transform.gameObject.activeInHierarchy == true)
        {
            ScreanText.text = "Missed";
            StartCoroutine("GameOverIen");
        }

        // Child 4 is activated by OnTriggerStay only while the horn plays inside this trigger.
        // Leaving the trigger without that happening ends the run.
        if (collision.gameObject.tag == "ManOnTrack" && collision.gameObject.transform.GetChild(4).gameObject.activeInHierarchy != true)
        {
            ScreanText.text = "Drove Over Human";
            StartCoroutine("GameOverIen");
        }
    }

    //If User Keeps Over Speed for more than 5 Seconds
    IEnumerator OverSpeeding()
    {
        // Scaled-time wait, so a pause from an instruction panel stretches it. It ends early if
        // Update stops all OverSpeeding timers.
        yield return new WaitForSeconds(5f);
        StartCoroutine("GameOverIen");
    }

    //Gets Levels Instructions From Bellow List
    public void TextScrean()
    {
        // textHolder is reactivated each call, including the per-frame calls from Update.
        textHolder.SetActive(true);
        // Each case sets LevelText to "n/10" and picks an instruction and limit by count. A count
        // past a case's last branch changes nothing, and the "Completed" step keeps the previous
        // limit; for example, level1 at count 3 shows "Completed" with the limit still "20". The
        // level ends only through the end trigger in OnTriggerStay, not through this text.
        switch (LevelName)
        {
            // Level1 has four steps, so three "next" triggers lead to "Completed".
            case "level1":
                LevelText.text = "1/10";
                if (count == 0)
                {
                    ScreanText.text = "One Station";
                    SpeedLimitText.text = "20";
                } else if(count == 1)
                {
                    ScreanText.text = "open signal";
                    SpeedLimitText.text = "50";
                }else if (count == 2)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }else if (count == 3)
                {
                    ScreanText.text = "Completed";
                }
                break;
            // Level2 has seven steps, with "Completed" reached at count 6.
            case "level2":
                LevelText.text = "2/10";
                if (count == 0)
                {
                    ScreanText.text = "Two Stations";
                    SpeedLimitText.text = "20";
                }
                else if (count == 1)
                {
                    ScreanText.text = "open signal";
                    SpeedLimitText.text = "50";
                }
                else if (count == 2)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 3)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "80";
                }
                else if (count == 4)
                {
                    ScreanText.text = "open signal";
                    SpeedLimitText.text = "50";
                }
                else if (count == 5)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 6)
                {
                    ScreanText.text = "Completed";
                }
                break;
            case "level3":
                LevelText.text = "3/10";
                // Update calls TextScrean every frame while under the limit, so from level3 onward
                // this logs count every frame.
                Debug.Log(count);
                // Level3 has eight steps, with "Completed" at count 7.
                if (count == 0)
                {
                    ScreanText.text = "Two Stations";
                    SpeedLimitText.text = "10";
                }
                else if (count == 1)
                {
                    ScreanText.text = "close signal";
                    SpeedLimitText.text = "20";
                }
                else if (count == 2)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 3)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 4)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "80";
                }
                else if (count == 5)
                {
                    ScreanText.text = "open signal";
                    SpeedLimitText.text = "50";
                }
                else if (count == 6)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 7)
                {
                    ScreanText.text = "Completed";
                }
                break;
            case "level4":
                LevelText.text = "4/10";
                Debug.Log(count);
                // Level4 has ten steps, with "Completed" at count 9.
                if (count == 0)
                {
                    ScreanText.text = "Three Stations";
                    SpeedLimitText.text = "20";
                }
                else if (count == 1)
                {
                    ScreanText.text = "Open Signal";
                    SpeedLimitText.text = "50";
                }
                else if (count == 2)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 3)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 4)
                {
                    ScreanText.text = "Close Signal";
                    SpeedLimitText.text = "20";
                }
                else if (count == 5)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 6)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 7)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 8)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 9)
                {
                    ScreanText.text = "Completed";
                }
                break;
            case "level5":
                LevelText.text = "5/10";
                Debug.Log(count);
                // Level5 has twelve steps, with "Completed" at count 11.
                if (count == 0)
                {
                    ScreanText.text = "Two Stations";
                    SpeedLimitText.text = "20";
                }
                else if (count == 1)
                {
                    ScreanText.text = "Open Signal";
                    SpeedLimitText.text = "100";
                }
                else if (count == 2)
                {
                    ScreanText.text = "Open Signal at Station";
                    SpeedLimitText.text = "80";
                }
                else if (count == 3)
                {
                    ScreanText.text = "Close Signal";
                    SpeedLimitText.text = "20";
                }
                else if (count == 4)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 5)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 6)
                {
                    ScreanText.text = "Go";
                    SpeedLimitText.text = "80";
                }
                else if (count == 7)
                {
                    ScreanText.text = "Open Signal at Station";
                    SpeedLimitText.text = "50";
                }else if (count == 8)
                {
                    ScreanText.text = "close signal";
                    SpeedLimitText.text = "20";
                }
                else if (count == 9)
                {
                    ScreanText.text = "Go";
                    SpeedLimitText.text = "50";
                }
                else if (count == 10)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 11)
                {
                    ScreanText.text = "Completed";
                }
                break;
            case "level6":
                LevelText.text = "6/10";
                Debug.Log(count);
                // Level6 has fifteen steps, with "Completed" at count 14. Its limits alternate
                // between 20 and 30.
                if (count == 0)
                {
                    ScreanText.text = "Four Stations";
                    SpeedLimitText.text = "20";
                }
                else if (count == 1)
                {
                    ScreanText.text = "Close Signal";
                    SpeedLimitText.text = "20";
                }
                else if (count == 2)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "30";
                }
                else if (count == 3)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 4)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "30";
                }
                else if (count == 5)
                {
                    ScreanText.text = "Close Signal";
                    SpeedLimitText.text = "20";
                }
                else if (count == 6)
                {
                    ScreanText.text = "Go";
                    SpeedLimitText.text = "30";
                }
                else if (count == 7)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 8)
                {
                    ScreanText.text = "Go";
                    SpeedLimitText.text = "30";
                }
                else if (count == 9)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 10)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "30";
                }
                else if (count == 11)
                {
                    ScreanText.text = "Close Signal";
                    SpeedLimitText.text = "20";
                }
                else if (count == 12)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "30";
                }
                else if (count == 13)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 14)
                {
                    ScreanText.text = "Completed";
                }
                break;
            case "level7":
                LevelText.text = "7/10";
                Debug.Log(count);
                // Level7 has fifteen steps, with "Completed" at count 14.
                if (count == 0)
                {
                    ScreanText.text = "Two Stations";
                    SpeedLimitText.text = "20";
                }
                else if (count == 1)
                {
                    ScreanText.text = "open Signal";
                    SpeedLimitText.text = "50";
                }
                else if (count == 2)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 3)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 4)
                {
                    ScreanText.text = "Close Signal";
                    SpeedLimitText.text = "20";
                }
                else if (count == 5)
                {
                    ScreanText.text = "Go";
                    SpeedLimitText.text = "100";
                }
                else if (count == 6)
                {
                    ScreanText.text = "open Signal at Station";
                    SpeedLimitText.text = "80";
                }
                else if (count == 7)
                {
                    ScreanText.text = "Open Signal at Station";
                    SpeedLimitText.text = "50";
                }
                else if (count == 8)
                {
                    ScreanText.text = "Close Signal";
                    SpeedLimitText.text = "20";
                }
                else if (count == 9)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "80";
                }
                else if (count == 10)
                {
                    ScreanText.text = "Open Signal at Station";
                    SpeedLimitText.text = "50";
                }
                else if (count == 11)
                {
                    ScreanText.text = "Close Signal";
                    SpeedLimitText.text = "20";
                }
                else if (count == 12)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 13)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 14)
                {
                    ScreanText.text = "Completed";
                }
                break;
            case "level8":
                LevelText.text = "8/10";
                Debug.Log(count);
                // Level8 has eighteen steps, with "Completed" at count 17. Its step 5 limit of 10
                // is the lowest in any level.
                if (count == 0)
                {
                    ScreanText.text = "Five Stations";
                    SpeedLimitText.text = "20";
                }
                else if (count == 1)
                {
                    ScreanText.text = "Close Signal";
                    SpeedLimitText.text = "20";
                }
                else if (count == 2)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "60";
                }
                else if (count == 3)
                {
                    ScreanText.text = "Open Signal at Station";
                    SpeedLimitText.text = "40";
                }
                else if (count == 4)
                {
                    ScreanText.text = "Open Signal";
                    SpeedLimitText.text = "30";
                }
                else if (count == 5)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "10";
                }
                else if (count == 6)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 7)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 8)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "80";
                }
                else if (count == 9)
                {
                    ScreanText.text = "Open Signal";
                    SpeedLimitText.text = "50";
                }
                else if (count == 10)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 11)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 12)
                {
                    ScreanText.text = "Close Signal";
                    SpeedLimitText.text = "20";
                }
                else if (count == 13)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 14)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 15)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 16)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 17)
                {
                    ScreanText.text = "Completed";
                }
                break;
            case "level9":
                LevelText.text = "9/10";
                Debug.Log(count);
                // Level9 has seventeen steps, with "Completed" at count 16. Its step 9 limit of
                // 120 is the highest in any level.
                if (count == 0)
                {
                    ScreanText.text = "Five Stations";
                    SpeedLimitText.text = "30";
                }
                else if (count == 1)
                {
                    ScreanText.text = "Open Signal";
                    SpeedLimitText.text = "60";
                }
                else if (count == 2)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 3)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 4)
                {
                    ScreanText.text = "Close Signal";
                    SpeedLimitText.text = "20";
                }
                else if (count == 5)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 6)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 7)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 8)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 9)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "120";
                }
                else if (count == 10)
                {
                    ScreanText.text = "Open Signal";
                    SpeedLimitText.text = "100";
                }
                else if (count == 11)
                {
                    ScreanText.text = "Open Signal at Station";
                    SpeedLimitText.text = "80";
                }
                else if (count == 12)
                {
                    ScreanText.text = "Open Signal";
                    SpeedLimitText.text = "50";
                }
                else if (count == 13)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 14)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "20";
                }
                else if (count == 15)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 16)
                {
                    ScreanText.text = "Completed";
                }
                break;
            case "level10":
                LevelText.text = "10/10";
                Debug.Log(count);
                // Level10 has twenty-two steps, with "Completed" at count 21.
                if (count == 0)
                {
                    ScreanText.text = "Six Stations";
                    SpeedLimitText.text = "30";
                }
                else if (count == 1)
                {
                    ScreanText.text = "Open Signal";
                    SpeedLimitText.text = "60";
                }
                else if (count == 2)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 3)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 4)
                {
                    ScreanText.text = "Close Signal";
                    SpeedLimitText.text = "20";
                }
                else if (count == 5)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 6)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 7)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 8)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 9)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 10)
                {
                    ScreanText.text = "close Signal";
                    SpeedLimitText.text = "20";
                }
                else if (count == 11)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 12)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 13)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "100";
                }
                else if (count == 14)
                {
                    ScreanText.text = "Open Signal";
                    SpeedLimitText.text = "80";
                }
                else if (count == 15)
                {
                    ScreanText.text = "Open Signal at Station";
                    SpeedLimitText.text = "50";
                }
                else if (count == 16)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 17)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 18)
                {
                    ScreanText.text = "Close Signal";
                    SpeedLimitText.text = "20";
                }
                else if (count == 19)
                {
                    ScreanText.text = "GO";
                    SpeedLimitText.text = "50";
                }
                else if (count == 20)
                {
                    ScreanText.text = "Stop at Station";
                    SpeedLimitText.text = "20";
                }
                else if (count == 21)
                {
                    ScreanText.text = "Completed";
                }
                break;
        }
    }


    //On Trigger Calls for Instuctions During Gamplay
    private void OnTriggerEnter(Collider other)
    {
        // Each "next" trigger moves to the next step and refreshes the text and limit at once, so
        // Update compares against the new limit on the next frame.
        if (other.gameObject.tag == "next")
        {
            count++;
            TextScrean();
            // The signal panel opens on the first "next" trigger while its flag is still 0.
            // Setting timeScale to 0 pauses physics and the scaled-time coroutine waits until
            // instructionsSignalClose.
            if (instructionsSignalPanel != null)
            {
                instructionsCount = PlayerPrefs.GetInt("instSignalCount");

                if (instructionsCount == 0)
                {
                    instructionsSignalPanel.SetActive(true);
                    Time.timeScale = 0;
                    AudioListener.volume = 0;
                }
            }
            // Shown only on reaching step 2. That step is "Stop at Station" in levels 1, 2, 4, 7,
            // 9 and 10.
            if (instructionsStopPanel != null && count == 2)
            {
                instructionsCount = PlayerPrefs.GetInt("instStopCount");

                if (instructionsCount == 0)
                {
                    instructionsStopPanel.SetActive(true);
                    Time.timeScale = 0;
                    AudioListener.volume = 0;
                }
            }
        }
        // Entering any ManOnTrack trigger opens the horn panel until its flag is stored, whether
        // or not the horn is already playing.
        if ( other.gameObject.tag == "ManOnTrack" && instructionsHornPanel != null)
        {
            instructionsCount = PlayerPrefs.GetInt("instHornCount");

            if (instructionsCount == 0)
            {
                instructionsHornPanel.SetActive(true);
                Time.timeScale = 0;
                AudioListener.volume = 0;
            }
        }
    }

    //On Trigger Stay For Level End And Train Horn
    private void OnTriggerStay(Collider other)
    {
        // The level is complete only while the train rests in the end trigger and the end object's
        // first grandchild under child 1 is active. OnTriggerStay repeats every physics step, so
        // GameCompleteIen can be started several times.
        if (other.gameObject.tag == "end" && other.transform.GetChild(1).transform.GetChild(0).transform.gameObject.activeInHierarchy == true)
        {
            // The condition on the end object's child 1 must hold during a physics step inside the
            // trigger. GameCompleteIen zeroes the slider at once, and each start reloads the scene
            // when it ends.
            StartCoroutine("GameCompleteIen");
        }
        if (other.gameObject.tag == "ManOnTrack" && TrainHorn.isPlaying == true)
        {
            // GetComponentInParent also checks this object itself before its parents. It plays the
            // "ManOnTrack" state on the Animator it finds.
            other.gameObject.GetComponentInParent<Animator>().Play("ManOnTrack");
            // This is the marker OnTriggerExit checks: once child 4 is active, leaving this
            // trigger no longer ends the run.
            other.gameObject.transform.GetChild(4).gameObject.SetActive(true);
        }
    }

    //Game Completion Code
     IEnumerator GameCompleteIen()
    {
        GCobj.SetActive(true);
        // Zeroing the slider drops the next speed sample to 0 and turns off the running sound.
        slider.value = 0;
        yield return new WaitForSeconds(2f);
        GCobj.SetActive(false);

        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }

        // After level10, CurrentLevel is set to 2 and play returns to build index 1. Every other
        // level stores the next build index and loads it.
        if (LevelName == "level10")
        {
            // The value returned by BeganFade(1) on the "Main Camera" Fade component is used as
            // the wait, in seconds, before the scene changes.
            float fadeTime = GameObject.Find("Main Camera").GetComponent<Fade>().BeganFade(1);
            yield return new WaitForSeconds(fadeTime);
            PlayerPrefs.SetInt("CurrentLevel", 2);

            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }

            SceneManager.LoadScene(1);
        }
        else
        {
            float fadeTime = GameObject.Find("Main Camera").GetComponent<Fade>().BeganFade(1);
            yield return new WaitForSeconds(fadeTime);
            // For example, a level at build index 3 stores 4, which the load below then opens.
            int sceneIndex = SceneManager.GetActiveScene().buildIndex;
            PlayerPrefs.SetInt("CurrentLevel", sceneIndex + 1);
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
            }

            // Loads the CurrentLevel value just stored, the build index one past the current scene.
            SceneManager.LoadScene(PlayerPrefs.GetInt("CurrentLevel"));
        }
    }

    /// <summary>
    /// LoadScene takes effect on a later frame, so the interstitial check after it still runs in
    /// this scene.
    /// </summary>
    public void HomeBtn()
    {
        SceneManager.LoadScene(1);
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    //Restarts Game on Missed signal or OverSpeed
    IEnumerator GameOverIen()
    {
        // The banner stays for two seconds of scaled time with the slider zeroed. The scene is
        // then reloaded by its own build index, which runs Start again and resets count to 0.
        GOobj.SetActive(true);
        slider.value = 0;
        yield return new WaitForSeconds(2f);
        GOobj.SetActive(false);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    //TrainHorn audio
    public void HornBtn()
    {
        // OnTriggerStay reads TrainHorn.isPlaying, so the horn protects a person only if it is
        // still sounding while the train is inside that trigger.
        TrainHorn.Play();
    }

}
