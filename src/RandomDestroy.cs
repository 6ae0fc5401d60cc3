using UnityEngine;

public class RandomDestroy : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
		// Each instance is kept with a one in two chance per load.
		if(Random.Range(0,2) == 0)
		{
			GameObject.Destroy(gameObject);
		}
	}
}
