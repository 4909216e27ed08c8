/*
 * Drives the picture book through text commands and checks both what it logs to the console and
 * the state of its scene. The constructor points Console output at a StringWriter and starts the
 * program. Run clears that buffer, feeds each command in order to Program.Do, and returns only the
 * text those commands wrote. Small helpers read the scene: whether a renderer is on, whether two
 * objects sit together on screen, how many open doors exist, and static Cam_Tilt flags read by
 * reflection. TurnTo walks from the cover to a page so each test can begin where its behaviour
 * lives.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scene and the script flags are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the book as example/ does and drives it with the example's commands.
public class BookTests
{
	/// <summary>
	/// Holds everything written since the last Run, so before the first Run it still holds what
	/// Program.Start wrote.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance for each test, so every test redirects output and calls
	/// Program.Start again.
	/// </summary>
	public BookTests()
	{
		Console.SetOut(output);
		Program.Start();
	}

	string Run(params string[] commands)
	{
		// Clearing first means the returned text belongs only to these commands and not to earlier
		// steps.
		output.GetStringBuilder().Clear();
		foreach (string command in commands) Program.Do(command);
		return output.ToString();
	}

	/// <summary>
	/// Looked up on every access rather than cached, so each use reads whichever Cam_Tilt object
	/// the scene holds at that moment.
	/// </summary>
	static Cam_Tilt Book { get { return GameObject.Find("Cam_Tilt").GetComponent<Cam_Tilt>(); } }

	static bool Shown(string name) { return GameObject.Find(name).renderer.enabled; }

	// Whether the object is where the other one is on the main camera's screen.
	static bool At(string name, string place)
	{
		// Compares screen positions, not world positions, so depth is ignored.
		Vector3 d = Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position)
			- Camera.main.WorldToScreenPoint(GameObject.Find(place).transform.position);
		// A square test per axis: a gap of (15, -10) pixels counts as together, (25, 0) does not.
		return Math.Abs(d.x) < 20 && Math.Abs(d.y) < 20;
	}

	/// <summary>
	/// Only untagged objects are searched, so an open-door clone with any tag is not counted.
	/// </summary>
	static int OpenDoors() { return GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "Door_open(Clone)"); }

	/// <summary>
	/// GetValue(null) works only for a static field, and GetField finds only public ones; the cast
	/// needs a bool field.
	/// </summary>
	static bool Flag(string name) { return (bool)typeof(Cam_Tilt).GetField(name).GetValue(null); }

	// From the cover in read-to-me mode to the page, each flip and pop-up finished.
	void TurnTo(int page)
	{
		// From the cover, Read_A picks read-to-me mode; a later page is left as it is.
		if (Book.nNow == 0) Run("tap Read_A");
		while (Book.nNow < page) Run("tap Forward_ui", "wait 2.2");
	}

	/// <summary>
	/// Item names by page: summer on page 3, autumn on 5, winterAnt on 7; each has move_ and
	/// moving_ flags on Cam_Tilt.
	/// </summary>
	static readonly string[] summer = { "summ_bskt_up", "summ_candy_up", "summ_lollipop", "summ_bskt_down", "summ_candy_down", "summ_violin" };
	static readonly string[] autumn = { "autm_acorn", "autm_nut_up", "autm_nut_down", "autm_cheese", "autm_grain" };
	static readonly string[] winterAnt = { "wnt_ant_acorn", "wnt_ant_cheese", "wnt_ant_muffler", "wnt_ant_nut" };

	// What the book does

	[Fact]
	public void OpeningTheBookPlaysMusicShowsTheAdAndTiltsTheCamera()
	{
		// Read without Run, so this is the startup text.
		string start = output.ToString();
		Assert.Contains("audio Cam_Tilt: play bgm", start);
		Assert.True(Book.audio.loop);
		Assert.Contains("android: toggleAd(1)", start);
		Assert.Contains("animation Main Camera: Camera_Tilt", start);
		Assert.False(Shown("Info_ui") || Shown("Forward_ui_M"));
	}

	[Fact]
	public void PickingReadItMyselfOpensTheCover()
	{
		string opened = Run("tap Read_B");
		Assert.False(Book.readtome);
		Assert.Equal(1, Book.nNow);
		Assert.False(Shown("A_G_Title") || Shown("Read_A") || Shown("Read_B"));
		Assert.Contains("android: toggleAd(0)", opened);
	}

	[Fact]
	public void TurningForwardPlaysEachPageWithNarrationAndPopUps()
	{
		Run("tap Read_A");
		for (int page = 2; page <= 9; page++)
		{
			string turned = Run("tap Forward_ui", "wait 1.1");
			// Pages 3, 5 and 7 are the game pages with a pop-up and a turning camera.
			bool game = page == 3 || page == 5 || page == 7;
			Assert.Equal(page, Book.nNow);
			// Reaching page p flips sheet p-1; page 9 flips the back cover instead.
			Assert.Contains(page < 9 ? "animation Page" + (page - 1) + ": Page" + (page - 1) + "_ani_F" : "animation Back: Flip_Back_F", turned);
			// Integer division maps page 2 to story1, 4 to story2 and 6 to story3; odd pages play
			// no narration.
			Assert.Equal(page == 2 || page == 4 || page == 6, turned.Contains("audio Book: play story" + page / 2));
			// Same division: page 3 shows Popup1, 5 Popup2, 7 Popup3.
			Assert.Equal(game, GameObject.Find("Popup" + page / 2 + "(Clone)") != null);
			Assert.Equal(game, Camera.main.GetComponent<CameraRotate>().enabled);
			Assert.Equal(page == 9, turned.Contains("android: toggleAd(1)"));
		}
	}

	[Fact]
	public void TurningBackwardMirrorsItBackToTheCover()
	{
		// Two quick forward taps and a wait end on page 3 with Popup1 up.
		Run("tap Read_A", "tap Forward_ui", "tap Forward_ui", "wait 2.2");
		string back = Run("tap Backward_ui");
		Assert.Equal(2, Book.nNow);
		Assert.Contains("animation Page2: Page2_ani_B", back);
		Assert.Contains("audio Book: play story1", back);
		Assert.Null(GameObject.Find("Popup1(Clone)"));
		Assert.False(Camera.main.GetComponent<CameraRotate>().enabled);

		// Back from 2 to 1 to the cover; the wait lets the title and both read buttons return.
		back = Run("tap Backward_ui", "tap Backward_ui", "wait 0.6");
		Assert.Equal(0, Book.nNow);
		Assert.True(Shown("A_G_Title") && Shown("Read_A") && Shown("Read_B"));
		Assert.Contains("android: toggleAd(1)", back);
		Run("tap Read_B");
		Assert.Equal(1, Book.nNow);
	}

	[Fact]
	public void MusicButtonPausesAndResumesTheMusic()
	{
		Assert.Contains("audio Cam_Tilt: pause", Run("tap Music_ui"));
		Assert.False(Book.audio.isPlaying);
		Assert.Contains("audio Cam_Tilt: play bgm", Run("tap Music_ui"));
		Assert.True(Book.audio.isPlaying);
	}

	[Fact]
	public void HomeStopsTheMusicAndLoadsTheBookAgain()
	{
		TurnTo(3);
		Run("drag summ_violin Summer_target");
		// The drop on the target clears the item's move flag; the home tap must set it back.
		Assert.False(Cam_Tilt.move_summ_violin);

		string home = Run("tap Home_ui");
		Assert.Contains("audio Cam_Tilt: stop", home);
		Assert.Contains("android: toggleAd(1)", home);
		Assert.Equal(0, Book.nNow);
		Assert.True(Shown("A_G_Title"));
		Assert.Null(GameObject.Find("Popup1(Clone)"));
		Assert.True(Cam_Tilt.move_summ_violin);
	}

	[Fact]
	public void InfoShowsThePageInfoUntilTheNextTap()
	{
		TurnTo(3);
		Assert.Contains("audio Info1: play info1", Run("tap Info_ui"));
		Assert.True(Shown("Info1"));
		// A tap elsewhere on the page is enough to hide the info.
		Run("tap Page3");
		Assert.False(Shown("Info1"));
	}

	[Fact]
	public void DraggedItemFollowsTheTouchThenGlidesHome()
	{
		TurnTo(3);
		Vector3 home = GameObject.Find("summ_violin").transform.position;
		Run("drag summ_violin Page3");
		Assert.True(At("summ_violin", "Page3"));
		Assert.True(Cam_Tilt.moving_summ_violin);
		Run("wait 2");
		// Within 0.01 of where it started once the 2 second glide ends.
		Assert.True((GameObject.Find("summ_violin").transform.position - home).magnitude < 0.01f);
		Assert.False(Cam_Tilt.moving_summ_violin);
	}

	[Fact]
	public void AllItemsOnTheTargetCompleteTheMission()
	{
		TurnTo(3);
		foreach (string item in summer) Run("drag " + item + " Summer_target");
		Vector3[] dropped = summer.Select(item => GameObject.Find(item).transform.position).ToArray();
		Run("wait 2");
		// Items dropped on the target stay where they landed instead of gliding home.
		Assert.Equal(dropped, summer.Select(item => GameObject.Find(item).transform.position));
		Assert.All(summer, item => Assert.False(Flag("move_" + item)));
		Assert.True(Cam_Tilt.isMissionComplete);
		// The marked forward button stands in for the plain one until it is tapped.
		Assert.True(!Shown("Forward_ui") && Shown("Forward_ui_M"));
		Run("tap Forward_ui");
		Assert.True(Shown("Forward_ui") && !Shown("Forward_ui_M"));
	}

	[Fact]
	public void DoorOpensOnceTheBoxIsFullAndGoesWithThePage()
	{
		TurnTo(7);
		Run("drag wnt_snow_a Box_target", "drag wnt_snow_b Box_target", "tap door");
		Assert.Equal(1, OpenDoors());
		Run("tap Forward_ui");
		Assert.Equal(0, OpenDoors());
	}

	[Fact]
	public void DragOverEmptySpaceTurnsTheCamera()
	{
		TurnTo(3);
		Run("drag Page3 Forward_ui");
		// A drag that starts on the page background turns the camera about its vertical axis.
		Assert.NotEqual(0, Camera.main.transform.rotation.eulerAngles.y);
	}

	[Fact]
	public void BackKeyAsksForTheExitDialog()
	{
		// The log line is matched exactly as the program writes it.
		Assert.Contains("android: showDilog(, )", Run("key Escape"));
	}

	[Fact]
	public void TappingTheAntWriggles()
	{
		TurnTo(3);
		string tapped = Run("tap ant");
		Assert.Contains("audio ant: play wriggle", tapped);
		Assert.Contains("animation ant: Wriggle", tapped);
	}

	[Fact]
	public void SummerKeysMakeAPopupAndRemoveTheAnt()
	{
		TurnTo(3);
		// E is held for 0.2 seconds, then released so later steps do not still see it held.
		Input.keys.Add(KeyCode.E);
		Run("wait 0.2");
		Input.keys.Remove(KeyCode.E);
		GameObject[] popups = GameObject.FindGameObjectsWithTag("Finish");
		Assert.Single(popups);
		Assert.Equal(GameObject.Find("Summer_control").transform.position, popups[0].transform.position);
		Run("key D");
		Assert.Null(GameObject.Find("ant"));
	}

	[Fact]
	public void ButtonMessageLogsPressed()
	{
		Assert.Contains("Pressed", Run("send Forward_ui ButtonPressed"));
	}

	// The rules beneath it

	[Fact]
	public void TapDuringAFlipIsIgnoredAndTurningIsNotLockedAfter()
	{
		// Three taps from page 1 end on page 3, so one tap is dropped; the fourth, after the wait,
		// still turns.
		Run("tap Read_A", "tap Forward_ui", "tap Forward_ui", "tap Forward_ui", "wait 1.1");
		Assert.Equal(3, Book.nNow);
		Run("tap Forward_ui");
		Assert.Equal(4, Book.nNow);
	}

	[Fact]
	public void EachGlideHomeClearsItsOwnMovingFlag()
	{
		string[] all = summer.Concat(autumn).Concat(winterAnt).ToArray();
		foreach (string item in all)
		{
			// The list runs summer, autumn, winter, so TurnTo only ever moves forward, to pages 3,
			// 5 and 7.
			TurnTo(item.StartsWith("summ") ? 3 : item.StartsWith("autm") ? 5 : 7);
			Run("drag " + item + " Page" + Book.nNow);
			// Only the dragged item's moving flag is set, and the glide clears it.
			Assert.All(all, other => Assert.Equal(other == item, Flag("moving_" + other)));
			Run("wait 2");
			Assert.All(all, other => Assert.False(Flag("moving_" + other)));
		}
	}

	[Fact]
	public void GlidingItemCantBeGrabbedButASnowPileCan()
	{
		TurnTo(7);
		// The first drag starts a glide home; the second drag finds it still gliding and leaves
		// it.
		Run("drag wnt_ant_nut Page7", "drag wnt_ant_nut Ant_target");
		Assert.False(At("wnt_ant_nut", "Ant_target"));
		Assert.True(Cam_Tilt.move_wnt_ant_nut);

		Run("drag wnt_snow_b Page7", "drag wnt_snow_b Box_target");
		Assert.True(At("wnt_snow_b", "Box_target"));
		Assert.False(Cam_Tilt.move_wnt_snow_b);
	}

	[Fact]
	public void Page5ItemsAreLockedUntilThePopUpHasRisen()
	{
		// Page 3's pop-up is taken away before it has risen, so completeAni is still false.
		Run("tap Read_A", "tap Forward_ui", "tap Forward_ui", "wait 1.1", "tap Forward_ui", "tap Forward_ui", "wait 1.1");
		Assert.Equal(5, Book.nNow);
		Run("drag autm_acorn Page5");
		// Straight after arriving the drag does nothing; one second later it works.
		Assert.False(At("autm_acorn", "Page5"));
		Run("wait 1", "drag autm_acorn Page5");
		Assert.True(At("autm_acorn", "Page5"));
	}

	[Fact]
	public void InfoNoLongerOpensOnceTheMissionIsComplete()
	{
		TurnTo(7);
		// The four ant items on Ant_target complete the page 7 mission.
		foreach (string item in winterAnt) Run("drag " + item + " Ant_target");
		Assert.True(Cam_Tilt.isMissionComplete);
		Run("tap Info_ui");
		Assert.False(Shown("Info3"));
	}

	[Fact]
	public void DoorOpensOnlyWithBothPilesInAndOnlyOnce()
	{
		TurnTo(7);
		// Taps before the box holds both piles open nothing.
		Run("tap door", "drag wnt_snow_a Box_target", "tap door");
		Assert.Equal(0, OpenDoors());
		// A second tap with the door open adds no further door.
		Run("drag wnt_snow_b Box_target", "tap door", "tap door");
		Assert.Equal(1, OpenDoors());
	}

	[Fact]
	public void ExitDialogIsAskedOnceUntilTheBookIsLoadedAgain()
	{
		string asked = Run("key Escape", "key Escape", "tap Home_ui", "key Escape");
		// Split yields one more piece than matches: "a showDilog b showDilog c" gives 3 pieces, so
		// 2 dialogs.
		Assert.Equal(2, asked.Split("showDilog").Length - 1);
	}

	[Fact]
	public void CameraDoesNotTurnOffGamePagesOrWhileAnItemIsDragged()
	{
		// Page 2 has no game, so this drag must leave the camera still.
		Run("tap Read_A", "tap Forward_ui", "drag Page2 Forward_ui");
		// A drag that starts on an item moves the item, not the camera.
		Run("tap Forward_ui", "wait 2.2", "drag summ_violin Forward_ui");
		Assert.Equal(3, Book.nNow);
		Assert.Equal(0, Camera.main.transform.rotation.eulerAngles.y);
	}
}
