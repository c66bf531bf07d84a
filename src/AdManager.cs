/*
 * Shows an ad through the Unity Ads service and holds no state.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {

    public static void showUnityAd() {
        Advertisement.Show();
    }
}
