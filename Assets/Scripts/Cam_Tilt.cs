/*
 * Drives a page-by-page picture book scene: it keeps the current page in nNow and flips pages
 * forward or backward through two coroutines when on-screen buttons or the read-mode objects are
 * tapped. On pages 3, 5 and 7 it also lets the player drag tagged items with the pointer. Each
 * drag is gated by two static flags per item: move_* says the item may be handled, and moving_*
 * says it is still on its way home. On release, movingBack tweens the item home with iTween, and
 * checkMoving clears its moving_* flag when the tween ends. Start and setOrg put these statics
 * back to their first values, which matters because static fields keep their values across scene
 * loads.
 */
using UnityEngine;
using System.Collections;

public class Cam_Tilt : MonoBehaviour {
	/// <summary>
	/// Looping background-music source that Start creates at runtime and fills with audioBgmClip;
	/// BGMOnOff pauses or resumes it.
	/// </summary>
	private AudioSource audioBgmSrc;
	public AudioClip audioBgmClip;

	GameObject SoundObject;
	GameObject BookCover;
	GameObject Title;
	GameObject ReadToMe;
	GameObject ReadItMyself;

	GameObject obj_summ_bskt_up;
	GameObject obj_summ_bskt_down;
	GameObject obj_summ_candy_up;
	GameObject obj_summ_candy_down;
	GameObject obj_summ_lollipop;
	GameObject obj_summ_violin;
	
	/// <summary>
	/// Set once the Android exit dialog has been asked for, so holding Escape over many frames asks
	/// only once; within this class only Start clears it.
	/// </summary>
	public static bool bCallExit = false;
	
	/// <summary>
	/// Per-item permission flags: while an item's flag is false, it is neither dragged nor sent
	/// home on release. Start and setOrg set them all to true.
	/// </summary>
	public static bool move_summ_bskt_up = true;
	public static bool move_summ_bskt_down = true;
	public static bool move_summ_candy_up = true;
	public static bool move_summ_candy_down = true;
	public static bool move_summ_lollipop = true;
	public static bool move_summ_violin = true;

	/// <summary>
	/// Per-item return flags: true from the release that starts the tween home until checkMoving
	/// clears it, so an item can't be grabbed while it is still flying back.
	/// </summary>
	public static bool moving_summ_bskt_up = false;
	public static bool moving_summ_bskt_down = false;
	public static bool moving_summ_candy_up = false;
	public static bool moving_summ_candy_down = false;
	public static bool moving_summ_lollipop = false;
	public static bool moving_summ_violin = false;
	
	GameObject obj_autm_acorn;
	GameObject obj_autm_nut_up;
	GameObject obj_autm_nut_down;
	GameObject obj_autm_cheese;
	GameObject obj_autm_grain;

	public static bool move_autm_acorn = true;
	public static bool move_autm_nut_up = true; 
	public static bool move_autm_nut_down = true;
	public static bool move_autm_cheese = true;
	public static bool move_autm_grain = true;

	public static bool moving_autm_acorn = false;
	public static bool moving_autm_nut_up = false;
	public static bool moving_autm_nut_down = false;
	public static bool moving_autm_cheese = false;
	public static bool moving_autm_grain = false;
	
	GameObject obj_wnt_snow_b;
	GameObject obj_wnt_snow_a;
	GameObject obj_wnt_ant_acorn;
	GameObject obj_wnt_ant_cheese;
	GameObject obj_wnt_ant_muffler;
	GameObject obj_wnt_ant_nut;

	public static bool move_wnt_snow_b = true;
	public static bool move_wnt_snow_a = true; 
	public static bool move_wnt_ant_acorn = true;
	public static bool move_wnt_ant_cheese = true;
	public static bool move_wnt_ant_muffler = true;
	public static bool move_wnt_ant_nut = true;

	/// <summary>
	/// The two snow items have no return flag, so their drag test checks only the move_* flag and
	/// their return tween has no completion callback.
	/// </summary>
	public static bool moving_wnt_ant_acorn = false;
	public static bool moving_wnt_ant_cheese = false;
	public static bool moving_wnt_ant_muffler = false;
	public static bool moving_wnt_ant_nut = false;

	/// <summary>
	/// Current page index, from 0 for the front cover up to 9 for the back cover; only the
	/// page-flip coroutines change it, and only one step at a time.
	/// </summary>
	public int nNow = 0;
	/// <summary>
	/// Tag of the object grabbed by the current press, or empty when nothing is held; it picks the
	/// item in both the drag branch and the release branch.
	/// </summary>
	public string hitname = string.Empty;
	/// <summary>
	/// False while a page flip is under way; a flip started during that time still runs the
	/// teardown at its top but does not change the page.
	/// </summary>
	public bool nComp = true;
	public bool dragging = false;

	/// <summary>
	/// Lets the door open only once per reset; setOrg sets it back to true.
	/// </summary>
	public static bool isDoor = true;
	public bool bgm = true;
	public bool readtome = true;
	GameObject Popup;
	/// <summary>
	/// True when the press in this frame opened the info popup, so that the same press does not
	/// hide it again a few lines later.
	/// </summary>
	bool hitInfo = false;
	
