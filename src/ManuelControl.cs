/*
 * Empty component: its Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ManuelControl : MonoBehaviour {
	
	void Start () {
	
	}
	
	 void Update() {
    }
}
