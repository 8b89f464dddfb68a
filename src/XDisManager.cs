/*
 * Runs a four-stage paid upgrade whose bought count is kept in the "xdistime" preference and also
 * indexes the next bar. Start shows the bought bars as full. With four bought, it removes the buy
 * button and first price; otherwise it places the button and price for the next stage. TakedxDis
 * pays, fills the next bar, saves the count and places the button again.
 */
using UnityEngine;
using UnityEngine.UI;

public class XDisManager : MonoBehaviour {
	public AudioSource filing;
	public RectTransform take;
	public Text mymny;
	public RectTransform[] liquids = new RectTransform[4];
	public Text[] prices = new Text[2];
	private int secid;
	private int price;
	// Use this for initialization
	void Start () {
		secid = PlayerPrefs.GetInt("xdistime");
		SetBars();
	}
	void SetBars(){
		int i;
		for(i = 0; i < secid; i++){
			liquids[i].gameObject.SetActive(true);
			liquids[i].SendMessage("FullInBar");
		}
		if(secid == 4){
			Destroy(take.gameObject);
			Destroy(prices[0].gameObject);
		}else{
			SetTakePos();
		}
	}
	void SetTakePos(){
		switch(secid){
		case 1:
			take.anchoredPosition = new Vector2(205,-16);
			break;
		case 2:
			take.anchoredPosition = new Vector2(300,-16);
			break;
		case 3:
			take.anchoredPosition = new Vector2(395,-16);
			break;
		default:
			take.anchoredPosition = new Vector2(110,-16);
			break;
		}
		SetPrices();
	}
	void SetPrices(){
		// Stage 0 costs 1000, 1 costs 2000, 2 costs 5000 and 3 costs 10000; the labels show the
		// same figures with a dot as separator.
		switch(secid){
		case 1:
			prices[0].text = "2.000";
			prices[1].text = "2.000";
			price = 2000;
			break;
		case 2:
			prices[0].text = "5.000";
			prices[1].text = "5.000";
			price = 5000;
			break;
		case 3:
			prices[0].text = "10.000";
			prices[1].text = "10.000";
			price = 10000;
			break;
		default:
			prices[0].text = "1.000";
			prices[1].text = "1.000";
			price = 1000;
			break;
		}
	}
	public void TakedxDis(){
		int money = PlayerPrefs.GetInt("money");
		// Example: 12000 money at stage 3 pays 10000 and keeps 2000, and reaching stage 4 removes
		// the button.
		if(money >= price){
			money-=price;
			PlayerPrefs.SetInt("money",money);
			mymny.SendMessage("SetUi",money);
			liquids[secid].gameObject.SetActive(true);
			liquids[secid].SendMessage("FillInBar");
			filing.Play();
			secid++;
			PlayerPrefs.SetInt("xdistime",secid);
			if(secid == 4){
				Destroy(take.gameObject);
				Destroy(prices[0].gameObject);
			}else{
				SetTakePos();
			}
		}
	}
}