	/// <summary>
	/// Only comptween sets this to true; on page 5, grabs are emptied until it is set.
	/// </summary>
	public static bool completeAni = false;
	
	public static bool isMissionComplete = false;
	
	public static GameObject ui_forward;
	public static GameObject ui_forward_blink;
	GameObject ui_info;
	
	/// <summary>
	/// The transform being dragged, plus an offset added to its projected position; clickOffset
	/// stays zero unless something outside this class sets it.
	/// </summary>
	public Transform currTarget;
	public Vector3 clickOffset = Vector3.zero;
	
	void Start()
	{
		//화면이 꺼지지 않게.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		//주인공 음성	GameObject.Find("Book")을 주인공으로 만듬.
		SoundObject = GameObject.Find("Book");
		// Scene objects are looked up by their exact names, so if any of them is renamed in the
		// scene, its field is left null and the flips that use it fail.
		BookCover = GameObject.Find("Front");
		Title = GameObject.Find("A_G_Title");
		ReadToMe = GameObject.Find("Read_A");
		ReadItMyself = GameObject.Find("Read_B");
		ui_info =  GameObject.Find("Info_ui");
		ui_forward =  GameObject.Find("Forward_ui");
		ui_forward_blink =  GameObject.Find("Forward_ui_M");
		
		ui_info.renderer.enabled = false;
		isMissionComplete = false;
		
		ui_forward_blink.renderer.enabled = false;
		ui_forward_blink.animation.Play ("foward_blink");
		Camera.main.animation.Play("Camera_Tilt");
		
		// Camera rotation stays off until a forward flip reaches a game page and turns it back on.
		Camera.main.GetComponent<CameraRotate>().enabled = false;

		// BGM 재생
		audioBgmSrc = gameObject.AddComponent<AudioSource>();
		audioBgmSrc.clip = audioBgmClip;
		audioBgmSrc.loop = true;
		audioBgmSrc.playOnAwake = true;
		audioBgmSrc.rolloffMode = AudioRolloffMode.Linear;
		audioBgmSrc.Play();
		
		// These statics outlive a scene reload, so Start puts each one back to its first value
		// before play begins.
		bCallExit = false;
		
		//광고 불러옴.
		AndroidManager.Instance.toggleAd("1");
		
		nComp = true;
		dragging = false;
		
		isDoor = true;
		bgm = true;
		readtome = true;
		completeAni = false;
		
		//Summer
		move_summ_bskt_up = true;
		move_summ_bskt_down = true;
		move_summ_candy_up = true;
		move_summ_candy_down = true;
		move_summ_lollipop = true;
		move_summ_violin = true;

		moving_summ_bskt_up = false;
		moving_summ_bskt_down = false;
		moving_summ_candy_up = false;
		moving_summ_candy_down = false;
		moving_summ_lollipop = false;
		moving_summ_violin = false;

		//Autumn
		move_autm_acorn = true;
		move_autm_nut_up = true; 
		move_autm_nut_down = true;
		move_autm_cheese = true;
		move_autm_grain = true;

		moving_autm_acorn = false;
		moving_autm_nut_up = false;
		moving_autm_nut_down = false;
		moving_autm_cheese = false;
		moving_autm_grain = false;

		//Winter
		move_wnt_snow_b = true;
		move_wnt_snow_a = true; 
		move_wnt_ant_acorn = true;
		move_wnt_ant_cheese = true;
		move_wnt_ant_muffler = true;
		move_wnt_ant_nut = true;

		moving_wnt_ant_acorn = false;
		moving_wnt_ant_cheese = false;
		moving_wnt_ant_muffler = false;
		moving_wnt_ant_nut = false;
	}
	
	//bgm 끄기
	public void BGMOnOff()
	{
		// Reads bgm, which the caller flips first: false pauses the track and mutes it, and true
		// plays it at full volume.
		if(!bgm)
		{
			audioBgmSrc.Pause();
			audioBgmSrc.volume = 0f;
		}
		else if(bgm)
		{
			audioBgmSrc.Play();
			audioBgmSrc.volume = 1f;
		}
	}

