/*
 * Hides the image on the "energy" child when "SetTakedPower" arrives.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetPlusBar : MonoBehaviour {
	public void SetTakedPower(){
		RectTransform rect;
		Image image;
		rect = (RectTransform)transform.Find("energy");
		image = rect.gameObject.GetComponent<Image>();
		image.enabled = false;
	}
}
