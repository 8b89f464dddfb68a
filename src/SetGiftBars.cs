/*
 * Shows up to five power-up bars and gives each active one a screen slot. Each Set...Bar method
 * activates its bar, reserves a slot through TakeSlot and stores the bar type in barids. It then
 * places the bar with SetBarPos and sends the slot number to the bar's "energy" child as
 * "SetDefaults". SetBarResult reverses this, and keys 1 to 5 call the same methods.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SetGiftBars : MonoBehaviour {
	public RectTransform[] bars;

	int barslot = 0;
	/// <summary>
	/// The index is the slot and the value is the bar's index in bars, or -1 when the slot is free;
	/// Start resets every entry to free.
	/// </summary>
	public int[] barids = {-1,-1,-1,-1,-1};
	// Use this for initialization
	void Start () {
		barids = new int[]{-1,-1,-1,-1,-1};
	}
	void Update () {
		if(Input.GetKeyDown("1")){
			SetShieldBar();
		}
		if(Input.GetKeyDown("2")){
			SetNitroBar();
		}
		if(Input.GetKeyDown("3")){
			SetGx2Bar();
		}
		if(Input.GetKeyDown("4")){
			SetDx2Bar();
		}
		if(Input.GetKeyDown("5")){
			SetPlusBar();
		}
	}
	public void SetShieldBar(){
		bars[0].gameObject.SetActive(true);
		// Example: with every slot free, a nitro pick takes slot 0, a shield then takes slot 1,
		// and a second nitro pick gets slot 0 again.
		barslot = TakeSlot(0);
		barids[barslot] = 0;
		SetBarPos();
		bars[0].Find("energy").SendMessage("SetDefaults",barslot);
	}
	public void SetNitroBar(){
		bars[1].gameObject.SetActive(true);
		barslot = TakeSlot(1);
		barids[barslot] = 1;
		SetBarPos();
		bars[1].Find("energy").SendMessage("SetDefaults",barslot);
	}
	public void SetGx2Bar(){
		bars[2].gameObject.SetActive(true);
		barslot = TakeSlot(2);
		barids[barslot] = 2;
		SetBarPos();
		bars[2].Find("energy").SendMessage("SetDefaults",barslot);
	}
	public void SetDx2Bar(){
		bars[3].gameObject.SetActive(true);
		barslot = TakeSlot(3);
		barids[barslot] = 3;
		SetBarPos();
		bars[3].Find("energy").SendMessage("SetDefaults",barslot);
	}
	public void SetPlusBar(){
		// The fifth bar takes no slot; it only receives "SetTakedPower", which SetPlusBar handles
		// by hiding its energy image.
		bars[4].gameObject.SendMessage("SetTakedPower");
	}
	/// <summary>
	/// A bar picked again keeps its slot; a new one takes the first free slot, marked -1.
	/// </summary>
	int TakeSlot(int typ){
		int slot = System.Array.IndexOf(barids,typ);
		return slot < 0 ? System.Array.IndexOf(barids,-1) : slot;
	}
	/// <summary>
	/// Only slots 0 and 1 have positions set here.
	/// </summary>
	void SetBarPos(){
		switch(barslot){
		case 0:
			bars[barids[barslot]].anchoredPosition = new Vector2(242,-152);
			break;
		case 1:
			bars[barids[barslot]].anchoredPosition = new Vector2(320,-240);
			break;
		}
	}
	/// <summary>
	/// The bar type is read from barids before the slot is marked free.
	/// </summary>
	public void SetBarResult(int slot){
		bars[barids[slot]].gameObject.SetActive(false);
		if(barids[slot] == 0){
			// Types 0 and 2 notify the main camera and types 1 and 3 notify its root; type 4 sends
			// nothing.
			Camera.main.SendMessage("NotShibox");
		}else if(barids[slot] == 2){
			Camera.main.SendMessage("NotGx2");
		}else if(barids[slot] == 3){
			Camera.main.transform.root.SendMessage("NotDx2");
		}else if(barids[slot] == 1){
			Camera.main.transform.root.SendMessage("NotNitro");
		}
		barids[slot] = -1;
	}
}
