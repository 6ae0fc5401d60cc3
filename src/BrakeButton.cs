/*
 * Drives braking from one on-screen button. In ARROWS mode Update hit-tests touches and sets this
 * side's flag on BrakeManager, and in SLIDER mode the OnPress callback sets the single OnBrake
 * flag. On its first Update the button registers with BrakeManager and resets it, and Reset places
 * and sizes the sprite for the current mode.
 */
using UnityEngine;

public class BrakeButton : MonoBehaviour
{
	public bool _left;
	private bool _registered = false;
	private UISprite _sprite;
	private float _minX;

	void Start(){
		_sprite = GetComponent<UISprite> ();
		// The ARROWS-mode horizontal offset is 18% of the screen width, read once here; e.g. 1080
		// pixels wide gives 194.4.
		_minX = Screen.width * 0.18f;
		Reset ();
	}

	public void Reset(){

		if (RunTimeData.Instance.Control == RunTimeData.eControl.ARROWS) {
			transform.localPosition = new Vector3 (_left ? _minX : -_minX, -610, 0);
			_sprite.spriteName = "hardBrake";
			_sprite.height = 270;
			_sprite.width = 270;
		} else {
			transform.localPosition = new Vector3 (_left ? 150 : -150, -380, 0);
			_sprite.spriteName = "brake";
			_sprite.height = 200;
			_sprite.width = 200;
		}

	}
	
	void Update(){

		if(!_registered){
			_registered = true;
			BrakeManager.Instance.Register(this);
			BrakeManager.Instance.Reset();
		}
		if (RunTimeData.Instance.Control == RunTimeData.eControl.ARROWS) {
			// Any live touch inside the sprite's rectangle brakes and returns early, so the false
			// below runs only when no touch hits.
			foreach (Touch t in Input.touches) {
				
				if(t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled && Contains(t.position)){
					Enable(true);
					return;
				}
			}
			Enable(false);
		}
		return;
	}

	private void Enable(bool state){
		if (RunTimeData.Instance.Control == RunTimeData.eControl.ARROWS) {
			if (_left) {
				BrakeManager.Instance.OnBrakeLeft = state;
			} else {
				BrakeManager.Instance.OnBrakeRight = state;
			}
		} else {
			BrakeManager.Instance.OnBrake = state;
		}
		if (state && !AudioController.IsPlaying ("Turn")) {
			AudioController.Play ("Turn");
		}
	}

	void OnPress(bool isPressed)
	{
		if (RunTimeData.Instance.Control != RunTimeData.eControl.SLIDER)
						return;
		BrakeManager.Instance.OnBrake = isPressed;
		if (isPressed && !AudioController.IsPlaying ("Turn")) {
			AudioController.Play ("Turn");
		}
	}

	private bool Contains(Vector2 position){
		Rect rect = new Rect();
		
		rect.width = _sprite.width;
		rect.height  = _sprite.height;
		rect.x = UICamera.mainCamera.WorldToScreenPoint(transform.position).x - rect.width/2;
		rect.y = UICamera.mainCamera.WorldToScreenPoint(transform.position).y - rect.height /2;
		
		return rect.Contains(position);
	}
}
