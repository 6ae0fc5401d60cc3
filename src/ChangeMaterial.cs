using UnityEngine;

public class ChangeMaterial : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Loads the ghost look from Resources, so the asset path must stay as it is.
		renderer.material = (Material)Resources.Load ("skier_mat/Ghost");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
