/*
 * Raises one static flag, shared by every instance, while something is inside this trigger, and
 * lowers it on exit.
 */
using UnityEngine;

public class BridgeCollider : MonoBehaviour {

    public static bool collided = false;

    void Start() {

    }

    void Update() {

    }

    void OnTriggerEnter(Collider other) {
        collided = true;
        Debug.Log("YES");
    }

    void OnTriggerExit(Collider other) {
        collided = false;
        Debug.Log("No");
    }


}
