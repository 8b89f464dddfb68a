/*
 * Plays the "vibra", "fow" or "refow" state on this object's Animator on request.
 */
using UnityEngine;

public class Vibration : MonoBehaviour {
	private Animator anim;
	void Awake(){
		anim = gameObject.GetComponent<Animator>();
	}
	public void Vibra(){
		anim.Play("vibra");
	}
	public void SetFow(){
		anim.Play("fow");
	}
	public void SetNonFow(){
		anim.Play("refow");
	}
}
