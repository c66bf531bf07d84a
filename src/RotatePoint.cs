using UnityEngine;

public class RotatePoint : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		// Scaled by frame time, so the spin is 40 degrees per second at any frame rate.
		transform.Rotate(Vector3.up * Time.deltaTime * 40);
	}
}
