/*
 * Drives a runner that, once started, moves forward at rising speed while A/D or the arrow keys
 * steer it sideways, and keeps its best results across sessions in PlayerPrefs. Start loads the
 * saved records and picks the best label. Update moves and steers only during a run, while R wipes
 * the records and Escape quits at any time. Hitting a Wall or Goal ends the run, returns the
 * player to its spawn and updates the records; startGame begins the next run.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player_Movement : MonoBehaviour
{
    /// <summary>
    /// Grows by 6 per second during a run and goes back to 5 when it ends, so after 2 seconds it is
    /// about 17.
    /// </summary>
    public float speed = 5;
    public float moveSpeed = 15;
    /// <summary>
    /// Worked out as startX minus x, so moving toward negative x counts as progress: startX 0 and x
    /// -12 give 12.
    /// </summary>
    public float distance;
    public float bestDistance;
    public float startX;
    public bool left;
    public bool right;
    public int complete;
    /// <summary>
    /// Set to 1 by startGame and back to 0 by either collision; Update moves the player only while
    /// it is 1.
    /// </summary>
    public int start;
    public int streak;
    public int bestStreak;

    public Text distanceText;
    public Text bestDistanceText;
    public Vector3 startPos;

    void Start()
    {
        startPos = transform.position;
        startX = transform.position.x;
        complete = PlayerPrefs.GetInt("Complete");
        bestStreak = PlayerPrefs.GetInt("bestStreak");
        // Until a completion is saved, the best distance is shown; afterwards the best streak is
        // shown, with its count only from 2 upward.
        if (complete == 0)
        {
            bestDistance = PlayerPrefs.GetFloat("bestDistance");
            bestDistanceText.text = "Best: " + bestDistance;
        }
        else
        {
            if (bestStreak >= 2)
            {
                bestDistanceText.text = "Best: Completed ( " + bestStreak + " )";
            }
            else
            {
                bestDistanceText.text = "Best: Completed";
            }
        }
        
    }

    void Update()
    {
        if (start == 1)
        {
            speed = speed + (6 * Time.deltaTime);
            transform.Translate(Vector3.forward * speed * Time.deltaTime);

            // Outside this z band the player still moves forward, but distance stops updating and
            // steering keys are ignored.
            if (transform.position.z > -5.5f && transform.position.z < 5.5f)
            {
                distance = startX - transform.position.x;
                distanceText.text = " " + distance;

                if (Input.GetKeyDown(KeyCode.A))
                {
                    left = true;
                }
                if (Input.GetKeyDown(KeyCode.D))
                {
                    right = true;
                }

                if (Input.GetKeyUp(KeyCode.A))
                {
                    left = false;
                }
                if (Input.GetKeyUp(KeyCode.D))
                {
                    right = false;
                }

                if (Input.GetKeyDown(KeyCode.LeftArrow))
                {
                    left = true;
                }
                if (Input.GetKeyDown(KeyCode.RightArrow))
                {
                    right = true;
                }

                if (Input.GetKeyUp(KeyCode.LeftArrow))
                {
                    left = false;
                }
                if (Input.GetKeyUp(KeyCode.RightArrow))
                {
                    right = false;
                }

                // With both flags set, the two moves cancel out.
                if (left)
                {
                    transform.Translate(Vector3.left * moveSpeed * Time.deltaTime);
                }
                if (right)
                {
                    transform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            // Clears every saved key, including Complete, and the in-memory complete flag with it.
            PlayerPrefs.DeleteAll();
            bestDistanceText.text = "Best:";
            bestDistance = 0;
            complete = 0;
            bestStreak = 0;
        }
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Wall")
        {
            start = 0;
            left = false;
            right = false;
            speed = 5;
            transform.SetPositionAndRotation(startPos, transform.rotation);
            streak = 0;

            // A best distance is kept only while no completion is recorded, using the distance
            // from the last frame inside the band.
            if (distance > bestDistance && complete == 0)
            {
                bestDistance = distance;
                PlayerPrefs.SetFloat("bestDistance", distance);
                bestDistanceText.text = "Best: " + bestDistance;
            }
        }

        if (col.gameObject.tag == "Goal")
        {
            start = 0;
            left = false;
            right = false;
            speed = 5;
            transform.SetPositionAndRotation(startPos, transform.rotation);
            complete = 1;
            PlayerPrefs.SetInt("Complete", 1);
            // Counts back-to-back completions, because a wall hit sets it to 0: two goals in a row
            // show "Completed ( 2 )".
            streak = streak + 1;

            if (streak >= 2)
            {
                distanceText.text = "Completed ( " + streak + " )";
            }
            else
            {
                distanceText.text = "Completed";
            }

            if (streak > bestStreak)
            {
                bestStreak = streak;
                PlayerPrefs.SetInt("bestStreak", bestStreak);
                // A new best streak of 1 leaves the best label as it was.
                if (bestStreak >= 2)
                {
                    bestDistanceText.text = "Best: Completed ( " + bestStreak + " )";
                }
            }
        }
    }

    public void startGame()
    {
        if (start == 0)
        {
            start = 1;
        }
    }
}
