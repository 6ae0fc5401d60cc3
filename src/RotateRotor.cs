using UnityEngine;

public class RotateRotor : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
		// A constant 1000 degrees per second, frame-rate independent.
		transform.Rotate(0, 0, 1000 * Time.deltaTime);
	}
}
