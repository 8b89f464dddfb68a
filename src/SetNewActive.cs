using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reactivates every direct child of this object.
/// </summary>
public class SetNewActive : MonoBehaviour {

	public void AgainActive(){
		foreach(Transform chils in transform){
			chils.gameObject.SetActive(true);
		}
	}
}
