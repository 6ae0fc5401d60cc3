/*
 * Dresses the skier mesh from the player profile. Start looks up two shaders by name, loads the
 * nation's material from Resources, applies the second shader and sets the outfit mask texture.
 * SkierMaterialUpdate reuses these protected steps when the profile changes, so each one works
 * directly on this object's renderer every time it runs.
 */
using UnityEngine;

public class SkierMaterialInit : MonoBehaviour
{
	private Shader _skierIOS;
	private Shader _skierAndroid;

	void Start ()
	{
		// Shader.Find looks a shader up by its declared name, and the shader must be included in
		// the build for the lookup to succeed.
		_skierIOS = Shader.Find ("Shader Forge/ColorForged");
		_skierAndroid = Shader.Find ("Custom/Color Map2Gradient");
		refreshMaterial ();
		setShader ();
		refreshMask();
	}

	protected void refreshMaterial ()
	{
		// Each listed nation loads its own material from Resources/skier_mat; any nation value
		// without its own case loads the usa material.
		switch (RunTimeData.Instance.Profil.Nation) {
		case PlayerProfil.eNation.AUSTRALIE:
			transform.GetComponent<SkinnedMeshRenderer> ().material = (Material)Resources.Load ("skier_mat/australia_mat");
			break;
		case PlayerProfil.eNation.ALLEMAGNE:
			transform.GetComponent<SkinnedMeshRenderer> ().material = (Material)Resources.Load ("skier_mat/germany_mat");
			break;
		case PlayerProfil.eNation.AUTRICHE:
			transform.GetComponent<SkinnedMeshRenderer> ().material = (Material)Resources.Load ("skier_mat/austria_mat");
			break;
		case PlayerProfil.eNation.CANADA:
			transform.GetComponent<SkinnedMeshRenderer> ().material = (Material)Resources.Load ("skier_mat/canada_mat");
			break;
		case PlayerProfil.eNation.CHINE:
			transform.GetComponent<SkinnedMeshRenderer> ().material = (Material)Resources.Load ("skier_mat/china_mat");
			break;
		case PlayerProfil.eNation.COREE:
			transform.GetComponent<SkinnedMeshRenderer> ().material = (Material)Resources.Load ("skier_mat/korea_mat");
			break;
		case PlayerProfil.eNation.CROATIE:
			transform.GetComponent<SkinnedMeshRenderer> ().material = (Material)Resources.Load ("skier_mat/croatia_mat");
			break;
		case PlayerProfil.eNation.ESPAGNE:
			transform.GetComponent<SkinnedMeshRenderer> ().material = (Material)Resources.Load ("skier_mat/spain_mat");
			break;
		case PlayerProfil.eNation.FINLANDE:
			transform.GetComponent<SkinnedMeshRenderer> ().material = (Material)Resources.Load ("skier_mat/finland_mat");
			break;
		case PlayerProfil.eNation.FRANCE:
			transform.GetComponent<SkinnedMeshRenderer> ().material = (Material)Resources.Load ("skier_mat/france_mat");
			break;
		case PlayerProfil.eNation.ITALIE:
			transform.GetComponent<SkinnedMeshRenderer> ().material = (Material)Resources.Load ("skier_mat/italy_mat");
			break;
		case PlayerProfil.eNation.NORVEGE:
			transform.GetComponent<SkinnedMeshRenderer> ().material = (Material)Resources.Load ("skier_mat/norway_mat");
			break;
		case PlayerProfil.eNation.PAYSBAS:
			transform.GetComponent<SkinnedMeshRenderer> ().material = (Material)Resources.Load ("skier_mat/netherlands_mat");
			break;
		case PlayerProfil.eNation.POLOGNE:
			transform.GetComponent<SkinnedMeshRenderer> ().material = (Material)Resources.Load ("skier_mat/poland_mat");
			break;
		case PlayerProfil.eNation.RUSSIE:
			transform.GetComponent<SkinnedMeshRenderer> ().material = (Material)Resources.Load ("skier_mat/russia_mat");
			break;
		case PlayerProfil.eNation.SLOVENIE:
			transform.GetComponent<SkinnedMeshRenderer> ().material = (Material)Resources.Load ("skier_mat/slovenia_mat");
			break;
		case PlayerProfil.eNation.SUEDE:
			transform.GetComponent<SkinnedMeshRenderer> ().material = (Material)Resources.Load ("skier_mat/sweden_mat");
			break;
		case PlayerProfil.eNation.SUISSE:
			transform.GetComponent<SkinnedMeshRenderer> ().material = (Material)Resources.Load ("skier_mat/swiss_mat");
			break;
		case PlayerProfil.eNation.UK:
			transform.GetComponent<SkinnedMeshRenderer> ().material = (Material)Resources.Load ("skier_mat/uk_mat");
			break;
		default:
			transform.GetComponent<SkinnedMeshRenderer> ().material = (Material)Resources.Load ("skier_mat/usa_mat");
			break;
		}
		// The mask is set right after the swap because a freshly loaded material does not carry
		// the outfit texture set on the previous one.
		refreshMask ();
	}
	
	protected void setShader ()
	{
		// A GameObject holds only one renderer, so this is the SkinnedMeshRenderer used above and
		// the shader replaces the one on the material just loaded.
		renderer.material.shader = _skierAndroid;
	}

	protected void refreshMask ()
	{
		// The path uses the zero-based outfit plus one; e.g. outfit 0 loads masks/skieur_male_cm01
		// and outfit 2 loads masks/skieur_male_cm03, while outfit 9 would give cm010.
		transform.GetComponent<SkinnedMeshRenderer> ().material.SetTexture ("_MaskTex",(Texture)Resources.Load ("masks/skieur_male_cm0" 
		                                                            + (RunTimeData.Instance.Profil.Outfit+1).ToString ()));
	}
}
