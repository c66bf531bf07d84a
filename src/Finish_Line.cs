/*
 * Follows lap progress through triggers and solid collisions. It marks the start, saves a best
 * time per level, and sets LapTimer's completion flags at the finish. It keeps a comma-separated
 * list of visited checkpoints in PlayerPrefs and watches numbered waypoints for backwards travel.
 * Both handlers run the same logic. The exceptions: touching Start by collision clears the start
 * flag, and checkpoint wording differs. A repeating timer blinks the wrong-way warning in the
 * notification text, which checkpoint messages share.
 */
using UnityEngine;
using System.Collections;

public class Finish_Line : MonoBehaviour {

    /// <summary>
    /// Static, so every instance shares the last and previous waypoint numbers; Start resets both
    /// to 1.
    /// </summary>
    public static int currentpoint = 1;
    public static int prepoint = 1;
    private int blickCounter;
    public GUIText notificationMassage;
    void Start() {
        // Clears the saved checkpoint list and start flag so each run begins empty; field
        // initialisers have already set key before Start runs.
        PlayerPrefs.SetString(key, string.Empty);
        PlayerPrefs.SetString("start" , string.Empty);
        currentpoint = 1;
        prepoint = 1;
        // Calls blickWrongText immediately and then every 0.3 seconds, which sets the blink rate.
        InvokeRepeating("blickWrongText", 0, 0.3f);
    }

    private string key = "Check_Point";
    private string wrongMsg = string.Empty;
    void OnTriggerEnter(Collider other) {
        if (other.gameObject.name == "Start") {
            PlayerPrefs.SetString("start", "1");
        }
        if (other.gameObject.tag == "Finish") {
            int level_taken_time = PlayerPrefs.GetInt("time" + LapTimer.currentLevel, 0);
            // Zero means no time saved yet; otherwise only an equal or lower total replaces it,
            // e.g. saved 90 and finished in 85 stores 85, finished in 95 keeps 90.
            if (LapTimer.totTime <= level_taken_time || level_taken_time == 0) {
                PlayerPrefs.SetInt("time" + LapTimer.currentLevel, LapTimer.totTime);
            }
            LapTimer.isTimeUp = true;
            LapTimer.isLevelComp = true;   
            AdManager.showUnityAd();
            
        }
        if (other.gameObject.tag == "CheckPoint") {
            string check_Points = PlayerPrefs.GetString(key);            
            string[] arryy_Points = check_Points.Split(',');
            ArrayList check_Point_List = new ArrayList(arryy_Points);
            // An empty list starts with this name; otherwise the name is appended only when no
            // exact entry matches, so revisiting a checkpoint adds no duplicate.
            if (check_Points == string.Empty || check_Points == null) {
                check_Points = other.gameObject.name;
            } else if(!check_Point_List.Contains(other.gameObject.name)){
                check_Points = check_Points + "," + other.gameObject.name;
            }
           
            PlayerPrefs.SetString(key, check_Points);


            notificationMassage.text = other.gameObject.name + " Check Point";
            // Blanks the checkpoint message one second later.
            Invoke("removeMassage", 1.0f);

        }
        if (other.gameObject.tag == "wrongpathcheck") {
            // Waypoint objects are named by their number; int.Parse throws for any other name.
            currentpoint = int.Parse(other.gameObject.name);
            // Moving from 54 to 1 is treated as forward, so the warning is cleared and the later
            // checks are skipped.
            if (prepoint == 54 && currentpoint == 1) {
                prepoint = currentpoint;
                wrongMsg = string.Empty;
                return;
            }
            // A lower number than the last means backwards, e.g. 12 after 13 sets the warning, 14
            // after 13 clears it.
            if (currentpoint < prepoint) {
                wrongMsg = "Wrong Side..";
            }
            else {
                wrongMsg = string.Empty;
            }
            // Reaching 54 straight from 1 or 0 counts as wrong way despite the higher number.
            if (currentpoint == 54) {
                if (prepoint == 1 || prepoint == 0) {
                    wrongMsg = "Wrong Side..";
                }
            }
           
       
            prepoint = currentpoint;
        }
    }

    void removeMassage() {
        notificationMassage.text = string.Empty;
    }


    void blickWrongText() {
        // Blinks the warning on and off while it stands, then clears it once.
        if (wrongMsg != string.Empty) {
            blickCounter++;
            // Odd ticks show the warning and even ticks blank it.
            notificationMassage.text = blickCounter % 2 == 1 ? wrongMsg : string.Empty;
        } else if (blickCounter > 0) {
            // Resetting lets the text be cleared once, so later checkpoint messages are not
            // overwritten every tick.
            blickCounter = 0;
            notificationMassage.text = string.Empty;
        }
    }

    /// <summary>
    /// Solid-contact counterpart of OnTriggerEnter; here touching Start clears the start flag, and
    /// waypoint numbers are logged.
    /// </summary>
    void OnCollisionEnter(Collision col) {
        if (col.gameObject.name == "Start") {
            PlayerPrefs.SetString("start", string.Empty);
        }
      
        if (col.gameObject.tag == "Finish") {
            int level_taken_time = PlayerPrefs.GetInt("time" + LapTimer.currentLevel, 0);
            if (LapTimer.totTime <= level_taken_time || level_taken_time == 0) {
                PlayerPrefs.SetInt("time" + LapTimer.currentLevel, LapTimer.totTime);
            }
            LapTimer.isTimeUp = true;
            LapTimer.isLevelComp = true;
            AdManager.showUnityAd();
         
        }
        if (col.gameObject.tag == "CheckPoint") {
            string check_Points = PlayerPrefs.GetString(key);
            string[] arryy_Points = check_Points.Split(',');
            ArrayList check_Point_List = new ArrayList(arryy_Points);
            if (check_Points == string.Empty || check_Points == null) {
                check_Points = col.gameObject.name;
            } else if(!check_Point_List.Contains(col.gameObject.name)) {
                check_Points = check_Points + "," + col.gameObject.name;
            }
            
            PlayerPrefs.SetString(key, check_Points);


            notificationMassage.text = col.gameObject.name + " Completed";
            Invoke("removeMassage", 1.0f);


        }
        if (col.gameObject.tag == "wrongpathcheck") {
            currentpoint = int.Parse(col.gameObject.name);
            Debug.Log(currentpoint + " , " + prepoint);
            if (prepoint == 54 && currentpoint == 1) {
                prepoint = currentpoint;
                wrongMsg = string.Empty;
                return;
            }
            if (currentpoint < prepoint) {
                wrongMsg = "Wrong Side..";
            }
            else {
                wrongMsg = string.Empty;
            }
            if (currentpoint == 54) {
                if (prepoint == 1 || prepoint == 0) {
                    wrongMsg = "Wrong Side..";
                }
            }
           
          
           
            prepoint = currentpoint;
        }
    }
}
