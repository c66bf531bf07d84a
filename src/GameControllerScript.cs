/*
 * Activates only the end point indexed by the current level, then turns an arrow every frame to
 * face it with a fixed extra rotation.
 */
using UnityEngine;

public class GameControllerScript : MonoBehaviour {
    public GameObject[] endPoints;
    public GameObject arrowObj;
    private Transform currentEndPoint;

    void Start() {
        removeAllPoint();
        // endPoints needs more than LapTimer.currentLevel entries.
        currentEndPoint = endPoints[LapTimer.currentLevel].transform;
        currentEndPoint.gameObject.SetActive(true);

    }

    void Update() {
        arrowObj.transform.LookAt(currentEndPoint.position);
       // Applied after LookAt every frame, so the offset never accumulates.
       arrowObj.transform.Rotate(new Vector3(15f, 180f, 0f));

    }

    private void removeAllPoint() {
        for (int i = 0; i < endPoints.Length; i++) {
            endPoints[i].SetActive(false);
        }
    }
}
