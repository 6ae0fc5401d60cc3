/*
 * Sets the snow particle emission rate from the skier's speed factor on each frame.
 */
using UnityEngine;

public class SkiSnowParticle : MonoBehaviour {

	private GameObject _skier;
	private float _emissionMax=4.0f;
	private float _emissionMin;
	private float _adjustToCurrentSpeed=3.0f;
	
 	SkierController _sc;

	// Use this for initialization
	void Start () {
		_sc=SkierController.Instance;
	}

	// Update is called once per frame
	void Update () {
		if(_sc._currentSpeedFactor>=10.0f && particleSystem.emissionRate<=_emissionMax)
		{
			// At a speed factor of 10 or more, the rate is set close to speedFactor/3 and pulled
			// slightly toward 4 by deltaTime.
			particleSystem.emissionRate = Mathf.Lerp(_sc._currentSpeedFactor/_adjustToCurrentSpeed, _emissionMax,Time.deltaTime);
		}
		else
		{
			// Otherwise the rate eases toward _emissionMin, which is 0 unless set.
			particleSystem.emissionRate = Mathf.Lerp(particleSystem.emissionRate, _emissionMin,Time.deltaTime);
		}
	}

}
