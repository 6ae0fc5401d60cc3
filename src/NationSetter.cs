/*
 * Sets this object's UISprite to the sprite for the profile's nation at Start.
 */
using UnityEngine;

public class NationSetter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		GetComponent<UISprite>().spriteName = NationManager.getSpriteNameForNation(RunTimeData.Instance.Profil.Nation);
	}
}
