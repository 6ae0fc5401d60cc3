/*
 * Reapplies the skier's material on each frame in which the profile's nation or outfit differs
 * from the last value seen, reusing the steps from SkierMaterialInit.
 */
using UnityEngine;

public class SkierMaterialUpdate : SkierMaterialInit
{
	private PlayerProfil.eNation _lastNation;
	private int _lastOutfit;

	private void Update(){
		if (RunTimeData.Instance.Profil.Nation != _lastNation) {
			refreshMaterial ();
			setShader ();
			refreshMask();
			_lastNation = RunTimeData.Instance.Profil.Nation;
		}
		if (_lastOutfit != RunTimeData.Instance.Profil.Outfit) {
			refreshMask();
			_lastOutfit = RunTimeData.Instance.Profil.Outfit;
		}
	}
	
}
