using UnityEngine;

public class ResetPositionOnWP8 : MonoBehaviour
{
    public Vector3 _position;
	// Use this for initialization
	void Awake ()
    {
#if UNITY_WP8
        this.transform.position = _position;
#endif
	}
}