	//초기화
	public void setOrg()
	{
		// Every page flip calls this first, so leaving a page also resets the door, removes every
		// object tagged Finish and zeroes the scores of the two game logic classes.
		isDoor = true;
		
		GameObject[] obj = GameObject.FindGameObjectsWithTag("Finish");
		if(obj != null)
		{
			foreach (GameObject finish in obj)
			{
				Destroy (finish);
			}
		}

		isMissionComplete = false;
		GameLogic_Winter_ant.PlayerScore = 0;
		GameLogic_Winter_ant.isPlay = true;
		GameLogic_Autumn.PlayerScore = 0;
		GameLogic_Autumn.isPlay = true;

		//Summer
		move_summ_bskt_up = true;
		move_summ_bskt_down = true;
		move_summ_candy_up = true;
		move_summ_candy_down = true;
		move_summ_lollipop = true;
		move_summ_violin = true;
		
		moving_summ_bskt_up = false;
		moving_summ_bskt_down = false;
		moving_summ_candy_up = false;
		moving_summ_candy_down = false;
		moving_summ_lollipop = false;
		moving_summ_violin = false;
		
		//Autumn
		move_autm_acorn = true;
		move_autm_nut_up = true; 
		move_autm_nut_down = true;
		move_autm_cheese = true;
		move_autm_grain = true;
		
		moving_autm_acorn = false;
		moving_autm_nut_up = false;
		moving_autm_nut_down = false;
		moving_autm_cheese = false;
		moving_autm_grain = false;
		
		//Winter
		move_wnt_snow_b = true;
		move_wnt_snow_a = true; 
		move_wnt_ant_acorn = true;
		move_wnt_ant_cheese = true;
		move_wnt_ant_muffler = true;
		move_wnt_ant_nut = true;
		
		moving_wnt_ant_acorn = false;
		moving_wnt_ant_cheese = false;
		moving_wnt_ant_muffler = false;
		moving_wnt_ant_nut = false;
	}
	
	/// <summary>
	/// Home button handler: stops this object's audio, reloads the first scene and then clears the
	/// shared statics.
	/// </summary>
	public void Reset()
	{
		audio.Stop();
		Application.LoadLevel(0);
		setOrg ();
	}
	
