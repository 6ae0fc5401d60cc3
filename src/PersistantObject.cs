using UnityEngine;

public class PersistantObject : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        // Survives scene loads, so reloading its scene adds another instance.
        GameObject.DontDestroyOnLoad(this);
	}
}
