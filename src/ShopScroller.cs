/*
 * Scrolls a shop canvas vertically by touch, with eased motion. Dragging adds three times the
 * finger's vertical movement to vers, the distance still to travel. Each frame the canvas moves
 * vers/rate and that amount is taken off vers, until vers is 8 or less. On release, rate doubles
 * and vers is reset to pull the canvas back between 64 and 600.
 */
using UnityEngine;

public class ShopScroller : MonoBehaviour {
	public RectTransform canvas;
	public RectTransform mymny;
	private float vers;
	private int statetype;
	private int scrollstate;
	private float rate;
	private Vector2 current = new Vector2(0,0);

	void Start () {
		scrollstate = 1;
	}
	void Awake(){
		mymny.SendMessage("SetUi");
	}
	void Update () {
		if(Input.touchCount > 0){
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Began) {
				statetype = 1;
				rate = 8;
			}else if(Input.GetTouch(0).phase == TouchPhase.Moved){
				vers += Input.GetTouch(0).deltaPosition.y*3;
			}else if(Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled){
				rate = 16;
				statetype = -1;
			}
		}
		if(statetype == -1){
			if(canvas.anchoredPosition.y > 600){
				vers = -(canvas.anchoredPosition.y-600);
			}else if(canvas.anchoredPosition.y < 64){
				vers = -(canvas.anchoredPosition.y-64);
			}
		}
		if(Mathf.Abs(vers) > 8){
			// Example: vers 80 at rate 16 moves the canvas 5 units and leaves 75; no step is taken
			// past -512 or 960.
			current.y = vers/rate;
			vers -= vers/rate;
			if(current.y < 0){
				if(canvas.anchoredPosition.y > -512){
					canvas.anchoredPosition += current;
				}
			}else if(current.y > 0){
				if(canvas.anchoredPosition.y < 960){
					canvas.anchoredPosition += current;
				}
			}
		}
	}
}