	/// <summary>
	/// Each frame handles, in this order, the Android back key, button taps through the GUI camera,
	/// read-mode taps through the main camera, and then dragging and releasing items on game pages.
	/// </summary>
	void Update()
	{	
		//종료
		if(Application.platform == RuntimePlatform.Android)
		{
			// GetKey stays true for every frame the key is held down, which is why bCallExit
			// guards the call.
			if(Input.GetKey(KeyCode.Escape))
			{
				if(!bCallExit)
				{
					bCallExit = true;
					
					AndroidManager.Instance.activity.Call("showDilog", string.Empty, string.Empty);
				}
			}
		}
		
		Plane plane;
		float distance;
		RaycastHit buttonHit = new RaycastHit();
		RaycastHit hit = new RaycastHit();
		
		// The info button is shown on the game pages only, from the frame the page is reached.
		ui_info.renderer.enabled = (nNow == 3 || nNow == 5 || nNow == 7);
		
		//turn.. backward check.
		if(Input.GetMouseButton(0))
		{
			if(Input.GetMouseButtonDown(0))
			{
				// Buttons are found by raycasting from the GUI camera and matched by object name;
				// a tap that misses them still goes on to the main-camera test below.
				if(Physics.Raycast(GameObject.Find("GUI_Camera").camera.ScreenPointToRay(Input.mousePosition), out buttonHit))	
				{
					//page turn..
					string s = buttonHit.transform.name;

					if(s == "Forward_ui")	
					{
						StartCoroutine(PageFlipFW());
					}
					else if(s == "Backward_ui")	
					{
						StartCoroutine(PageFlipBW());
					}
					else if(s == "Home_ui")	
					{
						Reset();
					}
					else if(s == "Music_ui")
					{
						// The music button flips bgm and leaves it to BGMOnOff to apply the new
						// state.
						if(!bgm)
						{
							bgm = true;							
							BGMOnOff ();
						}
						else if(bgm)
						{
							bgm = false;
							BGMOnOff ();
						}
					}
					else if(s == "Info_ui")
					{
						Popup = GameObject.FindWithTag("sceneInfo");
						// The info popup opens only before the mission is complete and only when
						// it is hidden; hitInfo marks this press so that the check further down
						// leaves the popup open.
						if(!isMissionComplete)
						{
							if(!Popup.renderer.enabled)
							{
								Popup.renderer.enabled = true;
								Popup.audio.Play();
								hitInfo = true;
							}
						}
					}
				}
				
				//read_tome
				if(Input.GetMouseButtonDown(0))
				{
					// The same press is also tested against the scene: the read_tome and
					// read_myself objects choose the narration mode and then flip forward from the
					// cover.
					if(Physics.Raycast(GameObject.Find("Main Camera").camera.ScreenPointToRay(Input.mousePosition), out hit))	
					{
						string tag = hit.transform.tag;
						
						if(tag == "read_tome")
						{
							readtome = true;
							StartCoroutine(PageFlipFW());
						}
						else if(tag == "read_myself")
						{
							readtome = false;
							StartCoroutine(PageFlipFW());
						}
					}
				}
			}
			
			
			// Pages 3, 5 and 7 are the interactive pages; on any other page, a held press only
			// hides the info button.
			if(nNow == 3 || nNow == 5 || nNow == 7)
			{
				ui_info.renderer.enabled = true;
				
				Popup = GameObject.FindWithTag("sceneInfo");
				
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				
				// Any new press that did not open the popup closes it, whatever that press hits.
				if(Input.GetMouseButtonDown(0))
				{
					if(!hitInfo)
					{
						DestroyPopUp();
					}
				}
				
				// While dragging, the held item follows the pointer only if its move flag is set
				// and it is not still returning; otherwise the press does nothing until release.
				if(dragging)
				{	
					if((hitname == "summ_bskt_up" && move_summ_bskt_up && !moving_summ_bskt_up) 
					|| (hitname == "summ_bskt_down" && move_summ_bskt_down && !moving_summ_bskt_down)
					|| (hitname == "summ_candy_up" && move_summ_candy_up && !moving_summ_candy_up)
					|| (hitname == "summ_candy_down" && move_summ_candy_down && !moving_summ_candy_down)
					|| (hitname == "summ_lollipop" && move_summ_lollipop && !moving_summ_lollipop)
					|| (hitname == "summ_violin" && move_summ_violin && !moving_summ_violin)
					|| (hitname == "autm_acorn" && move_autm_acorn && !moving_autm_acorn)
					|| (hitname == "autm_nut_up" && move_autm_nut_up && !moving_autm_nut_up)
					|| (hitname == "autm_nut_down" && move_autm_nut_down && !moving_autm_nut_down)
					|| (hitname == "autm_cheese" && move_autm_cheese && !moving_autm_cheese)
					|| (hitname == "autm_grain" && move_autm_grain && !moving_autm_grain)
					|| (hitname == "wnt_snow_b" && move_wnt_snow_b)
					|| (hitname == "wnt_snow_a" && move_wnt_snow_a)
					|| (hitname == "wnt_ant_acorn" && move_wnt_ant_acorn && !moving_wnt_ant_acorn)
					|| (hitname == "wnt_ant_cheese" && move_wnt_ant_cheese && !moving_wnt_ant_cheese)
					|| (hitname == "wnt_ant_muffler" && move_wnt_ant_muffler && !moving_wnt_ant_muffler)
					|| (hitname == "wnt_ant_nut" && move_wnt_ant_nut && !moving_wnt_ant_nut))
					{
						// The item moves on a plane through its own position, facing the camera,
						// so it slides across the screen without changing depth along the view.
						// Example: with the camera looking down +z and the item at z = 5, the item
						// stays at z = 5 while x and y follow the ray.
						plane = new Plane(Camera.main.transform.forward, currTarget.position);
						plane.Raycast(ray, out distance);
						currTarget.position = ray.GetPoint(distance) + clickOffset;
					}
				}
				else if(Physics.Raycast(ray, out hit) && Input.GetMouseButton(0)) 
				{
					hitname = hit.transform.tag;
					currTarget = hit.transform;
					dragging = true;
					CameraRotate.isPage = true;
					
					// On page 5, nothing can be grabbed until completeAni is set; emptying hitname
					// means neither the drag test nor the release branch matches any item.
					if(nNow == 5)
					{
						if(!completeAni)
						{
							hitname = string.Empty;
						}
					}
					
					// Each allowed item caches its GameObject by tag for the release tween;
					// FindWithTag returns one object with that tag, so the cache assumes each tag
					// belongs to one object.
					if(hitname == "summ_bskt_up")
					{
						if(move_summ_bskt_up)
						{
							obj_summ_bskt_up = GameObject.FindWithTag("summ_bskt_up");
						}
					}
					else if(hitname == "summ_candy_up")
					{
						if(move_summ_candy_up)
						{
							obj_summ_candy_up = GameObject.FindWithTag("summ_candy_up");	
						}
					}
					else if(hitname == "summ_candy_down")
					{
						if(move_summ_candy_down)
						{
							obj_summ_candy_down = GameObject.FindWithTag("summ_candy_down");
							
							// Some items are pushed along z when they are grabbed; since the drag
							// plane passes through the current position, this shift also moves the
							// plane the item is dragged on.
							currTarget.position += new Vector3(0f, 0f, 3.4f);
						}
					}
					else if(hitname == "summ_violin")
					{
						if(move_summ_violin)
						{
							obj_summ_violin = GameObject.FindWithTag("summ_violin");
						}
					}
					else if(hitname == "summ_lollipop")
					{
						if(move_summ_lollipop)
						{
							obj_summ_lollipop = GameObject.FindWithTag("summ_lollipop");
							
							currTarget.position += new Vector3(0f, 0f, 6.5f);
						}
					}
					else if(hitname == "summ_bskt_down")
					{
						if(move_summ_bskt_down)
						{
							obj_summ_bskt_down = GameObject.FindWithTag("summ_bskt_down");
							
							currTarget.position += new Vector3(0f, 0f, 2.98f);
						}
					}
					
					else if(hitname == "autm_acorn")
					{
						if(move_autm_acorn)
						{
							obj_autm_acorn = GameObject.FindWithTag("autm_acorn");	
						}
					}
					else if(hitname == "autm_nut_up")
					{
						if(move_autm_nut_up)
						{
							obj_autm_nut_up = GameObject.FindWithTag("autm_nut_up");	
							
							currTarget.position += new Vector3(0f, 0f, 0.6f);
						}
					}
					else if(hitname == "autm_nut_down")
					{
						if(move_autm_nut_down)
						{
							obj_autm_nut_down = GameObject.FindWithTag("autm_nut_down");	
						}
					}
					else if(hitname == "autm_cheese")
					{
						if(move_autm_cheese)
						{
							obj_autm_cheese = GameObject.FindWithTag("autm_cheese");	
						}
					}
					else if(hitname == "autm_grain")
					{
						if(move_autm_grain)
						{
							obj_autm_grain = GameObject.FindWithTag("autm_grain");	
						}
					}
					else if(hitname == "wnt_snow_b")
					{
						if(move_wnt_snow_b)
						{
							obj_wnt_snow_b = GameObject.FindWithTag("wnt_snow_b");	
						}
					}
					else if(hitname == "wnt_snow_a")
					{
						if(move_wnt_snow_a)
						{
							obj_wnt_snow_a = GameObject.FindWithTag("wnt_snow_a");	
						}
					}
					else if(hitname == "wnt_ant_acorn")
					{
						if(move_wnt_ant_acorn)
						{
							obj_wnt_ant_acorn = GameObject.FindWithTag("wnt_ant_acorn");	
						}
					}
					else if(hitname == "wnt_ant_cheese")
					{
						if(move_wnt_ant_cheese)
						{
							obj_wnt_ant_cheese = GameObject.FindWithTag("wnt_ant_cheese");	
						}
					}
					else if(hitname == "wnt_ant_muffler")
					{
						if(move_wnt_ant_muffler)
						{
							obj_wnt_ant_muffler = GameObject.FindWithTag("wnt_ant_muffler");	
						}
					}
					else if(hitname == "wnt_ant_nut")
					{
						if(move_wnt_ant_nut)
						{
							obj_wnt_ant_nut = GameObject.FindWithTag("wnt_ant_nut");	
						}
					}
					else if(GameLogic_Winter_left_box.isCompleteBox)
					{
						// The door responds only after the winter box game reports completion, and
						// isDoor stops Draw from running twice until setOrg.
						if(hitname == "door")
						{
							if(isDoor)
							{
								GetComponent<Door_Open>().Draw();
								
								isDoor = false;
							}
						}
					}
				}
			}
			else
			{
				ui_info.renderer.enabled = false;
			}
		}
		else
		{
			// Release branch, run on every frame with no button held: an item that was held and
			// may move is flagged as returning and tweened to its fixed home position, and the
			// param number tells checkMoving which flag to clear.
			if(hitname != string.Empty)
			{
				if(hitname == "summ_bskt_up")
				{
					if(move_summ_bskt_up)
					{
						moving_summ_bskt_up = true;
						
						movingBack (obj_summ_bskt_up, 1.63f, 3.64f, 1.08f, 0);
					}
				}
				else if(hitname == "summ_candy_up")
				{
					if(move_summ_candy_up)
					{
						moving_summ_candy_up = true;
						
						movingBack (obj_summ_candy_up, 3.84f, 3.72f, 1.1f, 1);
					}
				}
				else if(hitname == "summ_lollipop")
				{
					if(move_summ_lollipop)
					{
						moving_summ_lollipop = true;
						
						movingBack (obj_summ_lollipop, -2.37f, 2.81f, -4.37f, 2);
					}
				}	
				else if(hitname == "summ_bskt_down")
				{
					if(move_summ_bskt_down)
					{
						moving_summ_bskt_down = true;
						
						movingBack (obj_summ_bskt_down, 5.74f, 0.72f, -0.68f, 3);
					}
				}
				else if(hitname == "summ_candy_down")
				{
					if(move_summ_candy_down)
					{
						moving_summ_candy_down = true;
						
						movingBack (obj_summ_candy_down, -1.76f, 0.75f, -1.23f, 4);
					}
				}
				else if(hitname == "summ_violin")
				{
					if(move_summ_violin)
					{
						moving_summ_violin = true;
						
						movingBack (obj_summ_violin, 2.82f, 4.06f, 1.14f, 5);
					}
				}
				else if(hitname == "autm_acorn")
				{
					if(move_autm_acorn)
					{
						moving_autm_acorn = true;
						
						movingBack (obj_autm_acorn, 3.02f, 0.26f, 0.36f, 6);
					}
				}
				else if(hitname == "autm_nut_up")
				{
					if(move_autm_nut_up)
					{
						moving_autm_nut_up = true;
						
						movingBack (obj_autm_nut_up, 0.95f, 1.72f, -0.71f, 7);
					}
				}
				else if(hitname == "autm_nut_down")
				{
					if(move_autm_nut_down)
					{
						moving_autm_nut_down = true;
						
						movingBack (obj_autm_nut_down, -5.5f, 0.56f, 1.36f, 8);
					}
				}
				else if(hitname == "autm_cheese")
				{
					if(move_autm_cheese)
					{
						moving_autm_cheese = true;
						
						movingBack (obj_autm_cheese, 0.42f, 0.7f, 2.76f, 9);
					}
				}
				else if(hitname == "autm_grain")
				{
					if(move_autm_grain)
					{
						moving_autm_grain = true;
						
						movingBack (obj_autm_grain, 5.57f, 0.49f, 2.9f, 10);
					}
				}
				else if(hitname == "wnt_snow_b")
				{
					if(move_wnt_snow_b)
					{
						// Snow pieces go to a fixed spot over 2 seconds with no flag and no
						// callback, so they can be grabbed again while still moving.
						iTween.MoveTo(obj_wnt_snow_b, new Vector3(3.5f, 0.16f, 2.6f), 2f);
					}
				}
				else if(hitname == "wnt_snow_a")
				{
					if(move_wnt_snow_a)
					{
						iTween.MoveTo(obj_wnt_snow_a, new Vector3(-1.8f, 0.59f, 1.5f), 2f);
					}
				}
				else if(hitname == "wnt_ant_acorn")
				{
					if(move_wnt_ant_acorn)
					{
						moving_wnt_ant_acorn = true;
						
						movingBack (obj_wnt_ant_acorn, -2.9f, 0.8f, 2.6f, 11);
					}
				}
				else if(hitname == "wnt_ant_cheese")
				{
					if(move_wnt_ant_cheese)
					{
						moving_wnt_ant_cheese = true;
						
						movingBack (obj_wnt_ant_cheese, -1.8f, 0.6f, 2.6f, 12);
					}
				}
				else if(hitname == "wnt_ant_muffler")
				{
					if(move_wnt_ant_muffler)
					{
						moving_wnt_ant_muffler = true;
						
						movingBack (obj_wnt_ant_muffler, -0.7f, 1.1f, 2.4f, 13);
					}
				}
				else if(hitname == "wnt_ant_nut")
				{
					if(move_wnt_ant_nut)
					{
						moving_wnt_ant_nut = true;
						
						movingBack (obj_wnt_ant_nut, -4.2f, 0.5f, 2f, 14);
					}
				}
			}
			
			// Clearing hitname here makes the release branch act once per drag, since later frames
			// find it empty.
			CameraRotate.isPage = false;
			hitname = string.Empty;
			dragging = false;
			hitInfo = false;
		}
	}
	
