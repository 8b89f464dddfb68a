/*
 * Drives a practice tutorial as a timed state machine. SetTuText shows a prompt and may set feed,
 * the state to run next, and timer, a frame countdown that Update advances. "Practice Starting"
 * hands control to the joystick after 128 frames. SetMan then maps step names sent by other
 * objects to prompts 0 to 5. A failure restarts the run, while "toend" leads through "Practice
 * Completed" and "Level Starting" to a "Tutook" message for the joystick.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutoManager : MonoBehaviour {
	public Transform mine;
	public RectTransform joy;
	public Image homage;
	public Image touch;
	public Image scroll;
	public Text[] txt;
	private int timer;
	/// <summary>
	/// The state acted on when timer reaches zero.
	/// </summary>
	private int feed;
	// Use this for initialization
	void Start () {
		SetTuText(-1);
	}
	
	// Update is called once per frame
	void Update () {
		if(timer > 0){
			timer--;
			if(feed == -1){
				if(timer == 0){
					SetTuText(-3);
				}
			}else if(feed == -11){
				if(timer == 0){
					Camera.main.transform.parent.SendMessage("ToReset");
					SetTuText(-1);
				}
			}else if(feed == -12){
				if(timer == 0){
					SetTuText(-5);
				}
			}else if(feed == 6){
				if(timer == 0){
					SetTuText(-2);
				}
			}else if(feed == -2){
				if(timer == 0){
					joy.SendMessage("Tutook");
				}
			}else{
				if(timer == 0){
					SetTuText(feed);
				}
			}
		}
	}
	public void SetToFailed(){
		SetTuText(-4);
	}
	public void SetMan(string str){
		if(str.Equals("todown")){
			SetTuText(2);
		}else if(str.Equals("toup")){
			SetTuText(3);
		}else if(str.Equals("toright")){
			SetTuText(0);
		}else if(str.Equals("tohalf")){
			SetTuText(4);
		}else if(str.Equals("toleft")){
			SetTuText(1);
		}else if(str.Equals("tohit")){
			SetTuText(5);
		}else if(str.Equals("toend")){
			SetTuText(-2);
		}
	}
	public void TutoFeed(int type){
		scroll.gameObject.SetActive(false);
		touch.gameObject.SetActive(false);
		Camera.main.SendMessage("ToFeedback");
		homage.SendMessage("SetHomogo");
	}
	void SetTuText(int tid){
		switch(tid){
		// Prompts 0 to 5 leave feed and timer unchanged, so the tutorial waits for the next SetMan
		// or SetToFailed call.
		case 0:
			txt[0].text = txt[1].text ="Scroll Right";
			touch.gameObject.SetActive(false);
			scroll.gameObject.SetActive(true);
			scroll.SendMessage("TutoId","toright");
			homage.gameObject.SetActive(true);
			homage.SendMessage("SetHomAnim",tid);
			break;
		case 1:
			txt[0].text = txt[1].text ="Scroll Left";
			touch.gameObject.SetActive(false);
			scroll.gameObject.SetActive(true);
			scroll.SendMessage("TutoId","toleft");
			homage.gameObject.SetActive(true);
			homage.SendMessage("SetHomAnim",tid);
			break;
		case 2:
			txt[0].text = txt[1].text ="Scroll Down";
			touch.gameObject.SetActive(false);
			scroll.gameObject.SetActive(true);
			scroll.SendMessage("TutoId","todown");
			homage.gameObject.SetActive(true);
			homage.SendMessage("SetHomAnim",tid);
			break;
		case 3:
			txt[0].text = txt[1].text ="Scroll Up";
			touch.gameObject.SetActive(false);
			scroll.gameObject.SetActive(true);
			scroll.SendMessage("TutoId","toup");
			homage.gameObject.SetActive(true);
			homage.SendMessage("SetHomAnim",tid);
			break;
		case 4:
			txt[0].text = txt[1].text ="Touch Side";
			scroll.gameObject.SetActive(false);
			touch.gameObject.SetActive(true);
			touch.SendMessage("TutoId","tohalf");
			homage.gameObject.SetActive(true);
			homage.SendMessage("SetHomAnim",tid);
			break;
		case 5:
			txt[0].text = txt[1].text ="Touch Fire";
			scroll.gameObject.SetActive(false);
			touch.gameObject.SetActive(true);
			touch.SendMessage("TutoId","tohit");
			homage.gameObject.SetActive(true);
			homage.SendMessage("SetHomAnim",tid);
			// The hit prompt also activates mine.
			mine.gameObject.SetActive(true);
			break;
		case -1:
			txt[0].text = txt[1].text = "Practice Starting...";
			scroll.gameObject.SetActive(false);
			touch.gameObject.SetActive(false);
			feed = -1;
			timer = 128;
			break;
		case -2:
			// Shows txt[0] again, since the -3 state hid it when practice began.
			txt[0].gameObject.SetActive(true);
			txt[0].text = txt[1].text = "Practice Completed...";
			feed = -12;
			timer = 80;
			break;
		case -5:
			txt[0].text = txt[1].text = "Level Starting...";
			feed = -2;
			timer = 80;
			break;
		case -3:
			txt[0].gameObject.SetActive(false);
			feed = -9; //empty id
			// A timer of -1 keeps Update idle until another SetTuText call sets a new countdown.
			timer = -1;
			joy.SendMessage("GoForTuto");
			break;
		case -4:
			txt[0].gameObject.SetActive(true);
			txt[0].text = txt[1].text = "Practice Failed...";
			// After 128 frames, Update sends "ToReset" to the main camera's parent and restarts
			// the run from -1.
			feed = -11;
			timer = 128;
			break;
		}
	}
}
