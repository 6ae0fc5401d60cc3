using UnityEngine;

/// <summary>
/// Plays the door's "hit" animation trigger on demand.
/// </summary>
public class AnimateDoor : MonoBehaviour {

	private Animator _anim;

	// Use this for initialization
	void Start () {
		_anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Start must have run first, otherwise _anim is still null here.
	/// </summary>
	public void TriggerHit(){
		_anim.SetTrigger("hit");
	}
}