	//간식들이 원래 자리로 돌아감
	void movingBack(GameObject obj, float x, float y, float z, int param)
    {
		// Builds the iTween arguments: the item travels at speed 8 instead of over a fixed time,
		// so a drop 4 units from home takes half a second, and on arrival iTween calls checkMoving
		// on this object with param.
		Hashtable hash = new Hashtable();
		hash.Add("position", new Vector3(x, y, z));
		hash.Add("onComplete", "checkMoving");
		hash.Add("speed", 8.0f);
		hash.Add("oncompleteparams", param);
		hash.Add("onCompleteTarget", gameObject);
		
		iTween.MoveTo(obj, hash);
	}	

	/// <summary>
	/// Maps each param used by the movingBack calls, 0 to 14, to the return flag it clears; any
	/// other value changes nothing.
	/// </summary>
	void checkMoving(int param)
	{
		if(param == 0)
		{
			moving_summ_bskt_up = false;
		}
		else if(param == 1)
		{
			moving_summ_candy_up = false;
		}
		else if(param == 2)
		{
			moving_summ_lollipop = false;
		}
		else if(param == 3)
		{
			moving_summ_bskt_down = false;
		}
		else if(param == 4)
		{
			moving_summ_candy_down = false;
		}
		else if(param == 5)
		{
			moving_summ_violin = false;
		}
		else if(param == 6)
		{
			moving_autm_acorn = false;
		}
		else if(param == 7)
		{
			moving_autm_nut_up = false;
		}
		else if(param == 8)
		{
			moving_autm_nut_down = false;
		}
		else if(param == 9)
		{
			moving_autm_cheese = false;
		}
		else if(param == 10)
		{
			moving_autm_grain = false;
		}
		else if(param == 11)
		{
			moving_wnt_ant_acorn = false;
		}
		else if(param == 12)
		{
			moving_wnt_ant_cheese = false;
		}
		else if(param == 13)
		{
			moving_wnt_ant_muffler = false;
		}
		else if(param == 14)
		{
			moving_wnt_ant_nut = false;
		}
    }
	
