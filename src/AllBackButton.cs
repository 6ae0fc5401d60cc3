/*
 * Makes one button serve two scenes: on MainMenu it shows the option sprite and a click opens
 * NationChoose, while in any other scene a click returns to MainMenu.
 */
using UnityEngine;

public class AllBackButton : MonoBehaviour {

    // Use this for initialization
    void Start () {
        if (Application.loadedLevelName == "MainMenu")
        {
            transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "button_option";
        }
    }
	
    void OnClick()
    {
        switch (Application.loadedLevelName)
        {
            case "MainMenu":
                Application.LoadLevel("NationChoose");
                break;
         
            default:
                Application.LoadLevel("MainMenu");
                break;
        }
    }
}
