/*
 * Scenario tests cover the four knee steps in play order: cleaning at level 22, skin cutting at
 * 23, bone fixing at 24 and skin joining at 25. The last of these saves progress and loads scene
 * 30. Each test loads its level and builds the scene script and every tool. Tools call the scene
 * by method name when pressed and when they reach their pointer, and gpTools lists them in the
 * order the scene reveals them. The tests then drag the tools or call scene methods directly, and
 * assert on activation, sprite alpha, Game.ToolCounter and the loaded level. Tool, KneeTool, Spots
 * and Fade are the shared builders; tools that are not pressed yet start inactive at x = -4.
 */
using UnityEngine;
using UnityHost;
using Xunit;

// Knee: cleaning, skin cutting, bone fixing, skin joining.
public class KneeTests : World
{
	// A DragAndColide tool as the scene sets it: slides to its own x, calls the scene on press and on meeting its pointer.
	static DragAndColide Tool(string name, float x, float y, GameObject scene, string onClick, GameObject pointer, string onHit, bool active = true)
	{
		GameObject o = Parts(Box(name, null, x, y));
		// moveTo together with XPos_moveOnActive = x is what the tests rely on when they expect a
		// tool dropped off target to end up back at its own x.
		o.AddComponent<moveTo>();
		DragAndColide d = o.AddComponent<DragAndColide>();
		d.XPos_moveOnActive = x;
		d.targetObject = scene;
		d.targetFunctionOnClick = onClick;
		d.collisionObject = pointer;
		d.targetFunction = onHit;
		// Passing false builds a tool that stays hidden until the scene reveals it.
		o.SetActive(active);
		return d;
	}

	[Fact]
	public void SkinCutting_MarkerThenFourScalpelCutsThenOpenersOpenTheKnee()
	{
		Application.LoadLevel(23);
		Engine.Frame();
		KneeSkinCuttingScene scene = Script<KneeSkinCuttingScene>("Scene", 50, 50);
		GameObject s = scene.gameObject;
		// The marker pointer sits at (0, 2) and the opener pointers at (-2, 2) and (2, 2); the
		// drags below target these exact points.
		Place(scene.markerPointer, 0, 2, false);
		Place(scene.leftOpenerPointer, -2, 2, false);
		Place(scene.rightOpenerPointer, 2, 2, false);
		scene.markerLine.SetActive(false);
		scene.OpenChest.SetActive(false);
		scene.nextButton.SetActive(false);
		scene.Balloons.SetActive(false);
		scene.cutComplete.SetActive(false);
		DragAndColide marker = Tool("Marker", -4, -4, s, "MarkerBtnPressed", scene.markerPointer, "MarkerCollidedWithPointer");
		scene.marker = marker.gameObject;
		// The four cut pointers have their renderers off, and each renderer turning on is the sign
		// that the scalpel reached that cut.
		GameObject[] cuts = Kids(scene.scalpelPointers, 4, -3, 1, 2);
		foreach (GameObject cut in cuts) Parts(cut).GetComponent<MeshRenderer>().enabled = false;
		scene.scalpelPointers.SetActive(false);
		KneeScalpelDMC scalpel = Script<KneeScalpelDMC>("Scalpel", -4, -4);
		scalpel.gameObject.AddComponent<moveTo>();
		scalpel.skinCutting_Objects = scene;
		// The scalpel is its own colliding object and checks against all four cuts at once through
		// collisionObjects.
		scalpel.collidingObject = scalpel.gameObject;
		scalpel.targetObject = s;
		scalpel.targetFunctionOnClick = "ScalpelBtnPressed";
		scalpel.collisionObjects = cuts;
		scalpel.XPos_moveOnActive = -4;
		scalpel.gameObject.SetActive(false);
		scene.leftOpener = Tool("LeftOpener", -4, -4, s, "LeftOpenerBtnPressed", scene.leftOpenerPointer, "leftOpennerCollidedWithPointer", false).gameObject;
		scene.rightOpener = Tool("RightOpener", -4, -4, s, "RightOpenerBtnPressed", scene.rightOpenerPointer, "RightOpennerCollidedWithPointer", false).gameObject;
		// The right opener is absent from gpTools; the test expects it to appear only after the
		// left opener is placed.
		scene.gpTools = new[] { marker.gameObject, scalpel.gameObject, scene.leftOpener };
		Engine.Frame();
		Assert.Contains("Level_2_8_2", Engine.events);

		// The marker dropped away from its pointer goes back; no line, no next tool.
		Engine.Drag(marker.gameObject, new Vector3(4, -1, 0));
		Assert.Equal(-4f, marker.transform.position.x, 2);
		Assert.True(scene.markerPointer.activeSelf);
		Assert.False(scene.markerLine.activeSelf);
		// A 6 s wait after the miss shows nothing advances: ToolCounter stays 0.
		Engine.Run(6f);
		Assert.Equal(0, Game.ToolCounter);

		Engine.Drag(marker.gameObject, new Vector3(0, 2, 0));
		Assert.True(scene.markerLine.activeSelf);
		Assert.False(scene.markerPointer.activeSelf);
		// Within 5.5 s of the marker line appearing, the counter reaches 1, the scalpel appears
		// and the marker has left to x = -10.
		Engine.Run(5.5f);
		Assert.Equal(1, Game.ToolCounter);
		Assert.True(scalpel.gameObject.activeSelf);
		Assert.Equal(-10f, marker.transform.position.x, 2);

		foreach (GameObject cut in cuts)
		{
			Engine.Drag(scalpel.gameObject, cut.transform.position);
			Assert.True(cut.GetComponent<MeshRenderer>().enabled);
		}
		// Once all four cuts are shown and 2.5 s have passed, cutComplete appears, the pointers
		// hide, the counter reaches 2 and the left opener is shown.
		Engine.Run(2.5f);
		Assert.True(scene.cutComplete.activeSelf);
		Assert.False(scene.scalpelPointers.activeSelf);
		Assert.Equal(2, Game.ToolCounter);
		Assert.True(scene.leftOpener.activeSelf);

		Engine.Drag(scene.leftOpener, new Vector3(-2, 2, 0));
		Assert.True(scene.rightOpener.activeSelf);
		Engine.Drag(scene.rightOpener, new Vector3(2, 2, 0));
		Engine.Run(2.5f);
		Assert.True(scene.OpenChest.activeSelf);
		Assert.False(scene.cutComplete.activeSelf);
		Assert.True(scene.nextButton.activeSelf);
		Assert.True(scene.Balloons.activeSelf);
		Assert.False(scene.Clock.activeSelf);

		// NextScene loads level 24 and resets the counter to 0.
		Click(s, "NextScene");
		Assert.Equal(24, Application.loadedLevel);
		Assert.Equal(0, Game.ToolCounter);
		NoErrors();
	}

