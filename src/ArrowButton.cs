/*
 * Turns screen touches into the left or right flag on ArrowController, registering this button
 * with the controller on its first Update so the controller can show or hide it.
 */
using UnityEngine;

public class ArrowButton : MonoBehaviour
{
	public bool _left;
	private bool _registered = false;

	void Update(){


		if(!_registered){
			_registered = true;
			ArrowController.Instance.Register(this.gameObject);
		}
		if (Input.touchCount == 0) {
			Enable(false);
		} else {
			foreach (Touch t in Input.touches) {
				
				// Each touch that misses writes false and a hit writes true and stops the loop, so
				// the flag ends true only when some live touch lies inside the button.
				if(t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled && Contains(t.position)){
					Enable(true);
					break;
				}else{
					Enable(false);
				}
			}
		}
	
	}

	private void Enable(bool state){
		if (_left) {
			ArrowController.Instance.TouchLeft = state;
		} else {
			ArrowController.Instance.TouchRight = state;
		}
	}

	private bool Contains(Vector2 position){
		Rect rect = new Rect();
		
		// The hit area is 1.5 times the sprite size, centred on the button's screen point; e.g. a
		// 100 by 80 sprite accepts touches in a 150 by 120 rectangle.
		rect.width = GetComponent<UISprite>().width*1.5f;
		rect.height  = GetComponent<UISprite>().height*1.5f;
		rect.x = UICamera.mainCamera.WorldToScreenPoint(transform.position).x - rect.width/2;
		rect.y = UICamera.mainCamera.WorldToScreenPoint(transform.position).y - rect.height /2;

		return rect.Contains(position);
	}
}
