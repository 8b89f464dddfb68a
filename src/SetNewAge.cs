/*
 * Runs a 128-frame prestige reveal: a hit sound and the saved prestige sprite at the start, lines
 * and text after 16 frames, then "GetPresOfCom" to the manager and hiding itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetNewAge : MonoBehaviour {
	public Transform manager;
	public Transform liness;
	public RectTransform text;
	public Image pimge;
	public AudioSource hit;

	private int times;
	void Start () {
		times = 128;
		hit.Play();
		int typs = PlayerPrefs.GetInt("pregtype");
		pimge.sprite = Resources.Load<Sprite>("textures/prestige/"+typs);
	}
	
	void Update () {
		if(times > 0){
			times--;
			if(times == 112){
				liness.gameObject.SetActive(true);
				text.gameObject.SetActive(true);
			}
			if(times == 0){
				manager.SendMessage("GetPresOfCom");
				gameObject.SetActive(false);
			}
		}
	}
}