	[Fact]
	public void SkinJoining_OpenersOffThenSixStitchesThenBandageAndNextSavesTheLevel()
	{
		// Scene 30 is registered so that the final Next has a level to load.
		Engine.AddScene("Last", 30);
		Application.LoadLevel(25);
		Engine.Frame();
		// NextLevel is set to 8, which the final Next is expected to save as GameLevel and then
		// raise to 9.
		Game.NextLevel = 8;
		KneeSkinJoiningScene scene = Script<KneeSkinJoiningScene>("Scene", 50, 50);
		GameObject s = scene.gameObject;
		// Each opener gets a moveTo set to leave the screen, left disabled, so they stay in place
		// until the button presses send them to x = -10.
		scene.leftOpener.AddComponent<moveTo>().MoveOutOfScreen = true;
		scene.rightOpener.AddComponent<moveTo>().MoveOutOfScreen = true;
		scene.leftOpener.GetComponent<moveTo>().enabled = false;
		scene.rightOpener.GetComponent<moveTo>().enabled = false;
		Place(scene.leftOpener, -1, 2, true);
		Place(scene.rightOpener, 1, 2, true);
		scene.rightOpenerPointer.SetActive(false);
		scene.woundStichingAni.SetActive(false);
		scene.OpenChest.SetActive(false);
		scene.bandage.SetActive(false);
		scene.nextButton.SetActive(false);
		scene.Balloons.SetActive(false);
		// Seven stitches, where index 0 is the starting state and each stitch k from 1 to 6
		// carries the pointer that leads to it. The pointers sit at x = -3 + k, that is -2 to 3,
		// and only pointer 1 starts active; each stitch fades in at 0.1 per step once its fade is
		// enabled.
		scene.Stiches = new GameObject[7];
		GameObject[] pointers = new GameObject[6];
		for (int k = 0; k < 7; k++)
		{
			scene.Stiches[k] = Parts(Obj("Stitch" + k));
			FadeOut fade = scene.Stiches[k].AddComponent<FadeOut>();
			fade.FadingIn = true;
			fade.alphaRate = 0.1f;
			fade.enabled = false;
			if (k > 0) pointers[k - 1] = Place(Box("Pointer" + k, scene.Stiches[k]), -3 + k, 1, k == 1);
		}
		NeedleStiching needle = Script<NeedleStiching>("Needle", -1, -3.94f);
		needle.gameObject.AddComponent<moveTo>().MoveOutOfScreen = true;
		needle.GetComponent<moveTo>().enabled = false;
		needle.SkinJoiningScene_Objects = scene;
		needle.collidingObject = needle.gameObject;
		// An empty method name means the needle calls nothing on the scene when pressed.
		needle.targetFunctionOnClick = "";
		needle.collisionObjects = pointers;
		needle.XPos_moveOnActive = -1;
		needle.gameObject.SetActive(false);
		scene.needle = needle.gameObject;
		GameObject bandagePointer = Box("BandagePointer", null, 0, 1);
		// The roll calls MoveBandageOut when it reaches the pointer at (0, 1) and calls nothing on
		// press.
		DragAndColide roll = Tool("BandageRoll", -4, -4, s, "", bandagePointer, "MoveBandageOut", false);
		scene.bandageRoll = roll.gameObject;
		scene.gpTools = new[] { scene.leftOpener, needle.gameObject, roll.gameObject };
		Engine.Frame();
		Assert.Contains("Level_2_8_4", Engine.events);

		Click(s, "LeftOpenerBtnPressed");
		// Pressing the left opener is what reveals the right opener's pointer.
		Assert.True(scene.rightOpenerPointer.activeSelf);
		Click(s, "RightOpenerBtnPressed");
		// 2.1 s after both presses, both openers are at x = -10, the stitching animation is on,
		// the counter is 1 and the needle is shown.
		Engine.Run(2.1f);
		Assert.Equal(-10f, scene.leftOpener.transform.position.x, 2);
		Assert.Equal(-10f, scene.rightOpener.transform.position.x, 2);
		Assert.True(scene.woundStichingAni.activeSelf);
		Assert.Equal(1, Game.ToolCounter);
		Assert.True(needle.gameObject.activeSelf);

		// The needle dropped away from the stitch point goes back; no stitch made.
		Engine.Drag(needle.gameObject, new Vector3(3, -1, 0));
		Assert.Equal(-1f, needle.transform.position.x, 2);
		Assert.True(pointers[0].activeSelf);

		// Each pointer is active before its drag and hidden after it. Two seconds later stitch k
		// is fully opaque and stitch k-1 is hidden, so each stitch replaces the one before.
		for (int k = 1; k <= 6; k++)
		{
			Assert.True(pointers[k - 1].activeSelf);
			Engine.Drag(needle.gameObject, pointers[k - 1].transform.position);
			Assert.False(pointers[k - 1].activeSelf);
			Engine.Run(2f);
			Assert.True(scene.Stiches[k].GetComponent<tk2dSprite>().color.a >= 1f);
			Assert.False(scene.Stiches[k - 1].activeSelf);
		}
		// 3.2 s after the sixth stitch, the needle is off screen, the bandage and roll are shown
		// and the counter is 2.
		Engine.Run(3.2f);
		Assert.Equal(-10f, needle.transform.position.x, 2);
		Assert.True(scene.bandage.activeSelf);
		Assert.Equal(2, Game.ToolCounter);
		Assert.True(roll.gameObject.activeSelf);

		Engine.Drag(roll.gameObject, bandagePointer.transform.position);
		Engine.Run(7f);
		Assert.Equal(-10f, roll.transform.position.x, 2);
		Assert.False(scene.Clock.activeSelf);
		Assert.True(scene.Balloons.activeSelf);
		Assert.True(scene.nextButton.activeSelf);

		// The next button, given a tk2dButton here, is passed to onNextClick as its argument.
		scene.nextButton.AddComponent<tk2dButton>();
		Click(s, "onNextClick", scene.nextButton);
		// GameLevel is saved as the old NextLevel of 8, NextLevel becomes 9 and scene 30 is
		// loaded.
		Assert.Equal(8, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal(9, Game.NextLevel);
		Assert.Equal(30, Application.loadedLevel);
		NoErrors();
	}

	// The scene's own stitch counter (NeedleBtnPressed, NeedleCollidedWithPointer, Needle_Reposition) walks the six stitches.
	[Fact]
	public void SkinJoining_SceneCounterMovesOnToEachOfTheSixStitches()
	{
		// No level is loaded; the scene's own methods are called directly with no needle, to check
		// only its stitch counter.
		KneeSkinJoiningScene scene = Script<KneeSkinJoiningScene>("Scene", 50, 50);
		scene.Stiches = new GameObject[7];
		for (int k = 0; k < 7; k++)
		{
			// Only stitch 0 starts active; stitch k gets a pointer child, and only stitch 1's
			// pointer is active.
			scene.Stiches[k] = Parts(Obj("Stitch" + k, null, 0, 0, k == 0));
			scene.Stiches[k].AddComponent<FadeOut>().enabled = false;
			Box("Pointer" + k, scene.Stiches[k], 0, 0, k == 1);
		}
		Engine.Frame();
		for (int k = 1; k <= 6; k++)
		{
			Click(scene.gameObject, "NeedleBtnPressed");
			Assert.True(scene.Stiches[k].activeSelf);
			Click(scene.gameObject, "NeedleCollidedWithPointer");
			Assert.True(scene.Stiches[k].GetComponent<FadeOut>().enabled);
			// 0.6 s after the collision, the previous stitch is hidden and, for stitches before
			// the sixth, the next stitch's first child is active.
			Engine.Run(0.6f);
			Assert.False(scene.Stiches[k - 1].activeSelf);
			if (k < 6) Assert.True(scene.Stiches[k + 1].transform.GetChild(0).gameObject.activeSelf);
		}
		NoErrors();
	}

	// A tool of the KneeHeartCleaning family on a new Box: pressed it calls the scene, its tip is itself.
	T KneeTool<T>(string name, KneeHeartCleaning scene, string onClick, GameObject[] points) where T : MonoBehaviour, new()
	{
		// Fields are set by name through Set, so this one helper wires CleanerDMC, CreamDMC,
		// BonePartsPicker, DrillDAC and ScrewDriverDAC alike. The tool's own moveTo is added
		// disabled, and the tool starts hidden at x = -4.
		T t = Script<T>(name, -4, -4);
		t.gameObject.AddComponent<moveTo>().enabled = false;
		Set(t, "HeartCleaning_Objects", scene);
		Set(t, "collidingObject", t.gameObject);
		Set(t, "targetObject", scene.gameObject);
		Set(t, "targetFunctionOnClick", onClick);
		Set(t, "collisionObjects", points);
		Set(t, "XPos_moveOnActive", -4f);
		t.gameObject.SetActive(false);
		return t;
	}

	/// <summary>
	/// Makes count boxes at height y from x = -3 in steps of 1.5, then passes each box to part when
	/// it is given. For example, five boxes land at x = -3, -1.5, 0, 1.5 and 3.
	/// </summary>
	static GameObject[] Spots(string name, int count, float y, System.Action<GameObject> part = null)
	{
		GameObject[] spots = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			spots[i] = Parts(Box(name + i, null, -3 + 1.5f * i, y));
			part?.Invoke(spots[i]);
		}
		return spots;
	}

