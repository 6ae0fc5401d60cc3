using UnityEngine;

public class DestroyOnWP8 : MonoBehaviour {

    // Use this for initialization
    void Start () {
    }
}
