/*
 * Shows one of eight craft models, child objects named craft0 to craft7 under this transform, for
 * browsing and buying. Arrow and shortcut calls swap which child is active, then pass the shown
 * index to the main canvas or, when the other canvas is active, to props. The saved choice is kept
 * in PlayerPrefs under crfselid, each craft's ownership flag under cps plus its index, and buying
 * takes from PlayerPrefs money. While scenestate is 1, Update spins the shown model.
 */
using UnityEngine;
using UnityEngine.UI;

public class CraftTurn : MonoBehaviour {

	/// <summary>
	/// Index of the active child; every switch below hides the old child before showing the new
	/// one, so one stays visible.
	/// </summary>
	int craftid = 0; // 0과 7 사이를 지시
	int selectedid; // 선택된 craft 기억
	public Text pricetext;
	public Transform maincanvas;
	public Transform hancanvas;
	public Transform props;
	public RectTransform paybuy;
	int scenestate = 0; // 0이 일반대기이고 1은 넘겨질 때
	int price;
	
	void Start () {
		SetCrfSel();
	}
	/// <summary>
	/// Tells props the saved selection rather than the craft on display.
	/// </summary>
	public void SetReBuy() {
		int id = PlayerPrefs.GetInt("crfselid");
		props.SendMessage("TakeId", id);
	}
	/// <summary>
	/// Only the saved child is switched on here, so the others have to start inactive.
	/// </summary>
	public void SetCrfSel () {
		selectedid = PlayerPrefs.GetInt("crfselid");
		craftid = selectedid;
		transform.FindChild("craft"+ selectedid).gameObject.SetActive(true);
	}
	/// <summary>
	/// Returns the display to the saved craft after browsing away from it.
	/// </summary>
	public void SetNonSelect() {
		if (craftid != selectedid) {
			transform.FindChild("craft"+ craftid).gameObject.SetActive(false);
			craftid = selectedid;

			transform.FindChild("craft"+ craftid).gameObject.SetActive(true);
		}
	}
	
	void Update () {
        if (scenestate == 1) {
         	if (Input.touchCount > 0) {
         		if (Input.GetTouch(0).phase == TouchPhase.Moved) {
         			// Dragging turns the model 1.28 degrees per pixel of horizontal finger
         			// movement, on top of the steady spin below.
         			float dx =  Input.GetTouch(0).deltaPosition.x * 1.28f;
         			transform.localEulerAngles -= new Vector3(0,dx,0);
         		}
         	}
         	// Steady 0.256 degrees every frame, touch or not.
         	transform.localEulerAngles -= new Vector3(0,0.256f,0);
        }
    }

	public void GoRight ()  {
		// Kept within 0 to 7: at either end the index stays put, but the canvas or props is still
		// notified.
		if (craftid < 7) {
			transform.FindChild("craft"+ craftid).gameObject.SetActive(false);
			craftid++;
			transform.FindChild("craft"+ craftid).gameObject.SetActive(true);
		}
		if (maincanvas.active) {
			maincanvas.SendMessage("SetArrowActives", craftid);
		} else if (hancanvas.active) {
			props.SendMessage("TakeId", craftid);
		}
	}
	public void GoLeft ()  {
		if (craftid > 0) {
			transform.FindChild("craft"+ craftid).gameObject.SetActive(false);
			craftid--;
			transform.FindChild("craft"+ craftid).gameObject.SetActive(true);
		}
		if (maincanvas.active) {
			maincanvas.SendMessage("SetArrowActives", craftid);
		} else if (hancanvas.active) {
			props.SendMessage("TakeId", craftid);
		}
	}
	/// <summary>
	/// Jumps straight to craft 0; unlike the arrows, nothing is sent when it is already shown, and
	/// the main canvas is never told.
	/// </summary>
	public void SetFalcons () {
		if (craftid != 0) {
			transform.FindChild("craft"+ craftid).gameObject.SetActive(false);
			craftid = 0;
			transform.FindChild("craft"+ craftid).gameObject.SetActive(true);
			if (hancanvas.active) {
				props.SendMessage("TakeId", craftid);
			}
		}
	}
	public void SetPredators () {
		if (craftid != 4) {
			transform.FindChild("craft"+ craftid).gameObject.SetActive(false);
			craftid = 4;
			transform.FindChild("craft"+ craftid).gameObject.SetActive(true);
			if (hancanvas.active) {
				props.SendMessage("TakeId", craftid);
			}
		}
	}
	public void SetTitans () {
	}
	public void SceneState0 () {
		scenestate = 0;
	}
	public void SceneState1 () {
		scenestate = 1;
	}
	public void ShieldOnClicked () {
	}
	/// <summary>
	/// A cps value of 0 means not owned: if money covers the price it is charged, the craft becomes
	/// the saved selection and ClickedBuy gets the previous selection's id. With too little money
	/// nothing happens; a value of 1 only reports ClickedSelect.
	/// </summary>
	public void TakedCraft () {
		int cp = PlayerPrefs.GetInt("cps" + craftid);
		if ( cp == 0 ) {
			SetPrice();
			int money = PlayerPrefs.GetInt("money");
			if (money >= price) {
				money -= price;
				PlayerPrefs.SetInt("money",money);
				int selid = PlayerPrefs.GetInt("crfselid");
				selectedid = craftid;
				PlayerPrefs.SetInt("crfselid",selectedid);
				pricetext.text = SetIntText(money);
				paybuy.SendMessage("ClickedBuy", selid);
				SetLiness (craftid);
			}
		} else if (cp == 1) {
			paybuy.SendMessage("ClickedSelect", craftid);
		}
	}
	/// <summary>
	/// Craft 0 and any index outside 1 to 7 cost 0.
	/// </summary>
	void SetPrice () {
		switch (craftid) {
			case 1 : price = 5000; break;
			case 2 : price = 10000; break;
			case 3 : price = 25000; break;
			case 4 : price = 40000; break;
			case 5 : price = 50000; break;
			case 6 : price = 80000; break;
			case 7 : price = 100000; break;
			default : price = 0; break;
		}
	}
	/// <summary>
	/// Groups digits with dots: 25000 gives k 25 and "25.000"; 1234567 gives m 1 and "1.234.567"
	/// from the last six and last three characters of the plain string.
	/// </summary>
	string SetIntText (int num) {
		string val = string.Empty;
		string vs = string.Empty + num;
		int m = num / 1000000;
		int k = (num % 1000000) / 1000;
		int g = num % 1000;
		if (m > 0) {
			val += m + "." + vs.Substring((vs.Length-6),3) + "." + vs.Substring((vs.Length-3),3);
		} else if (k > 0) {
				val += k + "." + vs.Substring((vs.Length-3),3);
			} else {
				val += g;
			}
		return val;
	}
	void SetLiness (int crid) {
		// Spawns the gifts/liness resource under the currently shown craft child, offset in local
		// space, and destroys it after one second.
		GameObject effect = Instantiate(Resources.Load("gifts/liness")) as GameObject;
		effect.transform.parent = transform.FindChild("craft" + craftid);
		effect.transform.localPosition = new Vector3 (0,0.32f,2);
		effect.transform.localScale =  new Vector3 (1,1,1);
		Destroy(effect, 1);
	}
}
