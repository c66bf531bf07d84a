using UnityEngine;

public class LapTimer : MonoBehaviour {

    // Static, so the other scripts read the race state; the level menu sets currentLevel.
    public static int currentLevel;
    public static int totTime;
    public static bool isTimeUp;
    public static bool isLevelComp;
    public static bool isLevelFailed;
    private float elapsed;

    void Start() {
        // Clears the race state so each run begins from zero.
        totTime = 0;
        isTimeUp = false;
        isLevelComp = false;
        isLevelFailed = false;
    }

    void Update() {
        // Finish_Line sets isTimeUp at the finish, which stops the clock.
        if (!isTimeUp) {
            elapsed += Time.deltaTime;
            totTime = (int)elapsed;
        }
    }
}
