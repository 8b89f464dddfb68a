/*
 * Reactivates every direct child of this object when AgainActive is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetNewActive : MonoBehaviour {

	public void AgainActive(){
		foreach(Transform child in transform){
			child.gameObject.SetActive(true);
		}
	}
}