	[Fact]
	public void BoneFixing_EachToolInTurnCountsUpToTheScrewdriverThenNext()
	{
		Application.LoadLevel(24);
		Engine.Frame();
		KneeHeartCleaning scene = Script<KneeHeartCleaning>("Scene", 50, 50);
		GameObject s = scene.gameObject;
		foreach (GameObject o in new[] { scene.nextButton, scene.Balloons, scene.Drop, scene.BSPointer }) o.SetActive(false);
		Place(scene.BSPointer, 0, 2, false);
		Place(scene.tray, -5.18f, -3, true);
		Place(scene.LegBone, 0, 0, true);

		// The three dirt points become children of CleanerPointers, so hiding or showing that
		// parent covers them all.
		GameObject[] dirtPoints = Spots("DirtPoint", 3, 1);
		foreach (GameObject p in dirtPoints) p.transform.SetParent(scene.CleanerPointers.transform);
		scene.CleanerPointers.SetActive(false);
		// Each dirt scales once over 0.5 s, starting disabled; the loop below expects its x scale
		// to reach 0 after the cleaner touches it.
		GameObject[] dirts = Spots("Dirt", 3, 1, d => { var sc = d.AddComponent<ScaleUpDownNew>(); sc.ScaleToOnceFlag = true; sc.time = 0.5f; sc.enabled = false; });
		CleanerDMC cleaner = KneeTool<CleanerDMC>("Cleaner", scene, "CleanerBtnPressed", dirtPoints);
		cleaner.dirts = dirts;

		GameObject[] bumpPoints = Spots("BumpPoint", 5, 2);
		foreach (GameObject p in bumpPoints) p.transform.SetParent(scene.Pointers.transform);
		scene.Pointers.SetActive(false);
		// Each bump gets a hidden Cream child that is expected to show when the cream touches the
		// bump, plus a disabled one-shot scale.
		GameObject[] bumps = Spots("Bump", 5, 2, b => { Obj("Cream", b, 0, 0, false); var sc = b.AddComponent<ScaleUpDownNew>(); sc.ScaleToOnceFlag = true; sc.time = 0.5f; sc.enabled = false; });
		foreach (GameObject b in bumps) b.GetComponent<BoxCollider>().enabled = false;
		CreamDMC cream = KneeTool<CreamDMC>("Cream", scene, "CreamBtnPressed", bumpPoints);
		cream.Bumps = bumps;

		DragAndColide straightener = Tool("Straightener", -4, -4, s, "BSBtnPressed", scene.BSPointer, "BSCollidedWithCotton", false);
		scene.BoneStraightner = straightener.gameObject;

		GameObject[] fragments = Spots("Fragment", 3, 1);
		GameObject[] inTray = Spots("InTray", 3, 10, f => f.SetActive(false));
		BonePartsPicker picker = KneeTool<BonePartsPicker>("BonePicker", scene, "", fragments);
		picker.BoneInTray = inTray;
		// The inactive Holding child is the picker's child 0, which is expected to show while it
		// carries a fragment.
		Obj("Holding", picker.gameObject, -4, -4, false);
		scene.BonePicker = picker.gameObject;

		GameObject[] drillPoints = Kids(scene.DrillPointers, 4, -2, 1, 1.5f);
		// Drill points 2 and 3 start hidden; they are expected to appear when the up and down
		// screws land on points 0 and 1.
		drillPoints[2].SetActive(false);
		drillPoints[3].SetActive(false);
		scene.DrillPointers.SetActive(false);
		GameObject[] holes = Spots("Hole", 2, 3, h => { var f = h.AddComponent<FadeOut>(); f.FadingIn = true; f.alphaRate = 0.1f; f.enabled = false; });
		DrillDAC drill = KneeTool<DrillDAC>("Drill", scene, "DrillBtnPressed", new[] { drillPoints[0], drillPoints[1] });
		drill.Holes = holes;

		GameObject screws = Obj("Screws", null, 0, 0, false);
		screws.AddComponent<AudioSource>();
		DragAndColide up = Tool("UpScrew", -4, -4, s, "UpScrewBtnPressed", drillPoints[0], "USCollidedWithPointer");
		DragAndColide down = Tool("DnScrew", -4, -4, s, "DnScrewBtnPressed", drillPoints[1], "DSCollidedWithPointer", false);
		// Both screws sit under one Screws object, and that object, not each screw, is what
		// gpTools lists.
		up.transform.SetParent(screws.transform);
		down.transform.SetParent(screws.transform);
		scene.Up_Screw = up.gameObject;
		scene.Dn_Screw = down.gameObject;
		ScrewDriverDAC driver = KneeTool<ScrewDriverDAC>("ScrewDriver", scene, "", new[] { drillPoints[0], drillPoints[1] });
		Obj("Turning", driver.gameObject, -4, -4).AddComponent<MeshRenderer>();
		scene.screwDriver = driver.gameObject;
		// The screwdriver is kept out of gpTools; it is expected to show once the down screw is
		// placed.
		scene.gpTools = new[] { cleaner.gameObject, cream.gameObject, straightener.gameObject, picker.gameObject, drill.gameObject, screws };
		cleaner.gameObject.SetActive(true);
		Engine.Frame();
		Assert.Contains("Level_2_8_3", Engine.events);

		// The cleaner dropped away from the dirt goes back and cleans nothing.
		Engine.Drag(cleaner.gameObject, new Vector3(4, -1, 0));
		Assert.Equal(-4f, cleaner.transform.position.x, 2);
		Assert.True(scene.CleanerPointers.activeSelf);
		Assert.All(dirtPoints, p => Assert.True(p.activeSelf));

		for (int i = 0; i < 3; i++)
		{
			Engine.Drag(cleaner.gameObject, dirtPoints[i].transform.position);
			Assert.False(dirtPoints[i].activeSelf);
			Engine.Run(2.3f);
			// 2.3 s after a touch, the dirt's x scale has shrunk to 0.
			Assert.Equal(0f, dirts[i].transform.localScale.x, 2);
		}
		Engine.Run(2f);
		Assert.Equal(1, Game.ToolCounter);
		Assert.False(cleaner.gameObject.activeSelf);

		Engine.Run(1f);
		for (int i = 0; i < 5; i++)
		{
			Engine.Drag(cream.gameObject, bumpPoints[i].transform.position);
			// Drop is shown while the cream works on a bump and hidden again 2.3 s later.
			Assert.True(scene.Drop.activeSelf);
			Assert.True(bumps[i].transform.GetChild(0).gameObject.activeSelf);
			Engine.Run(2.3f);
			Assert.False(scene.Drop.activeSelf);
		}
		Engine.Run(2f);
		Assert.Equal(2, Game.ToolCounter);

		Engine.Run(1f);
		// The bone is turned by 30° first so that the straightener has a visible correction to
		// make back to 0°.
		scene.LegBone.transform.rotation = Quaternion.Euler(0, 0, 30);
		Engine.Drag(straightener.gameObject, scene.BSPointer.transform.position);
		Assert.False(scene.BSPointer.activeSelf);
		Engine.Run(2.1f);
		Assert.Equal(0f, scene.LegBone.transform.rotation.eulerAngles.z, 1);
		Assert.Equal(3, Game.ToolCounter);

		Engine.Run(1f);
		Vector3 trayAt = new Vector3(-1.77f, -3, 0);
		for (int i = 0; i < 3; i++)
		{
			// The fragment gesture is built by hand: the picker stays on the fragment for 0.6 s to
			// lift it, then moves to (-1.77, -3) by the tray, where one frame runs before release.
			Engine.Press(picker.transform.position);
			Engine.Move(fragments[i].transform.position);
			Engine.Run(0.6f);
			Assert.False(fragments[i].activeSelf);
			Assert.True(picker.transform.GetChild(0).gameObject.activeSelf);
			Engine.Move(trayAt);
			Engine.Frame();
			Engine.Release();
			Assert.True(inTray[i].activeSelf);
			Engine.Run(0.6f);
		}
		Engine.Run(2f);
		Assert.False(scene.tray.activeSelf);
		Assert.Equal(4, Game.ToolCounter);

		Engine.Run(1f);
		for (int i = 0; i < 2; i++)
		{
			Engine.Drag(drill.gameObject, drillPoints[i].transform.position);
			Engine.Run(3.1f);
			// Each hole has finished fading in 3.1 s after the drill touches its point.
			Assert.True(holes[i].GetComponent<tk2dSprite>().color.a >= 1f);
		}
		Engine.Run(2.5f);
		Assert.Equal(5, Game.ToolCounter);

		// Only the up screw is active at first; placing it shows drill point 2 and makes way for
		// the down screw.
		Engine.Drag(up.gameObject, drillPoints[0].transform.position);
		Engine.Run(1.1f);
		Assert.True(drillPoints[2].activeSelf);
		Engine.Run(1f);
		Engine.Drag(down.gameObject, drillPoints[1].transform.position);
		Engine.Run(1.1f);
		Assert.True(drillPoints[3].activeSelf);
		Assert.True(driver.gameObject.activeSelf);

		Engine.Run(1f);
		for (int i = 0; i < 2; i++)
		{
			// Each drill point hides as soon as the screwdriver reaches it; 3.6 s is allowed for
			// each screw to turn.
			Engine.Drag(driver.gameObject, drillPoints[i].transform.position);
			Assert.False(drillPoints[i].activeSelf);
			Engine.Run(3.6f);
		}
		Engine.Run(2.2f);
		Assert.False(driver.Clock.activeSelf);
		Assert.True(scene.nextButton.activeSelf);
		Assert.True(scene.Balloons.activeSelf);

		// NextScene loads level 25 and resets the counter to 0.
		Click(s, "NextScene");
		Assert.Equal(25, Application.loadedLevel);
		Assert.Equal(0, Game.ToolCounter);
		NoErrors();
	}

