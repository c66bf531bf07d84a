/*
 * Touching an object named Terrain pauses the game, shows an ad and marks the level failed.
 */
using UnityEngine;

public class FailedScript : MonoBehaviour {

    void OnTriggerEnter(Collider other) {
        if(other.gameObject.name == "Terrain") {
            Time.timeScale = 0;
            AdManager.showUnityAd();
            LapTimer.isLevelFailed = true;        
        }
    }
}
