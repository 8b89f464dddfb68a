/*
 * Turns touches into flight input for the player's craft: a virtual stick drawn by the joy
 * RectTransform, plus a half button and a fire button on the right edge of the screen. Update
 * reads touches only while playstate is 1, reached after a countdown or directly when the
 * countdown is skipped. Each finger's role is kept in preId1 and preId2, held buttons in halfId
 * and fireId, and stick axes in xstate and ystate; results reach the plane object by SendMessage.
 * A first-run tutorial, flagged by PlayerPrefs dotuto, limits which inputs count and reports
 * progress to tutoman.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class JoyMover : MonoBehaviour {
 
	public RectTransform tutoman = null; //튜토리얼 가이드
	public RectTransform tutook = null;  //튜토리얼 완료 보기
	Transform craft = null;
	Transform plane = null;
	public RectTransform joy = null;
	public Text countdown = null; // 카운트운다운 표시
	/// <summary>
	/// Number the countdown shows next; see SetCountdown.
	/// </summary>
	int counternum;
	int downtimer; //초당 60프레임 카운트의 1초의 의미를 만들기까지의 갱신 프레임을 세는수
	/// <summary>
	/// first is the stick's rest position; current is where it has been dragged, kept near
	/// Screen.width/20 of first on each axis.
	/// </summary>
	Vector2 first;
	Vector2 current;
	/// <summary>
	/// Axis states: 1 means the axis is being steered, -1 means it is springing back to rest, 0
	/// means idle and free to be claimed by the next drag.
	/// </summary>
	int xstate = 0;
	int ystate = 0;
	int playstate = 0;
    /// <summary>
    /// Set to the sign of the last drag of more than 2 on each axis.
    /// </summary>
    int xdir;
    float xspe = 0;
    int ydir;
    float yspe = 0;
	/// <summary>
	/// Holds 1 or 2, the touch holding that button, or 0 once released; fireId below works the same
	/// way.
	/// </summary>
	int halfId = 0;  //빙그르르
	int fireId = 0;  //발사
	int dotuto;  // 0이면 처음 사용자.
	int tutostate = 0;  // -1: 플레이어가 선택하기 전이므로 맨 처음상태.
	                    // -2: 비행 튜토리얼   // -3: clock, -4: fire 튜토
	int preId1 = 0;
	int preId2 = 0;
	int tudirect = 0;


	void Start () {
		first = joy.anchoredPosition;
		current = first;  
		playstate = -1;  // -1: 정지,  0: 카운트다운 초기,  1: 비행을 위한 마우스 입력 대기
	}

	/// <summary>
	/// Runs before Start, so the tutorial state is settled before the first frame.
	/// </summary>
	private void Awake() {
		dotuto = PlayerPrefs.GetInt("dotuto");
		SetTutoManager();
	}


	void Update () {
		if (playstate == 0) {
			// Each countdown step lasts downtimer frames, 32 as set in SetCountdown.
			downtimer--; 
			if (downtimer <= 0) {
				SetCountdown();
			}
		}
		if (playstate == 1) {
			if (Input.touchCount == 1) {
				if (Input.GetTouch(0).phase == TouchPhase.Began) {
					// Half button zone: the right sixth of the screen, between a quarter and a
					// half of its height measured from the bottom.
					if (Input.GetTouch(0).position.x > Screen.width-(Screen.width/6)
					&& Input.GetTouch(0).position.x < Screen.width
					&& Input.GetTouch(0).position.y > Screen.height/4 
					&& Input.GetTouch(0).position.y < Screen.height/2 ) {
						// Button presses count only after the tutorial or during the tutorial step
						// that teaches them.
						if (tutostate >= 0 || tutostate == -3) {
							plane.SendMessage("PressedHalf");  //빙그르르
							halfId = 1;
							preId1 = 1;
							// Pressing half makes the horizontal axis spring back.
							xstate=-1;
							if (tutostate == -3) {
								tutoman.SendMessage("TutoFeed", 5);    // 5번: 빙그르르 튜토
								// Finishing the half step moves the tutorial into its steering
								// state and springs both axes back.
								tutostate = -2;
								ystate = xstate = -1;
							}
						}
					} else {
                        // Fire zone: the same right sixth, lowest quarter of the height.
                        if (Input.GetTouch(0).position.x > Screen.width-(Screen.width/6)
					    && Input.GetTouch(0).position.x < Screen.width
					    && Input.GetTouch(0).position.y > 0
					    && Input.GetTouch(0).position.y < Screen.height/4 ) {
						    if (tutostate >= 0 || tutostate == -4) {
							    plane.SendMessage("PressedFire");   //발사
							    fireId = 1;
							    preId1 = 2;
							    // The fire step reports progress but leaves tutostate at -4.
							    if (tutostate == -4) {
								    tutoman.SendMessage("TutoFeed", 6);  // 6번: 대포 발사 튜토
							    }
						    }
						}
					}
				}
				// Only a finger that began away from both buttons, or whose press was ignored,
				// steers.
				if (preId1 == 0) {
              					   if (Input.GetTouch(0).phase == TouchPhase.Moved) {
                              			// Get movement of the finger since last frame
           						    float dx = Input.GetTouch(0).deltaPosition.x * 4;
   	   						        float dy = Input.GetTouch(0).deltaPosition.y * 4;
      							    xspe = dx; yspe = dy;
	    							// An axis is claimed only from the lower-left quarter of the
	    							// screen and only when it leads the other by more than 2, e.g.
	    							// dx 10 and dy 5 claims x; claiming one axis makes the other
	    							// spring back.
	    							if (xstate == 0 && Mathf.Abs(dx) > Mathf.Abs(dy)+2 
	    							&& Input.GetTouch(0).position.x < Screen.width/2 
	    							&& Input.GetTouch(0).position.y < Screen.height/2) { xstate = 1; ystate = -1; }
	    							if (xstate == 1 && Mathf.Abs(dx) > 2 ) {
	    								xdir = 1; 
                                        if (dx<0) xdir = -1;
                                        // The offset stops growing once it is Screen.width/20 from
                                        // rest; the check comes before the step is added, so the
                                        // last step can pass it.
                                        if ((dx>0 && current.x - first.x < Screen.width/20 ) || (dx<0 && first.x-current.x < Screen.width/20) ) current.x+=dx;
	    							}
	    							if (ystate == 0 && Mathf.Abs(dy) > Mathf.Abs(dx)+2 
	    							&& Input.GetTouch(0).position.x < Screen.width/2 
	    							&& Input.GetTouch(0).position.y < Screen.height/2) { ystate = 1; xstate = -1; }
	    							if (ystate == 1 && Mathf.Abs(dy) > 2 ) {
	    								ydir = 1; 
                                        if (dy<0) ydir = -1;
                                        // Same width-based limit as the horizontal axis.
                                        if ((dy>0 && current.y - first.y < Screen.width/20 ) || (dy<0 && first.y-current.y < Screen.width/20) ) current.y+=dy;
	    							}
							}
				}
					// Lifting a button finger sends that button's release message.
					if (Input.GetTouch(0).phase == TouchPhase.Ended) {
						if (preId1 == 1) { // half
							if (halfId > 0) {
								plane.SendMessage("HalfReRotate");
								halfId = 0;
							}
						} else if (preId1 == 2) { // fire
							if (fireId > 0) {
							    plane.SendMessage("NoFire");
							    fireId = 0;
						    }
					    } else {
						    // Lifting a steering finger makes both axes spring back.
						    xstate = -1; ystate=-1;
						}
						preId1 = 0;
					}
			}
	 		// With two fingers the second touch gets the same button and steering handling; the
	 		// first finger steers only if the second is not steering.
	 		if (Input.touchCount == 2) {
	 			if (Input.GetTouch(1).phase == TouchPhase.Began) {
	 				if (Input.GetTouch(1).position.x > Screen.width-(Screen.width/6)
					&& Input.GetTouch(1).position.x < Screen.width
					&& Input.GetTouch(1).position.y > Screen.height/4 
					&& Input.GetTouch(1).position.y < Screen.height/2 ) {
						if (tutostate >= 0 || tutostate == -3) {
							plane.SendMessage("PressedHalf");  //빙그르르
							halfId = 2;
							preId2 = 1;
							xstate=-1;
							if (tutostate == -3) {
								tutoman.SendMessage("TutoFeed", 5);    // 5번: 빙그르르 튜토
								tutostate = -2;
								ystate = xstate = -1;
							}
						}
	 				} else {
                        if (Input.GetTouch(1).position.x > Screen.width-(Screen.width/6)
					    && Input.GetTouch(1).position.x < Screen.width
					    && Input.GetTouch(1).position.y > 0
					    && Input.GetTouch(1).position.y < Screen.height/4 ) {
						    if (tutostate >= 0 || tutostate == -4) {
							    plane.SendMessage("PressedFire");   //발사
							    fireId = 2;
							    preId2 = 2;
							    if (tutostate == -4) {
								    tutoman.SendMessage("TutoFeed", 6);  // 6번: 발사 튜토
							    }
						    }
						}
					}
				}
				// If both fingers began away from the buttons, only the second one steers.
				if (preId2 == 0) {
              					   if (Input.GetTouch(1).phase == TouchPhase.Moved) {
                              			// Get movement of the finger since last frame
           							float dx = Input.GetTouch(1).deltaPosition.x * 4;
	   							    float dy = Input.GetTouch(1).deltaPosition.y * 4;
      							    xspe = dx; yspe = dy;
	    							if (xstate == 0 && Mathf.Abs(dx) > Mathf.Abs(dy)+2 
	    							&& Input.GetTouch(1).position.x < Screen.width/2 
	    							&& Input.GetTouch(1).position.y < Screen.height/2) { xstate = 1; ystate = -1; }
	    							if (xstate == 1 && Mathf.Abs(dx) > 2 ) {
	    								xdir = 1; 
                                        if (dx<0) xdir = -1;
                                        if ((dx>0 && current.x - first.x < Screen.width/20 ) || (dx<0 && first.x-current.x < Screen.width/20) ) current.x+=dx;
	    							}
	    							if (ystate == 0 && Mathf.Abs(dy) > Mathf.Abs(dx)+2 
	    							&& Input.GetTouch(1).position.x < Screen.width/2 
	    							&& Input.GetTouch(1).position.y < Screen.height/2) { ystate = 1; xstate = -1; }
	    							if (ystate == 1 && Mathf.Abs(dy) > 2 ) {
	    								ydir = 1; 
                                        if (dy<0) ydir = -1;
                                        if ((dy>0 && current.y - first.y < Screen.width/20 ) || (dy<0 && first.y-current.y < Screen.width/20) ) current.y+=dy;
	    							}
							    }
				} else if (preId1 == 0) {
              					   if (Input.GetTouch(0).phase == TouchPhase.Moved) {
                              			// Get movement of the finger since last frame
           							float dx = Input.GetTouch(0).deltaPosition.x * 4;
	   							    float dy = Input.GetTouch(0).deltaPosition.y * 4;
      							    xspe = dx; yspe = dy;
	    							if (xstate == 0 && Mathf.Abs(dx) > Mathf.Abs(dy)+2 
	    							&& Input.GetTouch(0).position.x < Screen.width/2 
	    							&& Input.GetTouch(0).position.y < Screen.height/2) { xstate = 1; ystate = -1; }
	    							if (xstate == 1 && Mathf.Abs(dx) > 2 ) {
	    								xdir = 1; 
                                        if (dx<0) xdir = -1;
                                        if ((dx>0 && current.x - first.x < Screen.width/20 ) || (dx<0 && first.x-current.x < Screen.width/20) ) current.x+=dx;
	    							}
	    							if (ystate == 0 && Mathf.Abs(dy) > Mathf.Abs(dx)+2 
	    							&& Input.GetTouch(0).position.x < Screen.width/2 
	    							&& Input.GetTouch(0).position.y < Screen.height/2) { ystate = 1; xstate = -1; }
	    							if (ystate == 1 && Mathf.Abs(dy) > 2 ) {
	    								ydir = 1; 
                                        if (dy<0) ydir = -1;
                                        if ((dy>0 && current.y - first.y < Screen.width/20 ) || (dy<0 && first.y-current.y < Screen.width/20) ) current.y+=dy;
	    							}
							    }
				}

			   // Releasing the second finger clears its role, leaving the first finger's role as
			   // it was.
			   if (Input.GetTouch(1).phase == TouchPhase.Ended) {
						if (preId2 == 1) { // half
							if (halfId > 0) {
								plane.SendMessage("HalfReRotate");
								halfId = 0;
							}
						} else if (preId2 == 2) { // fire
							if (fireId > 0) {
							    plane.SendMessage("NoFire");
							    fireId = 0;
						    }
					    } else {
						    xstate = -1; ystate=-1;
						}
						preId2 = 0;
				}
				if (Input.GetTouch(0).phase == TouchPhase.Ended) {
						if (preId1 == 1) { // half
							if (halfId > 0) {
								plane.SendMessage("HalfReRotate");
								halfId = 0;
							}
						} else if (preId1 == 2) { // fire
							if (fireId > 0) {
							    plane.SendMessage("NoFire");
							    fireId = 0;
						    }
					    } else {
						    xstate = -1; ystate=-1;
						}
						// When the first finger lifts, the second becomes touch 0 on the next
						// frame, so its role moves into preId1.
						preId1 = preId2;
						preId2 = 0;
				}
			}
			// The stick moves only once the tutorial is done or while it teaches steering.
			if (tutostate >= 0 || tutostate == -2) {
			if (ystate == 1) {
				joy.anchoredPosition = current;
				float dy = first.y-current.y;
				// Pitch input goes out only past 16 pixels of offset and not while the half button
				// is held; dy is positive when the stick sits below rest.
				if (Mathf.Abs(dy) > 16 && halfId < 1) plane.SendMessage("VerticalMoves", dy); //원심력 pitch
				if (tutostate == -2) { // 비행 튜토리얼 stage 2 진행. 조그 스틱 위아래 완료화면 보기
					if (tudirect == 4 && dy > 32) tutoman.SendMessage("TutoFeed", 3);
					else if (tudirect == -4 && dy < -32) tutoman.SendMessage("TutoFeed", 4);
				}
			} else if (ystate == -1) {
				if (Mathf.Abs(current.y - first.y) > 1) {
				    // Springs back by a quarter of the remaining gap per frame, e.g. 40, then 30,
				    // then 22.5, until within 1 pixel, then frees the axis.
				    float fromy = (first.y-current.y)/ 4;
				    joy.anchoredPosition += new Vector2(0,fromy);
				    current = joy.anchoredPosition; 
				} else {
					ystate = 0;
				}
			}
			if (xstate == 1) {
				joy.anchoredPosition = current;
				float dx = first.x-current.x;
				// Yaw input needs only more than 1 pixel of offset; dx is positive when the stick
				// sits left of rest.
				if (Mathf.Abs(dx) > 1 && halfId < 1) plane.SendMessage("HorizontalMoves", dx); //원심력 yaw
				if (tutostate == -2) { // 비행 튜토리얼 stage 1 진행. 조그 스틱 좌우 완료화면 보기
					// toleft (tudirect 3) reports feed 2 once the stick is more than 32 left of
					// rest; toright reports feed 1.
					if (tudirect == 3 && dx > 32) tutoman.SendMessage("TutoFeed", 2);
					else if (tudirect == -3 && dx < -32) tutoman.SendMessage("TutoFeed", 1);
				}
			} else if (xstate == -1) {
				if (Mathf.Abs(current.x - first.x) > 1) {
				    float fromx = (first.x-current.x)/ 4;
				    joy.anchoredPosition += new Vector2(fromx,0);
				    current = joy.anchoredPosition;
				} else {
				     xstate = 0; 
				}
			}
			}
		}
	}
	/// <summary>
	/// Releases any held button, whichever touch index is given; both cases do the same thing.
	/// </summary>
	void SetCanceledFinger (int fid) {
		switch (fid) {
			case 0:
			    if (halfId > 0) {
				    plane.SendMessage("HalfReRotate");
				    halfId = 0;
			    }
			    if (fireId  > 0) {
				    plane.SendMessage("NoFire");
				    fireId = 0;
			    }
				break;
			case 1:
			    if (halfId  > 0) {
				    plane.SendMessage("HalfReRotate");
				    halfId = 0;
			    }
			    if (fireId  > 0) {
				    plane.SendMessage("NoFire");
				    fireId = 0;
			    }
				break;
		}
	}
	/// <summary>
	/// Trace from SetGoon: counternum 3 shows 3, then 2, then 1, 32 frames apart; the fourth call
	/// writes 0, drops below zero and hides the text at once, starts play and tells the camera's
	/// parent SetGoState.
	/// </summary>
	void SetCountdown () {
		countdown.text = string.Empty + counternum;
		counternum--;
		downtimer = 32;
		if (counternum < 0) {
			countdown.gameObject.SetActive(false);
			playstate = 1;
			Camera.main.transform.parent.SendMessage("SetGoState");
		}
	}
	/// <summary>
	/// Only a returning player starts flying here; a first-run player waits for the tutorial.
	/// </summary>
	public void SetFirstState () {
		if (dotuto != 0) {
			Camera.main.transform.parent.SendMessage("SetGoState");
			playstate = 1;
		}
	}
	/// <summary>
	/// plane starts null, so this has to run before any input or button call reaches the plane.
	/// </summary>
	public void SetAirCraft () {
		plane = Camera.main.transform.parent.Find("plane").Find("craft");
		craft = plane.Find("craft");
	}
	public void SetPaused() {
		playstate = -1;
	}
	public void SetGoon() {
		// playstate is set after SetCountdown so the first number appears at once.
		countdown.gameObject.SetActive(true);
		counternum = 3;
		SetCountdown();
		playstate = 0;
	}
	public void SendFused () {
		plane.SendMessage("SendFusion");
	}
	/// <summary>
	/// Recentres the stick before each tutorial step; an unknown type keeps the current tutostate
	/// but is still passed to tutoman.
	/// </summary>
	public void TutoSet (string type) {
		xstate = ystate = 0;
		joy.anchoredPosition = first;
		current = joy.anchoredPosition;
		if (type.Equals("toleft") || type.Equals("toright") || type.Equals("todown") || type.Equals("toup")) {
 	     	tutostate = -2;
			if (type.Equals("toleft")) tudirect = 3;
			else if (type.Equals("toright")) tudirect = -3;
			else if (type.Equals("todown")) tudirect = 4;
			else if (type.Equals("toup")) tudirect = -4;
		} else if (type.Equals("tohalf")) {
 	     	tutostate = -3; 
 	     } else if (type.Equals("tohit")) {
 	     	tutostate = -4;
 	     }

 	     if (tutoman != null) tutoman.SendMessage("SetMan", type);
	}
	/// <summary>
	/// Ends the tutorial for good and restarts through the countdown; tutoman and tutook have to
	/// still exist when this runs.
	/// </summary>
	public void Tutook () {
		PlayerPrefs.SetInt("dotuto", 1);
		Destroy(tutoman.gameObject);
		Destroy(tutook.gameObject);
		dotuto = 1;
		tutostate = 0;
		plane.SendMessage("NoFire");
		SetGoon();
		ystate = xstate = -1;
	}
	void SetTutoManager() {
		// A first-run player starts at tutostate -1, where no input reaches the plane until
		// TutoSet picks a step.
		if (dotuto == 0) {
			tutostate = -1;
			tutoman.gameObject.SetActive(true);
		} else {
			if (tutoman != null) Destroy(tutoman.gameObject);
			if (tutook != null) Destroy(tutook.gameObject);
		}
	}
	/// <summary>
	/// Starts flying at once, with no countdown.
	/// </summary>
	public void GoForTuto () {
		playstate = 1;
		Camera.main.transform.parent.SendMessage("SetGoState");
	}
	public void TuFailed () {
		tutoman.SendMessage("SetToFailed");
	}
}