	//설명 UI 사라짐
	void DestroyPopUp()
	{
		// Only hides the popup and stops its sound; the object stays in the scene for the next
		// Info tap.
		Popup.renderer.enabled = false;
		Popup.audio.Stop();
	}
	
	//iTween이 끝난 후 동작
	public void comptween()
	{
		// The only place in this class that sets completeAni to true; Start clears it, but setOrg
		// does not.
		completeAni = true;
	}
	
	//page 넘기기	
	IEnumerator PageFlipBW()
	{
		// Every flip first tears down the current page: it resets item state, stops narration,
		// removes the popup, disables camera rotation and destroys the summer, autumn and door
		// content, even when a flip is already running.
		setOrg ();
		
		SoundObject.GetComponent<Narr_Switch>().StopStory();
		GetComponent<Pop_Up>().destroy();
		
		Camera.main.GetComponent<CameraRotate>().enabled = false;
		GameLogic_Summer.destroy();
		GameLogic_Autumn.destroy();
		GetComponent<Door_Open>().Destroy();
		
		// Every flip shows the plain forward button and hides its blinking version.
		ui_forward.renderer.enabled = true;
		ui_forward_blink.renderer.enabled = false;
		// Pages step down one at a time. Going back onto page 2, 4 or 6 replays its narration when
		// readtome is set; going back onto page 3, 5 or 7 waits a second, draws popup 1, 2 or 3
		// and enables camera rotation. Example: from nNow 6 it plays Page5_ani_B, waits, draws
		// popup 2 and ends at 5.
		if(nComp)
		{
			nComp = false;
			
			// At the front cover there is nothing to go back to; nComp is restored so that later
			// flips still work.
			if(nNow == 0)
			{
				nComp = true;
			}
			else if(	nNow == 1)
			{
				// Returning to the cover shows the ad again and, after half a second of the flip
				// animation, turns the title and both read buttons back on, colliders included.
				AndroidManager.Instance.toggleAd("1");
				BookCover.GetComponent<AudioSource>().Play();
				BookCover.animation.Play("Flip_Front_B");	
				// nComp stays false during the wait, so taps made meanwhile can't change the page.
				yield return new WaitForSeconds(0.5f);	
				Title.renderer.enabled = true;
				ReadToMe.renderer.enabled = true;								
				ReadItMyself.renderer.enabled = true;	
				ReadToMe.collider.enabled = true;								
				ReadItMyself.collider.enabled = true;	
				nNow--;
				nComp = true;
			}
			else if(	nNow == 2)	
			{
				GameObject go = GameObject.Find ("Page1");	
				go.GetComponent<AudioSource>().Play();
				go.animation.Play("Page1_ani_B");	
				nNow--;
				nComp = true;
			}		
			else if(	nNow == 3)	
			{
				Camera.main.animation.Play("Camera_Tilt");
				GameObject go = GameObject.Find ("Page2");	
				go.GetComponent<AudioSource>().Play();
				go.animation.Play("Page2_ani_B");	
				nNow--;
				
				if(readtome)
				{
					SoundObject.GetComponent<Narr_Switch>().PlayStory(1);
				}
				
				nComp = true;
			}
			else if(	nNow == 4)	
			{
				Camera.main.animation.Play("Camera_TiltBack");
				GameObject go = GameObject.Find ("Page3");	
				go.GetComponent<AudioSource>().Play();
				go.animation.Play("Page3_ani_B");	
				yield return new WaitForSeconds(1f);
				GetComponent<Pop_Up>().draw (1);
				Camera.main.GetComponent<CameraRotate>().enabled = true;
				nNow--;
				nComp = true;
			}
			else if(	nNow == 5)	
			{
				Camera.main.animation.Play("Camera_Tilt");
				GameObject go = GameObject.Find ("Page4");	
				go.GetComponent<AudioSource>().Play();
				go.animation.Play("Page4_ani_B");
				if(readtome)
				{
					SoundObject.GetComponent<Narr_Switch>().PlayStory(2);
				}
				nNow--;
				nComp = true;
			}
			else if(	nNow == 6)	
			{
				Camera.main.animation.Play("Camera_TiltBack");
				GameObject go = GameObject.Find ("Page5");	
				go.GetComponent<AudioSource>().Play();
				go.animation.Play("Page5_ani_B");	
				yield return new WaitForSeconds(1f);	
				GetComponent<Pop_Up>().draw (2);
				Camera.main.GetComponent<CameraRotate>().enabled = true;
				nNow--;
				nComp = true;
			}
			else if(	nNow == 7)	
			{
				Camera.main.animation.Play("Camera_Tilt");
				GameObject go = GameObject.Find ("Page6");	
				go.GetComponent<AudioSource>().Play();
				go.animation.Play("Page6_ani_B");	
				if(readtome)
				{
					SoundObject.GetComponent<Narr_Switch>().PlayStory(3);
				}
				nNow--;
				nComp = true;
			}
			else if(	nNow == 8)	
			{
				Camera.main.animation.Play("Camera_TiltBack");
				GameObject go = GameObject.Find ("Page7");	
				go.GetComponent<AudioSource>().Play();
				go.animation.Play("Page7_ani_B");	
				yield return new WaitForSeconds(1f);
				GetComponent<Pop_Up>().draw (3);
				Camera.main.GetComponent<CameraRotate>().enabled = true;
				nNow--;
				nComp = true;
			}
			else if(	nNow == 9)	
			{
				// Leaving the back cover hides the ad again.
				AndroidManager.Instance.toggleAd("0");
				GameObject go = GameObject.Find ("Back");	
				go.GetComponent<AudioSource>().Play();
				go.animation.Play("Flip_Back_B");	
				nNow--;
				nComp = true;
			}
		}
	}
	
