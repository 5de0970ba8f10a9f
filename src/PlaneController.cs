/*
 * Flies the player's plane and runs the round. The first e press starts a Ready-Set-Go countdown,
 * and later presses toggle pause. While running, the plane burns fuel, sinks faster each frame and
 * steers from the input axes. Round state lives in static fields, so TargetController can lower
 * remainingTargets directly. Running out of fuel or crashing ends the round through GameOver,
 * clearing every target ends it through Win, and OnGUI then offers restart, next level or menu
 * buttons.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = global::System.Object;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class PlaneController : MonoBehaviour
{    
    /// <summary>
    /// Awake keeps only the newest instance here and destroys the older component, not its game
    /// object.
    /// </summary>
    [NonSerialized]
    public static PlaneController PC;
    
    [NonSerialized]
    public static bool start;
    
    /// <summary>
    /// Rises by one each running frame up to 10 and scales the downward drift in Update.
    /// </summary>
    [NonSerialized]
    public static int descent;
    
    [NonSerialized]
    public static bool gameover;
    
    [NonSerialized]
    public static bool gamewon;
    
    [NonSerialized]
    public static int score;
    
    [NonSerialized]
    public static int initialTargets;
    
    [NonSerialized]
    public static int remainingTargets;
    
    public GameObject rocketPrefab;

    public GameObject explosion;
    
    public float fuel;
    
    public Transform FireTip;
    
    public GUIText targets;
    
    public GUIText fuelText;
    
    public GUIText gameStatus;
    
    public GUIText gameScore;
    
    public int level;
    
    /// <summary>
    /// Four countdown frames; slot 0 is an empty string, so the first half second shows nothing.
    /// </summary>
    [NonSerialized]
    public static String[] countdown;
    
    /// <summary>
    /// Static, so it keeps its value across scene loads; after the first countdown has run, e
    /// toggles pause directly, even after a restart.
    /// </summary>
    [NonSerialized]
    public static bool firstgo = true;
    
    public PlaneController () {}
    
    public virtual void Start ()
    {
        // A fresh array leaves slot 0 null, which DoCountdown checks before it runs.
        countdown = new String[4];
        // Both counters start at the generated target count; Win multiplies score by
        // initialTargets.
        remainingTargets = initialTargets = TargetGenerator.targetNumber;
        targets.text = "Targets: " + remainingTargets + "/" + initialTargets;
        fuelText.text = "Fuel: " + fuel + "%";
        gameStatus.text = String.Empty;
        gameScore.text = String.Empty;
        start = false;
        descent = 0;
        gameover = false;
        gamewon = false;
    }
    
    public virtual void Awake ()
    {
        if (PC != null) Destroy(PC);
        PC = this;
    }

    public virtual void Update ()
    {
        // Ignored once gameover is set, so a finished round cannot be resumed.
        if (Input.GetKeyDown("e") && !gameover)
        {
            // Extra presses during the countdown start coroutines that exit at once, because
            // countdown[0] is no longer null.
            if (firstgo)  StartCoroutine(DoCountdown());
            else
            {
                start = !start;
                Pause();
            }
        }
        
        if (start)
        {
            targets.text = "Targets: " + remainingTargets + "/" + initialTargets;
            UseFuel();
            // A full axis gives 5 units per second before the multipliers below.
            float horizontal = Input.GetAxis("Horizontal") * Time.deltaTime * 5;
            float vertical = Input.GetAxis("Vertical") * Time.deltaTime * 5;
            this.transform.Translate(0, horizontal * 1,-vertical);
            this.transform.Rotate(vertical * 10, horizontal * 5, 0);
            // The sideways move is multiplied by 5 again, and the drop is descent times 3 per
            // second, reaching 30 units per second once descent hits 10.
            this.transform.Translate(horizontal * 5, -descent * Time.deltaTime * 3, 0);
            // Only Start resets descent, so it stays at its last value while paused.
            if (descent != 10) descent++;
            
            if (Input.GetKey ("z")) this.transform.Rotate(0, 0, -Time.deltaTime * 10);
            if (Input.GetKey ("x")) this.transform.Rotate(0, 0, Time.deltaTime * 10);
        }
        
        // Firing is not gated by start or gameover.
        if (Input.GetKeyDown (KeyCode.Space)) Shooting();
        // Win sets gameover, which this test excludes, so it runs once.
        if (remainingTargets == 0 && !gameover) Win();
    }
    
    public virtual void Shooting ()
    {
        Instantiate(rocketPrefab, FireTip.position, FireTip.rotation);
    }
    
    public virtual void UseFuel ()
    {
        if (start)
        {
            // Fuel drops by elapsed seconds, so 100 fuel lasts 100 running seconds; GameOver
            // follows on the frame after it reaches zero or below.
            if (fuel > 0)
            {
                fuel -= Time.deltaTime;
                fuelText.text = "Fuel: " + fuel + "%";
            }
            else GameOver("You wasted all your fuel!");
            // Checked after the decrement, so the label turns red below 10 and stays red.
            if (fuel < 10) fuelText.color = Color.red;
        }
    }
    
    /// <summary>
    /// Clearing start halts flight, fuel use and crash handling, and gameover blocks the e key;
    /// Message becomes the second status line.
    /// </summary>
    public virtual void GameOver (String Message)
    {
        gameover = true;
        start = false;
        targets.text = String.Empty;
        fuelText.text = String.Empty;
        gameStatus.text = "You Lost!";
        gameScore.text = Message;
    }
    
    /// <summary>
    /// Called after start has been toggled, so a false start means the game has just paused.
    /// </summary>
    public virtual void Pause ()
    {
        if (!start)
        {
            gameStatus.text = "Game Paused";
            gameScore.text = "Press e to continue";
        }
        else
        {
            gameStatus.text = String.Empty;
            gameScore.text = String.Empty;
        }        
    }
    
    public virtual void Win ()
    {
        gameover = true;
        gamewon = true;
        start = false;
        targets.text = String.Empty;
        fuelText.text = String.Empty;
        gameStatus.text = "You Won!";
        // Remaining fuel times target count is truncated: 42.7 fuel with 5 targets gives 213.
        score = (int)(fuel * initialTargets); 
        gameScore.text = "Your final score is " + score;
    }
    
    /// <summary>
    /// Each of the four strings shows for half a second, so play begins about two seconds after the
    /// first press.
    /// </summary>
    public virtual IEnumerator DoCountdown ()
    {
        if (firstgo && countdown[0] == null)
        {
            countdown[0] = String.Empty;
            countdown[1] = "Ready";
            countdown[2] = "Set";
            countdown[3] = "Go!";
            foreach (String s in countdown)
            {
                gameStatus.text = s;
                yield return new WaitForSeconds(.5f);
            }
            gameStatus.text = String.Empty;
            firstgo = false;
            start = true;
        }
    }
    
    public virtual void OnCollisionEnter (Collision col)
    {
        // Collisions while paused, before the countdown ends or after the round ends are ignored.
        if (start)
        {
            Instantiate(explosion, this.transform.position, this.transform.rotation);
            GameOver("You crashed!");
        }
    }
    
    public virtual void OnGUI ()
    {
        if (gameover)
        {
            if (gamewon)
            {
                // Only a won round on level 2 gets Next level, which loads scene 3; any other win
                // shows only the menu button.
                if (level == 2)
                {
                    if (GUI.Button(new Rect(480, 500, 120, 50), "Next level")) Application.LoadLevel(3);
                }
            }    
            else if (GUI.Button(new Rect(480, 500, 120, 50), "Restart")) Application.LoadLevel(Application.loadedLevel);
            // Loads scene 1, the same scene DetailsController opens after PLAY NOW.
            if (GUI.Button(new Rect(650, 500, 120, 50), "Go to Menu")) Application.LoadLevel(1);
        }
    }
    
    public virtual void Main ()
    {
    }
}
