// The start: does what Unity's scene and player would do for the book, and no more. Level 0's
// loader builds the book's scene (blank placeholders for art and sound), then commands from
// standard input touch it, one a line, while frames of 1/30 s run.
using System;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Builds the scene, then runs each line of standard input as a command until the input ends.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) Do(line);
	}

	public static void Start()
	{
		Application.platform = RuntimePlatform.Android;
		Time.deltaTime = 1f / 30;
		Player.levels[0] = BuildScene;
		// LoadLevel only records the index; the first frame clears the scene and calls BuildScene
		// at its end.
		Application.LoadLevel(0);
		Player.Frame();
		// The second frame calls Start, then Update, on the new scene's behaviours.
		Player.Frame();
	}

	// tap NAME, drag NAME TARGET, key KEY, wait SECONDS, send NAME MESSAGE, show NAME (position, turn, shown)
	public static void Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// Names may hold spaces: 'tap Main Camera' finds the object 'Main Camera'.
		string rest = string.Join(" ", words, 1, words.Length - 1);
		switch (words[0])
		{
			case "tap":
				GameObject tapped = Find(rest);
				if (tapped == null) return;
				// As the first frame with the finger down, the touch raycasts from the main
				// camera; the release takes another frame.
				Touch(OnScreen(tapped));
				Release();
				break;
			case "drag":
				// Exactly three words are needed, so a name with a space cannot be dragged.
				if (words.Length != 3 || Find(words[1]) == null || Find(words[2]) == null) return;
				Vector3 from = OnScreen(Find(words[1])), to = OnScreen(Find(words[2]));
				Touch(from);
				// Five frames move the touch evenly: from x 100 to x 400 it passes 160, 220, 280,
				// 340 and 400.
				for (int i = 1; i <= 5; i++) Touch(from + (to - from) * (i / 5f));
				Release();
				break;
			case "key":
				KeyCode key;
				if (!Enum.TryParse(rest, out key))
				{
					Console.WriteLine("error: no key '" + rest + "'");
					return;
				}
				Input.keys.Add(key);
				Player.Frame();
				Input.keys.Remove(key);
				break;
			case "wait":
				float seconds;
				if (!float.TryParse(rest, out seconds))
				{
					Console.WriteLine("error: not a number of seconds '" + rest + "'");
					return;
				}
				// The 0.001 s margin absorbs float drift, so 'wait 1' runs 30 frames, not 31;
				// 'wait 0.05' rounds up to 2 frames, and zero or less runs none.
				for (float t = 0; t < seconds - 0.001f; t += Time.deltaTime) Player.Frame();
				break;
			case "send":
				// The last word is the message and the words between are the name; fewer than
				// three words do nothing and print nothing.
				GameObject receiver = words.Length > 2 ? Find(string.Join(" ", words, 1, words.Length - 2)) : null;
				if (receiver == null) return;
				receiver.SendMessage(words[words.Length - 1]);
				Player.Frame();
				break;
			case "show":
				GameObject shown = Find(rest);
				if (shown == null) return;
				// An object without a Renderer is reported hidden, like one whose Renderer is
				// disabled.
				Console.WriteLine(rest + ": " + shown.transform.position + " turned " + shown.transform.rotation.eulerAngles + (shown.renderer != null && shown.renderer.enabled ? " shown" : " hidden"));
				break;
			default:
				Console.WriteLine("error: unknown command '" + words[0] + "'");
				break;
		}
	}

	static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name);
		// Prefabs and destroyed objects are out of the scene, so they give this error.
		if (found == null) Console.WriteLine("error: no object '" + name + "'");
		return found;
	}

	// Where the object is on screen, through the camera that shows it.
	static Vector3 OnScreen(GameObject obj)
	{
		// Forward_ui at (104, -5, 0) maps far past the main camera's 800 px width, so the GUI
		// camera at (100, 0, -10) gives (560, 40) instead.
		Vector3 point = Camera.main.WorldToScreenPoint(obj.transform.position);
		if (point.x < 0 || point.x > Screen.width || point.y < 0 || point.y > Screen.height)
			point = GameObject.Find("GUI_Camera").camera.WorldToScreenPoint(obj.transform.position);
		return point;
	}

	static void Touch(Vector3 point)
	{
		Input.mousePosition = point;
		Input.touching = true;
		Player.Frame();
	}

	static void Release()
	{
		Input.touching = false;
		Player.Frame();
	}

	static GameObject Make(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged")
	{
		// Joins the scene unless the parent is a prefab; positions are world units, not relative
		// to the parent.
		GameObject obj = new GameObject(name, parent);
		obj.transform.position = new Vector3(x, y, z);
		obj.tag = tag;
		return obj;
	}

	// A shown object that a touch can hit: a box of the given size.
	static GameObject Solid(GameObject obj, float width = 0.8f, float height = 0.8f, float depth = 0.8f)
	{
		obj.AddComponent<Renderer>();
		Collider box = obj.AddComponent<Collider>();
		box.size = new Vector3(width, height, depth);
		return obj;
	}

	// A game's target: a trigger tall and deep enough to take an item dropped at its place on screen.
	static T Target<T>(string name, float x, GameObject popup) where T : MonoBehaviour, new()
	{
		GameObject target = Make(name, x, 0, 0, popup);
		// A 0.8 Solid item overlaps this box when its x is within (2 + 0.8) / 2 = 1.4 of the
		// target's and its y and z within 20.4, so mainly x decides.
		target.AddComponent<Collider>().size = new Vector3(2, 40, 40);
		target.collider.isTrigger = true;
		// Under the pop-up prefab, the target enters the scene only in Pop_Up's copy, which gets
		// its own copy of this component.
		return target.AddComponent<T>();
	}

	// A pop-up prefab with its items at their home positions and its info.
	static GameObject Popup(int n, params (string tag, float x, float y, float z)[] items)
	{
		// Prefab runs before the children exist; they stay out of the scene anyway because their
		// parent is out of it.
		GameObject popup = new GameObject("Popup" + n).Prefab();
		// Each item's tag is its name: GameLogic.TakeItem checks its prefix and reads the Cam_Tilt
		// field move_ plus that tag.
		foreach (var item in items) Solid(Make(item.tag, item.x, item.y, item.z, popup, item.tag));
		GameObject info = Make("Info" + n, 0, -4, 0, popup, "sceneInfo");
		info.AddComponent<Renderer>().enabled = false;
		info.AddComponent<AudioSource>().clip = new AudioClip("info" + n);
		return popup;
	}

	static void BuildScene()
	{
		GameObject book = Make("Book", 0, -4, 0);
		book.AddComponent<AudioSource>();
		book.AddComponent<Narr_Switch>().story = new[] { new AudioClip("story1"), new AudioClip("story2"), new AudioClip("story3") };
		foreach (string name in new[] { "Front", "Page1", "Page2", "Page3", "Page4", "Page5", "Page6", "Page7", "Back" })
		{
			GameObject page = Make(name, 0, -4, 0);
			page.AddComponent<AudioSource>().clip = new AudioClip("flip");
			page.AddComponent<Animation>();
		}
		Make("A_G_Title", 0, 5, 0).AddComponent<Renderer>();
		Solid(Make("Read_A", -2, 3, 0, null, "read_tome"));
		Solid(Make("Read_B", 2, 3, 0, null, "read_myself"));

		GameObject main = Make("Main Camera", 0, 10, -10, null, "MainCamera");
		main.transform.rotation = Quaternion.Euler(45, 0, 0);
		main.AddComponent<Camera>();
		main.AddComponent<Animation>();
		main.AddComponent<CameraRotate>();
		Make("GUI_Camera", 100, 0, -10).AddComponent<Camera>();
		string[] toolbar = { "Backward_ui", "Home_ui", "Music_ui", "Info_ui", "Forward_ui" };
		// On the GUI camera's screen these buttons fall at x 240, 320, 400, 480 and 560, y 40.
		for (int i = 0; i < toolbar.Length; i++) Solid(Make(toolbar[i], 96 + 2 * i, -5, 0), 1, 1, 1);
		GameObject.Find("Forward_ui").AddComponent<Button_forward>();
		// It has no collider, so no touch ray hits it.
		GameObject blink = Make("Forward_ui_M", 104, -5, 0);
		blink.AddComponent<Renderer>();
		blink.AddComponent<Animation>();

		GameObject summer = Popup(1, ("summ_bskt_up", 1.63f, 3.64f, 1.08f), ("summ_candy_up", 3.84f, 3.72f, 1.1f),
			("summ_lollipop", -2.37f, 2.81f, -4.37f), ("summ_bskt_down", 5.74f, 0.72f, -0.68f),
			("summ_candy_down", -1.76f, 0.75f, -1.23f), ("summ_violin", 2.82f, 4.06f, 1.14f));
		Target<GameLogic_Summer>("Summer_target", -8, summer);
		// Untagged, so GameLogic.TakeItem never takes the ant.
		GameObject ant = Solid(Make("ant", -4.5f, 3, 0, summer));
		ant.AddComponent<Animation>();
		ant.AddComponent<AudioSource>();
		ant.AddComponent<Ani_Wriggle>().effectSound = new AudioClip("wriggle");
		GameObject summerPopup = Make("Summer_popup", 0, 0, 0, null, "Finish").Prefab();
		summerPopup.AddComponent<Renderer>();
		Make("Summer_control", -4.5f, 4, 0, summer).AddComponent<Ani_control_Summer>().popup = summerPopup;

		GameObject autumn = Popup(2, ("autm_acorn", 3.02f, 0.26f, 0.36f), ("autm_nut_up", 0.95f, 1.72f, -0.71f),
			("autm_nut_down", -5.5f, 0.56f, 1.36f), ("autm_cheese", 0.42f, 0.7f, 2.76f), ("autm_grain", 5.57f, 0.49f, 2.9f));
		Target<GameLogic_Autumn>("Autumn_target", 8, autumn);

		// Two wnt_snow_ items for the box target at x -8, four wnt_ant_ items for the ant target
		// at x 8.
		GameObject winter = Popup(3, ("wnt_snow_b", 3.5f, 0.16f, 2.6f), ("wnt_snow_a", -1.8f, 0.59f, 1.5f),
			("wnt_ant_acorn", -2.9f, 0.8f, 2.6f), ("wnt_ant_cheese", -1.8f, 0.6f, 2.6f),
			("wnt_ant_muffler", -0.7f, 1.1f, 2.4f), ("wnt_ant_nut", -4.2f, 0.5f, 2f));
		Target<GameLogic_Winter_ant>("Ant_target", 8, winter);
		Target<GameLogic_Winter_left_box>("Box_target", -8, winter);
		Solid(Make("door", 5, 3, 0, winter, "door"));
		GameObject openDoor = Make("Door_open", 5, 3, 0).Prefab();
		openDoor.AddComponent<Renderer>();

		// Made last, so each frame runs its Start and Update after those of the objects above.
		GameObject controller = Make("Cam_Tilt", 0, 0, 0);
		controller.AddComponent<Cam_Tilt>().audioBgmClip = new AudioClip("bgm");
		controller.AddComponent<Pop_Up>().popups = new[] { summer, autumn, winter };
		controller.AddComponent<Door_Open>().door = openDoor;
	}
}
