/*
 * Refreshes the shop's money text once, when the scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPackManager : MonoBehaviour {
	public Text mymny;
	void Start () {
		mymny.SendMessage("SetUi");
	}
}
