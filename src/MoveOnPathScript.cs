/*
 * Drives an object along a named waypoint path, using one slider as its current speed and a second
 * as the throttle target. Each frame the speed slider eases toward the throttle, or during braking
 * both are pulled to zero together. While the speed is above zero, the object moves toward the
 * current waypoint and advances to the next one, looping back to the first after the last.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveOnPathScript : MonoBehaviour
{
    public EditorPathScript pathtofollow;
    public Slider slider;
    public Slider slider1;

    /// <summary>
    /// A waypoint counts as reached within 10 units, checked against the distance measured before
    /// this frame's move.
    /// </summary>
    private float reachDistance = 10;
    public float roataionSpeed = 0.5f;
    public int currentwaypointId;

    private float speed;
    public string pahtName;

    public GameObject slider1handle;

    public AudioSource TrainBreak;

    Vector3 last_position;
    Vector3 current_position;

    bool breakPressed = false;

    // Start is called before the first frame update
    void Start()
    {
        // The path is looked up by name here, so any path assigned in the Inspector is replaced.
        pathtofollow = GameObject.Find(pahtName).GetComponent<EditorPathScript>();

        last_position = transform.position;

        // Sets the throttle handle height by screen height; screens under 320 keep the handle's
        // existing size.
        if (Screen.height >= 1200)
        {
            slider1handle.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 20f);
        }
        else if (Screen.height >= 1080)
        {
            slider1handle.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 20f);
        }
        else if (Screen.height >= 720)
        {
            slider1handle.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 13f);
        }
        else if (Screen.height >= 600)
        {
            slider1handle.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 11f);
        }
        else if (Screen.height >= 480)
        {
            slider1handle.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 9f);
        }
        else if (Screen.height >= 320)
        {
            slider1handle.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 5.5f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (breakPressed)
        {
            // Copies the speed into the throttle so both fall together; e.g. from 0.35 they reach
            // 0 after four frames of 0.1.
            slider1.value = slider.value;
            slider1.value = Mathf.MoveTowards(slider1.value, 0, 0.1f);
            slider.value = Mathf.MoveTowards(slider.value, 0, 0.1f);
            if (slider.value == 0 && slider1.value == 0)
            {
                breakPressed = false;
            }
            if (slider.value == 0) { TrainBreak.Stop();  }
        }
        else
        {
            // Without braking, speed eases toward the throttle by 0.03 per frame, so a jump from 0
            // to 0.3 takes ten frames.
            slider.value = Mathf.MoveTowards(slider.value, slider1.value, 0.03f);
        }
        

        if (slider.value > 0)
        {
            speed = slider.value;
            float distance = Vector3.Distance(pathtofollow.path_Objs[currentwaypointId].position, transform.position);

            // Step length is deltaTime × speed × 2, so a speed of 5 covers 10 units per second.
            transform.position = Vector3.MoveTowards(transform.position, pathtofollow.path_Objs[currentwaypointId].position, Time.deltaTime * speed * 2);

            if (distance <= reachDistance)
            {
                currentwaypointId++;
            }
            // Wraps back to the first waypoint, so the path is followed in a loop.
            if (currentwaypointId >= pathtofollow.path_Objs.Count)
            {
                currentwaypointId = 0;
            }
        }

        
    }
    public void BreakBtn()
    {
        breakPressed = true;
        TrainBreak.Play();
    }
}