	IEnumerator PageFlipFW()
	{
		// Same teardown as in PageFlipBW, done before the page changes.
		setOrg ();
		
		SoundObject.GetComponent<Narr_Switch>().StopStory();
		GetComponent<Pop_Up>().destroy();
		
		Camera.main.GetComponent<CameraRotate>().enabled = false;
		GameLogic_Summer.destroy();
		GameLogic_Autumn.destroy();
		GetComponent<Door_Open>().Destroy();
		
		ui_forward.renderer.enabled = true;
		ui_forward_blink.renderer.enabled = false;

		// Mirror of PageFlipBW: from page 1, 3 or 5, narration 1, 2 or 3 starts on the next page;
		// from page 2, 4 or 6, after a one-second wait, popup 1, 2 or 3 and camera rotation come
		// up on game page 3, 5 or 7.
		if(nComp)
		{
			nComp = false;

			if(nNow == 0)	
			{
				// Leaving the cover hides the ad and turns off the title and both read buttons,
				// colliders included, so taps on read_tome and read_myself can no longer start a
				// flip.
				AndroidManager.Instance.toggleAd("0");
				Title.renderer.enabled = false;	
				ReadToMe.renderer.enabled = false;								
				ReadItMyself.renderer.enabled = false;	
				ReadToMe.collider.enabled = false;								
				ReadItMyself.collider.enabled = false;	
				BookCover.GetComponent<AudioSource>().Play();
				BookCover.animation.Play("Flip_Front_F");
				nNow++;
				nComp = true;
			}
			else if(	nNow == 1)	
			{
				GameObject go = GameObject.Find ("Page1");	
				go.GetComponent<AudioSource>().Play();
				go.animation.Play("Page1_ani_F");	
				if(readtome)
				{
					SoundObject.GetComponent<Narr_Switch>().PlayStory(1);
				}
				nNow++;
				nComp = true;
			}
			else if(	nNow == 2)	
			{
				Camera.main.animation.Play("Camera_TiltBack");
				GameObject go = GameObject.Find ("Page2");	
				go.GetComponent<AudioSource>().Play();
				go.animation.Play("Page2_ani_F");	
				yield return new WaitForSeconds(1f);
				GetComponent<Pop_Up>().draw (1);
				Camera.main.GetComponent<CameraRotate>().enabled = true;
				nNow++;
				nComp = true;
			}	
			else if(	nNow == 3)	
			{
				Camera.main.animation.Play("Camera_Tilt");
				GameObject go = GameObject.Find ("Page3");	
				go.GetComponent<AudioSource>().Play();
				go.animation.Play("Page3_ani_F");	
				nNow++;
				if(readtome)
				{
					SoundObject.GetComponent<Narr_Switch>().PlayStory(2);
				}
				nComp = true;
			}
			else if(	nNow == 4)	
			{
				Camera.main.animation.Play("Camera_TiltBack");
				GameObject go = GameObject.Find ("Page4");	
				go.GetComponent<AudioSource>().Play();
				go.animation.Play("Page4_ani_F");	
				yield return new WaitForSeconds(1f);
				GetComponent<Pop_Up>().draw (2);
				Camera.main.GetComponent<CameraRotate>().enabled = true;
				nNow++;
				nComp = true;
			}
			else if(	nNow == 5)	
			{
				Camera.main.animation.Play("Camera_Tilt");
				GameObject go = GameObject.Find ("Page5");	
				go.GetComponent<AudioSource>().Play();
				go.animation.Play("Page5_ani_F");	
				nNow++;
				if(readtome)
				{
					SoundObject.GetComponent<Narr_Switch>().PlayStory(3);
				}
				nComp = true;
			}
			else if(	nNow == 6)	
			{
				Camera.main.animation.Play("Camera_TiltBack");
				GameObject go = GameObject.Find ("Page6");	
				go.GetComponent<AudioSource>().Play();
				go.animation.Play("Page6_ani_F");	
				yield return new WaitForSeconds(1f);
				GetComponent<Pop_Up>().draw (3);
				Camera.main.GetComponent<CameraRotate>().enabled = true;
				nNow++;
				nComp = true;
			}
			else if(	nNow == 7)	
			{
				// The step from page 7 to page 8 has no narration and no popup, only the tilt and
				// the page animation.
				Camera.main.animation.Play("Camera_Tilt");
				GameObject go = GameObject.Find ("Page7");	
				go.GetComponent<AudioSource>().Play();
				go.animation.Play("Page7_ani_F");	
				nNow++;
				nComp = true;
			}
			else if(	nNow == 8)	
			{
				// Reaching the back cover, index 9, shows the ad again.
				GameObject go = GameObject.Find ("Back");	
				go.GetComponent<AudioSource>().Play();
				go.animation.Play("Flip_Back_F");	
				nNow++;
				nComp = true;
				AndroidManager.Instance.toggleAd("1");
			}		
			else if(	nNow == 9)	
			{
				// There is no page past the back cover, so only the flag is restored.
				nComp = true;
			}
		}
	}
}
