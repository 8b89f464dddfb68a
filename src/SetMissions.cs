/*
 * Builds a map of sixty mission nodes and marks progress from the "missionid" preference. Start
 * first clones nodes 5 to 10 into nodes 11 to 59, so the later lookups by name can find them. It
 * then enables animators near the current mission and paints finished nodes and the current one.
 * It parks a hidden arrow on the current node and removes gifts already passed, and Update shows
 * the arrow 90 frames later.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetMissions : MonoBehaviour {
	public Sprite selected;

	private RectTransform arrow;
	/// <summary>
	/// Frames left before the arrow appears; 0 means nothing is pending.
	/// </summary>
	private int time;
	// Use this for initialization
	void Start () {
		CreateMissions();
		SetFocusMission();
	}

	void Update () {
		if(time > 0){
			time--;
			if(time == 0){
				arrow.gameObject.SetActive(true);
				arrow.SendMessage("FirstPos");
			}
		}
	}
	void CreateMissions(){
		int gid = 5;
		int mci = 11;
		int x,y;
		RectTransform outs;
		RectTransform copy;
		Text txts;
		for(y = 0; y < 9; y++){
			for(x = 0; x < 6; x++){
				// Row y copies templates 5 to 10 and shifts each copy 960 units right per row, so
				// node 11 sits one screen right of node 5 and node 17 sits two screens right.
				outs = (RectTransform)transform.Find(string.Empty+(gid+x));
				copy = Instantiate(outs);
				// Names run from 11 to 59, while each label shows its node name plus one.
				copy.name = string.Empty+(11+(y*6+x));
				copy.parent = outs.parent;
				copy.anchoredPosition = new Vector2(outs.anchoredPosition.x+960*(y+1),outs.anchoredPosition.y);
				txts = copy.Find("Text").gameObject.GetComponent<Text>();
				txts.text = string.Empty+(12+(y*6+x));
				mci++;
				// mci counts up from 11, so the 49th clone, node 59, brings it to 60; that clone
				// is the first one in the ninth and last row.
				if(mci >= 60){
					break;
				}
			}
		}
		SetMissionAnim();
	}
	void SetMissionAnim(){
		int i = PlayerPrefs.GetInt("missionid");
		int x,g;
		RectTransform outs;
		Animator anim;
		// Animates the first eight nodes early on, otherwise nine nodes from missionid-5 up to
		// missionid+3, stopping at the last node, 59.
		if(i < 5){
			for(x = 0; x < 8; x++){
				outs = (RectTransform)transform.Find(string.Empty+x);
				anim = outs.gameObject.GetComponent<Animator>();
				anim.enabled = true;
			}
		}else{
			g = -5;
			for(x = 0; x < 9 && i+g < 60; x++){
				outs = (RectTransform)transform.Find(string.Empty+(i+g));
				anim = outs.gameObject.GetComponent<Animator>();
				anim.enabled = true;
				g++;
			}
		}
	}
	void SetFocusMission(){
		int i = PlayerPrefs.GetInt("missionid");
		// Past the last mission the last node, 59, stays the current one.
		RectTransform outs = (RectTransform)transform.Find(string.Empty+Mathf.Min(i,59));
		Image images;
		images = outs.gameObject.GetComponent<Image>();
		images.sprite = selected;
		arrow = (RectTransform)transform.Find("arrow");
		arrow.parent = outs;
		arrow.anchoredPosition = new Vector2(0,48);
		arrow.gameObject.SetActive(false);
		Button button;
		button = outs.gameObject.GetComponent<Button>();
		button.enabled = true;
		time = 90;
		int x;
		for(x = 0; x < i; x++){
			outs = (RectTransform)transform.Find(string.Empty+x);
			images = outs.gameObject.GetComponent<Image>();
			images.sprite = selected;
		}
		GiftControll();
	}
	void GiftControll(){
		int i = PlayerPrefs.GetInt("missionid");
		if(i > 4){
			// Each gift is removed once missionid passes its threshold; for example, missionid 13
			// removes gift0 and gift1.
			Destroy(transform.Find("gift0").gameObject);
		}
		if(i > 12){
			Destroy(transform.Find("gift1").gameObject);
		}
		if(i > 21){
			Destroy(transform.Find("gift2").gameObject);
		}
		if(i > 37){
			Destroy(transform.Find("gift3").gameObject);
		}
		if(i > 47){
			Destroy(transform.Find("gift4").gameObject);
		}
		if(i > 59){
			Destroy(transform.Find("gift6").gameObject);
		}
	}
}
