using UnityEngine;

public class TestAcc : MonoBehaviour 
{
    private bool _hardBrake;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Each Return press swaps the sprite. The name is picked before the flag flips.
        if (Input.GetKeyDown(KeyCode.Return))
        {
            Debug.Log("return");
            this.GetComponent<UISprite>().spriteName = (_hardBrake) ? "hardBrake" : "brake";
            _hardBrake = !_hardBrake;
        }
	}
}
