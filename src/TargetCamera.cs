/*
 * Eases this object's local height by an offset from SetVerHeight, moving 1/32 of what remains
 * each frame until one unit or less is left. An offset of 64 gives a first step of 2, and no step
 * is taken beyond ±40.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TargetCamera : MonoBehaviour {
	private float verdistance;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Mathf.Abs(verdistance) > 1){
			float verdes = (verdistance/32);
			verdistance -= verdes;
			if(verdistance > 0){
				if(transform.localPosition.y < 40){
					transform.localPosition += new Vector3(0,verdes,0);
				}
			}else{
				if(transform.localPosition.y > -40){
					transform.localPosition += new Vector3(0,verdes,0);
				}
			}
		}
	}
	public void SetVerHeight(float very){
		verdistance = very;
	}
}
