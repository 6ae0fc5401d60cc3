/*
 * Blinks the attached UISprite by toggling its enabled flag every half second of frame time; the
 * timer restarts from zero on each flip.
 */
using UnityEngine;

public class AnimationReplay : MonoBehaviour
{
	private const float _delay = 0.5f;
	private UISprite _sprite;
	private float _elapsedTime = 0;
	private bool _visible = true;

	void Start ()
	{
		_sprite = GetComponent<UISprite>();
	}

	void Update ()
	{
		_elapsedTime += Time.deltaTime;
		if (_elapsedTime >= _delay) {
			_elapsedTime = 0;
			_visible = !_visible;
			_sprite.enabled = _visible;
		}
	}
}