	/// <summary>
	/// Adds a FadeOut that runs one way only, fading in or out at 0.1 per step; enabled decides
	/// whether it starts at once.
	/// </summary>
	static FadeOut Fade(GameObject o, bool fadingIn, bool enabled)
	{
		FadeOut f = o.AddComponent<FadeOut>();
		f.FadingIn = fadingIn;
		f.FadingOut = !fadingIn;
		f.alphaRate = 0.1f;
		f.enabled = enabled;
		return f;
	}

	[Fact]
	public void Cleaning_GelRubbedTowelWipesFourThornsToTrayXrayThenNext()
	{
		Application.LoadLevel(22);
		Engine.Frame();
		BoneCureScene scene = Script<BoneCureScene>("Scene", 50, 50);
		GameObject s = scene.gameObject;
		foreach (GameObject o in new[] { scene.pickerBar, scene.towelBar, scene.HANDpOINTER, scene.pickerDrag, scene.gel, scene.nextButton, scene.Balloons, scene.pointer })
			o.SetActive(false);
		Place(scene.pointer, 0, 2, false);
		Place(scene.cotton, 2, -4, true);
		Place(scene.gelBottle, 4, -4, true);
		scene.gelBottle.AddComponent<moveTo>();
		Place(scene.tray, -5.18f, -3, true);
		// The gel is hidden at first but its fade-in is already enabled; the dirt on the knee gets
		// a fade-out that waits to be enabled.
		Fade(scene.gel, true, true);
		Fade(scene.dirtOnknee, false, false);

		// The picker and the rubbing picker share one FirstTools parent, and gpTools lists that
		// parent as the first tool, so hiding it removes both.
		GameObject tools = Parts(Obj("FirstTools", null, 0, 0));
		DragAndColide picker = Tool("picker", -4, -4, s, "", scene.cotton, "pickerCollidedWithCotton");
		picker.transform.SetParent(tools.transform);
		picker.GetComponent<BoxCollider>().enabled = false;
		picker.gameObject.AddComponent<CleaningAnimationMethods>().BoneCureScene_Objects = scene;
		scene.picker = picker.gameObject;
		DragAndColide rub = Tool("PickerDrag", -4, -4, s, "PickerBtnPressed", scene.pointer, "PickerCollidedWithPointer", false);
		rub.transform.SetParent(tools.transform);
		rub.gameObject.AddComponent<CleaningAnimationMethods>().BoneCureScene_Objects = scene;
		scene.pickerDrag = rub.gameObject;

		TowelDAC towel = Script<TowelDAC>("Towel", -4, -4);
		towel.gameObject.AddComponent<moveTo>().MoveOutOfScreen = true;
		towel.GetComponent<moveTo>().enabled = false;
		towel.collidingObject = null;
		towel.collisionObject = scene.pointer;
		towel.targetObject = s;
		towel.targetFunctionOnClick = "TowelBtnPressed";
		towel.targetFunction = "TowelCollidedWithPointer";
		towel.XPos_moveOnActive = -4;
		towel.gameObject.SetActive(false);
		scene.Towel = towel.gameObject;

		ThornPicker thorns = Script<ThornPicker>("ThornPicker", -4, -4);
		thorns.gameObject.AddComponent<moveTo>();
		thorns.BoneCureScene_Objects = scene;
		thorns.collidingObject = thorns.gameObject;
		thorns.targetFunctionOnClick = "";
		thorns.XPos_moveOnActive = -4;
		thorns.collisionObjects = Spots("Thorn", 4, 1);
		thorns.BoneInTray = Spots("InTray", 4, 10, t => t.SetActive(false));
		Obj("Holding", thorns.gameObject, -4, -4, false);
		thorns.gameObject.SetActive(false);
		scene.BonePicker = thorns.gameObject;

		scene.Xray_Machine.AddComponent<moveTo>();
		Fade(Parts(Obj("Glow", scene.Xray_Machine)), false, false);
		scene.Xray_Machine.SetActive(false);
		scene.gpTools = new[] { tools, towel.gameObject, thorns.gameObject, scene.Xray_Machine };
		Engine.Frame();
		Assert.Contains("Level_2_8_1", Engine.events);

		Click(s, "CapPressed");
		Assert.False(scene.cap.activeSelf);
		Engine.Drag(picker.gameObject, scene.cotton.transform.position);
		Assert.False(scene.cotton.activeSelf);
		Assert.True(scene.HANDpOINTER.activeSelf);
		// After the cotton is taken the picker shows the picker2 sprite and returns to x = -4 to
		// wait for the bottle.
		Assert.Equal("picker2", picker.GetComponent<tk2dSprite>().spriteName);
		Assert.Equal(-4f, picker.transform.position.x, 2);
		Engine.Drag(picker.gameObject, scene.gelBottle.transform.position);
		Assert.False(scene.HANDpOINTER.activeSelf);
		Assert.True(picker.GetComponent<Animator>().enabled);
		// The dip animation's events.
		Click(picker.gameObject, "changeCottonImage");
		Click(picker.gameObject, "PickerIsInTray");
		// After both events the picker shows picker3 and is hidden, and the rubbing picker takes
		// its place.
		Assert.Equal("picker3", picker.GetComponent<tk2dSprite>().spriteName);
		Assert.False(picker.gameObject.activeSelf);
		Assert.True(rub.gameObject.activeSelf);
		Engine.Run(1f);
		Assert.Equal(-10f, scene.gelBottle.transform.position.x, 2);

		Engine.Drag(rub.gameObject, scene.pointer.transform.position);
		Assert.False(scene.pointer.activeSelf);
		Assert.True(scene.pickerBar.activeSelf);
		// The rub animation's events.
		Click(rub.gameObject, "cottonIsColliding");
		Engine.Run(0.5f);
		// Half a second after cottonIsColliding, the gel is fully visible.
		Assert.True(scene.gel.GetComponent<tk2dSprite>().color.a >= 1f);
		Click(rub.gameObject, "StopRubSound");
		Click(rub.gameObject, "ShowNextTool");
		Assert.False(scene.pickerBar.activeSelf);
		// ShowNextTool hides the bar, raises the counter to 1, hides FirstTools and shows the
		// towel.
		Assert.Equal(1, Game.ToolCounter);
		Assert.False(tools.activeSelf);
		Assert.True(towel.gameObject.activeSelf);

		// The towel dropped away from the knee goes back; the gel stays.
		Engine.Run(1f);
		Engine.Drag(towel.gameObject, new Vector3(4, -1, 0));
		Assert.Equal(-4f, towel.transform.position.x, 2);
		Assert.True(scene.pointer.activeSelf);
		Assert.False(scene.towelBar.activeSelf);
		// The gel's fade is still off after the miss, so the towel alone is what clears it.
		Assert.False(scene.gel.GetComponent<FadeOut>().enabled);

		Engine.Drag(towel.gameObject, scene.pointer.transform.position);
		Assert.True(scene.towelBar.activeSelf);
		Engine.Run(1f);
		// One second after the towel reaches the pointer, the gel and the dirt on the knee have
		// both faded to 0.
		Assert.True(scene.gel.GetComponent<tk2dSprite>().color.a <= 0f);
		Assert.True(scene.dirtOnknee.GetComponent<tk2dSprite>().color.a <= 0f);
		Engine.Run(5.1f);
		Assert.False(scene.towelBar.activeSelf);
		Assert.Equal(-10f, towel.transform.position.x, 2);
		// 5.1 s later the towel has left, the counter is 2, the thorn picker is shown and the
		// pointer is active again.
		Assert.Equal(2, Game.ToolCounter);
		Assert.True(thorns.gameObject.activeSelf);
		Assert.True(scene.pointer.activeSelf);

		Engine.Run(1f);
		for (int i = 0; i < 4; i++)
		{
			// The thorns are the picker's collision objects, and each gesture lifts one thorn and
			// drops it at (-1.77, -3) by the tray.
			GameObject thorn = thorns.collisionObjects[i];
			Engine.Press(thorns.transform.position);
			Engine.Move(thorn.transform.position);
			Engine.Run(0.6f);
			Assert.False(thorn.activeSelf);
			Engine.Move(new Vector3(-1.77f, -3, 0));
			Engine.Frame();
			Engine.Release();
			Assert.True(thorns.BoneInTray[i].activeSelf);
			Engine.Run(0.6f);
		}
		// The tray reset hides all four thorns.
		thorns.DisableBonesInTray();
		Assert.All(thorns.BoneInTray, t => Assert.False(t.activeSelf));
		Engine.Run(2f);
		Assert.False(scene.tray.activeSelf);
		Assert.Equal(3, Game.ToolCounter);
		Assert.True(scene.Xray_Machine.activeSelf);

		Click(s, "MachineBtnPressed");
		Assert.False(scene.pointer.activeSelf);
		Engine.Run(4.1f);
		// 4.1 s after the machine is pressed, its Glow child has faded to 0 and the machine has
		// left to x = -10.
		Assert.True(scene.Xray_Machine.transform.GetChild(0).GetComponent<tk2dSprite>().color.a <= 0f);
		Assert.Equal(-10f, scene.Xray_Machine.transform.position.x, 2);
		Assert.False(scene.Clock.activeSelf);
		Assert.True(scene.nextButton.activeSelf);
		Assert.True(scene.Balloons.activeSelf);

		Click(s, "NextScene");
		// NextScene loads level 23 and resets the counter to 0.
		Assert.Equal(23, Application.loadedLevel);
		Assert.Equal(0, Game.ToolCounter);
		NoErrors();
	}
}
