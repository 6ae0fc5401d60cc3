using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sets a per-layer culling distance; layers not listed keep 0, which uses the camera's far clip.
/// </summary>
public class CameraFarClipAdjust : MonoBehaviour {

	public List<int> _layerNumbers;
	public float _distance;

	// Use this for initialization
	void Start () {
		// Unity expects 32 entries, one per layer, so every layer number must be 0 to 31.
		float[] distances = new float[32];

		//Pour chaque layerNumber rentree dans l'inspector
		foreach (int number in _layerNumbers) {
			//changer la valeur dans le tableau par la valeur rentree dans l'inspector
			distances[number] = _distance;
		}
		
		//Changer la valeur du layercullDistances
		GetComponent<Camera>().layerCullDistances = distances;
	}
}
