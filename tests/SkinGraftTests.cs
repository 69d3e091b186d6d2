/*
 * Drives the skin graft scenes frame by frame through the UnityHost engine. Each test builds the
 * scene's objects and tool scripts by hand and wires the references those scripts read. It turns
 * off the parts the scripts are expected to show later, then drags, presses and clicks through the
 * steps. Along the way it asserts positions, active flags, alpha, saved prefs and the loaded
 * level. The waits passed to Engine.Run are sized so each timed slide or fade has finished before
 * the next assertion reads it.
 */
using UnityEngine;
using UnityHost;
using Xunit;

// Skin graft: donor skin, wound cleaning, bandage.
public class SkinGraftTests : World
{
	/// <summary>
	/// Stretches a box's collider to depth 4 along z, so it can overlap a tool resting at a
	/// different z, and returns the same object so it can be tagged in one expression.
	/// </summary>
	static GameObject Deep(GameObject o)
	{
		o.GetComponent<BoxCollider>().size = new Vector3(1, 1, 4);
		return o;
	}

	/// <summary>
	/// Wound cleaning runs three stages on one scene: the laser burns four bumps, the cream heals
	/// them one at a time, and the wound cream goes onto the stomach wound. Game.ToolCounter reads
	/// 1 after the laser stage and 2 after the cream stage, and is back to 0 once Next loads level
	/// 29.
	/// </summary>
	[Fact]
	public void WoundCleaning_LaserOnFourBumpsCreamOnFourWoundsThenWoundCreamShowsNext()
	{
		// Level 29 is registered under "SkinScene" so that the final Next click has a level to
		// load, and the assertion at the end expects exactly 29.
		Engine.AddScene("SkinScene", 29);
		Application.LoadLevel(27);
		Engine.Frame();
		// characterID is set before the first frame; after that frame the leg wound is expected to
		// show the sprite "wound2".
		Game.characterID = 1;
		SGHeartCleaning scene = Script<SGHeartCleaning>("Scene", 50, 50);
		// The laser reports to a HeartCleaning of its own (on the scene's object it would also take the Next click).
		HeartCleaning tools = Script<HeartCleaning>("LaserScene", 60, 60);
		GameObject s = scene.gameObject;
		// The laser's HeartCleaning is given the scene's own Pointers and Drop, so whatever it
		// turns on is what the scene-level assertions see.
		tools.Pointers = scene.Pointers;
		tools.Drop = scene.Drop;
		// These four start inactive, and each is asserted active at its own stage: Drop while
		// creaming, woundCreamGel on the wound cream drop, and Balloons and nextButton at the end.
		foreach (GameObject o in new[] { scene.nextButton, scene.Balloons, scene.Drop, scene.woundCreamGel }) o.SetActive(false);
		GameObject[] points = Kids(scene.Pointers, 4, -3, 1, 2);
		scene.Pointers.SetActive(false);
		GameObject[] bumps = new GameObject[4];
		// Each bump gets a Burn child (child 0) that the laser shrinks to 0 and an inactive Cream
		// child (child 1) that the cream shows. The bump itself also shrinks to 0 after its cream.
		// All these tweens run once in 0.5 s and start disabled, so only the scripts start them.
		for (int i = 0; i < 4; i++)
		{
			// Bump i sits at x = -3 + 2i, y 1, so the four bumps lie at x -3, -1, 1 and 3.
			bumps[i] = Parts(Obj("Bump" + i, null, -3 + 2 * i, 1));
			ScaleUpDown burn = Parts(Obj("Burn", bumps[i])).AddComponent<ScaleUpDown>();
			burn.ScaleToOnceFlag = true;
			burn.time = 0.5f;
			burn.enabled = false;
			Obj("Cream", bumps[i], 0, 0, false);
			ScaleUpDown heal = bumps[i].AddComponent<ScaleUpDown>();
			heal.ScaleToOnceFlag = true;
			heal.time = 0.5f;
			heal.enabled = false;
		}
		// The laser's moveTo starts disabled, so all motion comes from the script.
		// XPos_moveOnActive -4 equals its start x, and a missed drop is asserted to bring it back
		// to x -4.
		LazerDMC laser = Script<LazerDMC>("Laser", -4, -4);
		laser.gameObject.AddComponent<moveTo>().enabled = false;
		laser.HeartCleaning_Objects = tools;
		laser.targetObject = s;
		// The click is delivered by method name to LazerBtnPressed on the scene object.
		laser.targetFunctionOnClick = "LazerBtnPressed";
		laser.collisionObjects = points;
		laser.Bumps = bumps;
		laser.XPos_moveOnActive = -4;
		// The cream reports to the scene's SGHeartCleaning rather than to the laser's
		// HeartCleaning. It starts inactive and is asserted active only once the laser stage is
		// over.
		SGCreamDMC cream = Script<SGCreamDMC>("Cream", -4, -4);
		cream.gameObject.AddComponent<moveTo>().enabled = false;
		cream.HeartCleaning_Objects = scene;
		cream.collidingObject = cream.gameObject;
		cream.targetObject = s;
		cream.targetFunctionOnClick = "CreamBtnPressed";
		cream.collisionObjects = points;
		cream.Bumps = bumps;
		cream.XPos_moveOnActive = -4;
		cream.gameObject.SetActive(false);
		// The wound cream collides with this box under the stomach wound; the drop is asserted to
		// deactivate it.
		GameObject woundPointer = Place(Box("WoundPointer", scene.woundOnStomach), 1, 3, false);
		// The wound is set to fade out and the gel to fade in, both disabled until the wound cream
		// drop. The Run(2.1f) after that drop waits for alpha 0 and alpha 1.
		foreach (GameObject o in new[] { scene.woundOnStomach, scene.woundCreamGel })
		{
			FadeInOut fade = o.AddComponent<FadeInOut>();
			fade.FadingOut = o == scene.woundOnStomach;
			fade.FadingIn = !fade.FadingOut;
			fade.alphaRate = 0.1f;
			fade.enabled = false;
		}
		// The wound cream starts inactive at (-4, -4) with MoveOutOfScreen set on its moveTo.
		// After use it is asserted at x -10, the same place the laser ends.
		scene.woundCream = Parts(Box("WoundCream", null, -4, -4, false));
		scene.woundCream.AddComponent<moveTo>().MoveOutOfScreen = true;
		scene.woundCream.GetComponent<moveTo>().enabled = false;
		DragAndColide woundCream = scene.woundCream.AddComponent<DragAndColide>();
		woundCream.XPos_moveOnActive = -4;
		woundCream.targetObject = s;
		woundCream.targetFunctionOnClick = "WoundCreamBtnPressed";
		woundCream.collisionObject = woundPointer;
		woundCream.targetFunction = "WoundCreamCWP";
		// Both HeartCleaning scripts share one tool array in stage order: laser, cream, wound
		// cream.
		scene.gpTools = tools.gpTools = new[] { laser.gameObject, cream.gameObject, scene.woundCream };
		Engine.Frame();
		Assert.Equal("wound2", scene.LegWound.GetComponent<tk2dSprite>().spriteName);

		// The laser dropped away from the bumps goes back and burns none.
		Engine.Drag(laser.gameObject, new Vector3(4, -1, 0));
		// A drop at (4, -1) touches no point, so the laser goes back to x -4 and no bump burns.
		// The pointers it turned on stay active.
		Assert.Equal(-4f, laser.transform.position.x, 2);
		Assert.True(scene.Pointers.activeSelf);
		Assert.All(points, p => Assert.True(p.activeSelf));

		// Dropping on each of the four points burns every bump, and after 1 s every Burn child has
		// x scale 0. After another 3.2 s the laser is at x -10, the pointers are off, ToolCounter
		// is 1 and the cream is shown.
		foreach (GameObject p in points) Engine.Drag(laser.gameObject, p.transform.position);
		Engine.Run(1f);
		Assert.All(bumps, b => Assert.Equal(0f, b.transform.GetChild(0).localScale.x, 2));
		Engine.Run(3.2f);
		Assert.Equal(-10f, laser.transform.position.x, 2);
		Assert.False(scene.Pointers.activeSelf);
		Assert.Equal(1, Game.ToolCounter);
		Assert.True(cream.gameObject.activeSelf);

		// For each bump, the point must still be active before the drag. The drop shows Drop and
		// the bump's Cream child, Drop goes off within 2.3 s, and 0.5 s later the bump itself has
		// x scale 0.
		Engine.Run(1f);
		for (int i = 0; i < 4; i++)
		{
			Assert.True(points[i].activeSelf);
			Engine.Drag(cream.gameObject, points[i].transform.position);
			Assert.True(scene.Drop.activeSelf);
			Assert.True(bumps[i].transform.GetChild(1).gameObject.activeSelf);
			Engine.Run(2.3f);
			Assert.False(scene.Drop.activeSelf);
			Engine.Run(0.5f);
			Assert.Equal(0f, bumps[i].transform.localScale.x, 2);
		}
		// Two seconds after the fourth bump, the stage count is 2 and the wound cream is active.
		Engine.Run(2f);
		Assert.Equal(2, Game.ToolCounter);
		Assert.True(scene.woundCream.activeSelf);

		Engine.Run(1f);
		// The drop on the box under the wound shows the gel at once and deactivates that box.
		// After 2.1 s the wound is at alpha 0, the gel at 1, and the tube has left to x -10.
		// Balloons and Next then show.
		Engine.Drag(scene.woundCream, woundPointer.transform.position);
		Assert.True(scene.woundCreamGel.activeSelf);
		Assert.False(woundPointer.activeSelf);
		Engine.Run(2.1f);
		Assert.True(Alpha(scene.woundOnStomach) <= 0f);
		Assert.True(Alpha(scene.woundCreamGel) >= 1f);
		Assert.Equal(-10f, scene.woundCream.transform.position.x, 2);
		Assert.True(scene.Balloons.activeSelf);
		Assert.True(scene.nextButton.activeSelf);

		// NextScene loads the level registered above and resets ToolCounter.
		Click(s, "NextScene");
		Assert.Equal(29, Application.loadedLevel);
		Assert.Equal(0, Game.ToolCounter);
		NoErrors();
	}

	/// <summary>
	/// Registers "Last" at index 30 as the level Next loads, then loads level 28 and adds
	/// BandageScene. It places the skin at (8, 1) and the needle at (8, -2), so the tests can watch
	/// them slide in to x 0.46 and x 0.
	/// </summary>
	BandageScene Bandage()
	{
		Engine.AddScene("Last", 30);
		Application.LoadLevel(28);
		Engine.Frame();
		BandageScene scene = Script<BandageScene>("Scene", 50, 50);
		Place(scene.Skin, 8, 1, true);
		Place(scene.Needle, 8, -2, true);
		return scene;
	}

	/// <summary>
	/// With GameLevel and NextLevel both 9, one Next click raises both to 10, sets isExpert to 1,
	/// leaves isGameComplete at 0 and loads level 30.
	/// </summary>
	[Fact]
	public void Bandage_OntoTheSkinShowsNextAndNextUnlocksExpert()
	{
		BandageScene scene = Bandage();
		GameObject s = scene.gameObject;
		// Prefs and NextLevel are set before the bandage script's first frame. After 1.1 s the
		// event "Level_2_10_4" is expected, whereas the second-patient test, set to 20, expects
		// "Level_2_20_4".
		PlayerPrefs.SetInt("GameLevel", 9);
		Game.NextLevel = 9;
		// The bandage starts at y -3.99, and a missed drop is asserted to bring it back there.
		WoundBandage bandage = Script<WoundBandage>("Bandage", 0, -3.99f);
		bandage.Skin = scene.Skin;
		bandage.Pointer.SetActive(false);
		bandage.BandageApply.SetActive(false);
		bandage.Next.SetActive(false);
		bandage.Baloons.SetActive(false);
		Engine.Run(1.1f);
		Assert.Contains("Level_2_10_4", Engine.events);
		Assert.Equal(0.46f, scene.Skin.transform.position.x, 2);
		Assert.Equal(0f, scene.Needle.transform.position.x, 2);

		// The bandage dropped away from the skin goes back.
		Engine.Drag(bandage.gameObject, new Vector3(4, 3, 0));
		// 0.3 s lets the return finish. The pointer and apply overlay stay off because nothing was
		// hit.
		Engine.Run(0.3f);
		Assert.Equal(-3.99f, bandage.transform.position.y, 2);
		Assert.False(bandage.Pointer.activeSelf);
		Assert.False(bandage.BandageApply.activeSelf);

		// A drop on the skin shows BandageApply at once. 1.1 s later the script is destroyed, and
		// the clock, skin, wound and stitches are off while balloons and Next are on.
		Engine.Drag(bandage.gameObject, scene.Skin.transform.position);
		Assert.True(bandage.BandageApply.activeSelf);
		Engine.Run(1.1f);
		// Unity's overloaded == reports a destroyed component as null, but the managed object's
		// reference fields stay readable. That is why the asserts below can still reach Clock,
		// Skin and the rest.
		Assert.True(bandage == null);
		Assert.False(bandage.Clock.activeSelf);
		Assert.False(bandage.Skin.activeSelf);
		Assert.False(bandage.Wound.activeSelf);
		Assert.False(bandage.Stitches.activeSelf);
		Assert.True(bandage.Baloons.activeSelf);
		Assert.True(bandage.Next.activeSelf);

		// Next gets a tk2dButton, and that object is then passed to onNextClick as the clicked
		// object.
		bandage.Next.AddComponent<tk2dButton>();
		Click(s, "onNextClick", bandage.Next);
		Assert.Equal(10, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("isExpert"));
		Assert.Equal(10, Game.NextLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("isGameComplete"));
		Assert.Equal(30, Application.loadedLevel);
		NoErrors();
	}

	// The second patient's last step completes the game.
	[Fact]
	public void Bandage_NextForTheSecondPatientCompletesTheGame()
	{
		// Second patient: characterID 1, GameLevel 19, and NextLevel and CurrentLevel 20. Next
		// sets isGameComplete to 1, zeroes both counters and leaves GameLevel at 19, whereas the
		// first patient's Next raises it.
		Game.characterID = 1;
		PlayerPrefs.SetInt("GameLevel", 19);
		Game.NextLevel = 20;
		Game.CurrentLevel = 20;
		BandageScene scene = Bandage();
		// No WoundBandage exists here, so the button handed to onNextClick is a bare box with a
		// tk2dButton.
		GameObject button = Parts(Box("Next", null, 3, 3));
		button.AddComponent<tk2dButton>();
		Engine.Frame();
		Assert.Contains("Level_2_20_4", Engine.events);
		Assert.Equal("wound2", scene.LegWound.GetComponent<tk2dSprite>().spriteName);

		Click(scene.gameObject, "onNextClick", button);
		Assert.Equal(1, PlayerPrefs.GetInt("isGameComplete"));
		Assert.Equal(0, Game.NextLevel);
		Assert.Equal(0, Game.CurrentLevel);
		Assert.Equal(19, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal(30, Application.loadedLevel);
		NoErrors();
	}

	// The scissor that trims the placed skin (isSkinCutting) keeps the scene's pointer, removes the skin, shows Next.
	[Fact]
	public void SkinTrim_ScissorOnItsPointerRemovesTheSkinPartsAndShowsNext()
	{
		// The scissor rests at y -4.23. isSkinCutting selects the trimming path, in which the
		// scissor's own pointer at (0.5, 0.5) is the target.
		DragScissor scissor = Script<DragScissor>("Scissor", 0, -4.23f);
		scissor.isSkinCutting = true;
		Place(scissor.pointer, 0.5f, 0.5f, false);
		scissor.ScissorAnim.SetActive(false);
		scissor.Next.SetActive(false);
		scissor.Baloons.SetActive(false);
		// Three children under Skin. After the cut, child 2 has moved to x 7 by 5 s and child 0 to
		// x -5 by 10.1 s.
		Kids(scissor.Skin, 3, 1, 1, 1);

		// A drop at (3, 0) misses the pointer. The scissor returns to y -4.23, the pointer stays
		// at x 0.5, and both the pointer and the animation stay off.
		Engine.Drag(scissor.gameObject, new Vector3(3, 0, 0));
		Engine.Run(0.3f);
		Assert.Equal(-4.23f, scissor.transform.position.y, 2);
		Assert.Equal(0.5f, scissor.pointer.transform.position.x, 2);
		Assert.False(scissor.pointer.activeSelf);
		Assert.False(scissor.ScissorAnim.activeSelf);

		// Dropping on the pointer starts ScissorAnim and hides the scissor's own mesh. Next only
		// appears after about 10 s, so the check at 5 s still sees it off.
		Engine.Drag(scissor.gameObject, new Vector3(0.5f, 0.5f, 0));
		Assert.True(scissor.ScissorAnim.activeSelf);
		Assert.False(scissor.GetComponent<MeshRenderer>().enabled);
		Engine.Run(5f);
		Assert.Equal(7f, scissor.Skin.transform.GetChild(2).position.x, 2);
		Assert.False(scissor.Next.activeSelf);
		Engine.Run(5.1f);
		Assert.False(scissor.Clock.activeSelf);
		Assert.True(scissor.Baloons.activeSelf);
		Assert.True(scissor.Next.activeSelf);
		Assert.Equal(-5f, scissor.Skin.transform.GetChild(0).position.x, 2);
		// By the end, both the scissor script and ScissorAnim are destroyed.
		Assert.True(scissor == null);
		Assert.True(scissor.ScissorAnim == null);
		NoErrors();
	}

	/// <summary>
	/// Donor skin cutting chains its tools, each starting off-screen or inactive until the one
	/// before finishes. The order is picker (cotton, bottle, rub), marker, the shaving machine via
	/// its button, scissor, skin picker, tissue, and four small bandages. Next then loads level 27.
	/// </summary>
	[Fact]
	public void DonorSkin_CottonMarkerMachineScissorPickerTissueAndFourBandagesThenNext()
	{
		Engine.AddScene("SkinPressed", 27);
		Application.LoadLevel(26);
		Engine.Frame();
		SGSkinCutting scene = Script<SGSkinCutting>("Scene", 50, 50);
		// One pointer object is handed to the picker, marker, scissor, skin picker and bandage.
		GameObject pointer = Place(scene.pointer, 0, 0, false);
		DragSGPicker picker = Script<DragSGPicker>("Picker", 1.8f, -4.197f);
		picker.Pointer = pointer;
		Place(picker.Cotton, 3, -2, true);
		Place(picker.Bottle, -3, -1, true);
		// CottonEffect starts at alpha 0. Rubbing raises it to 1, and the marker stage is later
		// asserted to bring it below 1.
		SetAlpha(Place(picker.CottonEffect, 0, 1.5f, true), 0);
		Obj("Bar", picker.pbar);
		foreach (GameObject o in new[] { picker.PickerWithCotton, picker.PickerWithMedic, picker.HandPointer, picker.pbar }) o.SetActive(false);
		// The marker script goes on the picker's Marker object, placed at (-8, -4.19). It slides
		// to x 0 when the picker stage ends.
		DragSGMarker marker = Script<DragSGMarker>("Marker", on: Place(picker.Marker, -8, -4.19f, false));
		marker.Pointer = pointer;
		marker.Machine = Place(scene.Machine, 0, -8, false);
		marker.CottonEffect = picker.CottonEffect;
		// The four marker lines start at scale 0. Drawing brings child 0 to y scale 1 and child 3
		// to x scale 1.
		foreach (GameObject line in Kids(marker.MarkerLines, 4)) line.transform.localScale = new Vector3(0, 0, 1);
		// The machine gets a child that starts flat at y scale 0.
		Obj("Shaved", scene.Machine).transform.localScale = new Vector3(1, 0, 1);
		DragScissor scissor = Script<DragScissor>("Scissor", on: Place(scene.Scissor, 8, -4.23f, false));
		scissor.pointer = pointer;
		Place(scissor.ScissorAnim, 1.43f, 1.57f, false);
		DragSPicker sPicker = Script<DragSPicker>("SPicker", on: Place(scissor.Picker, 8, -4.27f, false));
		sPicker.Pointer = pointer;
		sPicker.Machine = scene.Machine;
		sPicker.MarkerLines = marker.MarkerLines;
		Obj("Holding", sPicker.gameObject, 8, -4.27f, false);
		SetAlpha(Place(sPicker.Blood, 0, 0.5f, false), 1);
		Place(sPicker.TisseBox, 8, -3, false);
		// The tissue is an invisible box inside the tissue box at local offset (-0.09, 0.74). The
		// press later targets its position.
		GameObject tissueObject = Parts(Box("Tissue", sPicker.TisseBox));
		tissueObject.transform.localPosition = new Vector3(-0.09f, 0.74f, 0);
		tissueObject.GetComponent<MeshRenderer>().enabled = false;
		DragSGTissue tissue = Script<DragSGTissue>("Tissue", on: tissueObject);
		tissue.TissueBox = sPicker.TisseBox;
		tissue.Blood = sPicker.Blood;
		DragSKINBandage bandage = Script<DragSKINBandage>("Bandage", on: Place(tissue.Bandage, 8, -4.18f, false));
		bandage.Pointer = pointer;
		// Four inactive spots for the small bandages; each bandage drop must activate its spot.
		GameObject[] spots = Kids(bandage.SmallBandages, 4, -1.5f, 1, 1, false);
		bandage.NextButton.SetActive(false);
		bandage.Baloons.SetActive(false);
		Engine.Frame();
		Assert.Contains("Level_2_10_1", Engine.events);

		// The picker takes the cotton, then the bottle. After 4.3 s it holds the medicine, the
		// progress bar shows, the bottle has gone to y -9 and the picker sits at x 0.
		Engine.Drag(picker.gameObject, picker.Cotton.transform.position);
		Assert.False(picker.Cotton.activeSelf);
		Assert.True(picker.PickerWithCotton.activeSelf);
		Engine.Run(0.4f);
		Engine.Drag(picker.gameObject, picker.Bottle.transform.position);
		Assert.False(picker.HandPointer.activeSelf);
		Engine.Run(4.3f);
		Assert.True(picker.PickerWithMedic.activeSelf);
		Assert.True(picker.pbar.activeSelf);
		Assert.Equal(-9f, picker.Bottle.transform.position.y, 2);
		Assert.Equal(0f, picker.transform.position.x, 2);

		// Holding the picker over CottonEffect for 2.1 s brings its alpha to 1. 1.5 s after
		// release, the picker and bottle are destroyed, the bar is off and the marker has come to
		// x 0.
		Engine.Press(picker.transform.position);
		Engine.Move(picker.CottonEffect.transform.position);
		Engine.Run(2.1f);
		Engine.Release();
		Assert.True(Alpha(picker.CottonEffect) >= 1f);
		Engine.Run(1.5f);
		Assert.True(picker == null);
		Assert.True(picker.Bottle == null);
		Assert.False(picker.pbar.activeSelf);
		Assert.Equal(0f, marker.transform.position.x, 2);

		// The marker dropped away from its box goes back and draws nothing.
		Engine.Drag(marker.gameObject, new Vector3(3, -1, 0));
		// 0.3 s lets the return finish before the position and the untouched line are read.
		Engine.Run(0.3f);
		Assert.Equal(-4.19f, marker.transform.position.y, 2);
		Assert.Equal(0f, marker.MarkerLines.transform.GetChild(0).localScale.y, 2);

		// A drop at (-0.9, 1.6) hides the shared pointer. 4.4 s later all lines are drawn, the
		// marker is destroyed and the machine is active.
		Engine.Drag(marker.gameObject, new Vector3(-0.9f, 1.6f, 0));
		Assert.False(pointer.activeSelf);
		Engine.Run(4.4f);
		Assert.True(marker == null);
		Assert.Equal(1f, marker.MarkerLines.transform.GetChild(0).localScale.y, 2);
		Assert.Equal(1f, marker.MarkerLines.transform.GetChild(3).localScale.x, 2);
		Assert.True(Alpha(marker.CottonEffect) < 1f);
		Assert.True(scene.Machine.activeSelf);

		// The machine is started by a scene button, not a drag. 2.1 s later it sits at y -0.82,
		// the skin has y scale 0 and the scissor is at x 0.
		Click(scene.gameObject, "onMachinButton");
		Engine.Run(2.1f);
		Assert.Equal(-0.82f, scene.Machine.transform.position.y, 2);
		Assert.Equal(0f, scene.Skin.transform.localScale.y, 2);
		Assert.Equal(0f, scissor.transform.position.x, 2);

		// The scissor's target is where ScissorAnim was placed. After 5.1 s the scissor is
		// destroyed and the skin picker is at x 0.
		Engine.Drag(scissor.gameObject, new Vector3(1.43f, 1.57f, 0));
		Assert.True(scissor.ScissorAnim.activeSelf);
		Engine.Run(5.1f);
		Assert.True(scissor == null);
		Assert.Equal(0f, sPicker.transform.position.x, 2);

		// The skin picker at (0, 0.36) shows the blood and hides the marker lines and the
		// machine's first child. After 4.1 s the skin picker and machine are destroyed and the
		// tissue box is at x 0.
		Engine.Drag(sPicker.gameObject, new Vector3(0, 0.36f, 0));
		Assert.True(sPicker.Blood.activeSelf);
		Assert.False(sPicker.MarkerLines.activeSelf);
		Assert.False(scene.Machine.transform.GetChild(0).gameObject.activeSelf);
		Engine.Run(4.1f);
		Assert.True(sPicker == null);
		Assert.True(scene.Machine == null);
		Assert.Equal(0f, sPicker.TisseBox.transform.position.x, 2);

		// The tissue is held over the blood for 3.5 s until the blood's alpha reaches 0. 1.1 s
		// after release the tissue box is gone and the bandage is at x 0.
		Engine.Press(tissueObject.transform.position);
		Engine.Move(sPicker.Blood.transform.position);
		Engine.Run(3.5f);
		Engine.Release();
		Assert.True(Alpha(sPicker.Blood) <= 0f);
		Engine.Run(1.1f);
		Assert.True(tissue.TissueBox == null);
		Assert.Equal(0f, bandage.transform.position.x, 2);

		// Each drop activates its spot, with 0.3 s between drops. After the fourth, the bandage
		// script is destroyed, the clock is off and balloons and Next are on.
		for (int i = 0; i < 4; i++)
		{
			Engine.Drag(bandage.gameObject, spots[i].transform.position);
			Assert.True(spots[i].activeSelf);
			Engine.Run(0.3f);
		}
		Assert.True(bandage == null);
		Assert.False(bandage.Clock.activeSelf);
		Assert.True(bandage.Baloons.activeSelf);
		Assert.True(bandage.NextButton.activeSelf);

		// NextScene loads level 27, registered above as "SkinPressed".
		Click(scene.gameObject, "NextScene");
		Assert.Equal(27, Application.loadedLevel);
		NoErrors();
	}

	// The tattoo machine run over every end point takes the skin off and brings the forceps in.
	[Fact]
	public void DonorSkin_TattooMachineOverAllPointsBringsTheForcepsIn()
	{
		// The machine rests at (0, -3.91). The Tip box is placed 0.6 higher, which is the same 0.6
		// each move below subtracts from a path point.
		TattooMachine machine = Script<TattooMachine>("Machine", 0, -3.91f);
		Box("Tip", machine.gameObject, 0, -3.31f);
		Obj("Bar", machine.PBar);
		foreach (GameObject o in new[] { machine.maskOBJ, machine.SkinParts, machine.PBar, machine.Forcep }) o.SetActive(false);
		// Colliders deep enough to meet the machine, which rests at z -0.85.
		for (int i = 0; i < 3; i++) Deep(Box("Mask" + i, null, -2 + 2 * i, 1)).tag = "Mask";
		// Thirteen end points run along y 1 from x -3 to x 3 in steps of 0.5, each with a deep box
		// tagged "Collider". count must reach 13 before the skin comes off.
		Vector3[] path = new Vector3[13];
		for (int i = 0; i < 13; i++)
		{
			path[i] = new Vector3(-3 + 0.5f * i, 1, 0);
			Deep(Box("End" + i, null, path[i].x, 1)).tag = "Collider";
		}
		Engine.Frame();
		Assert.True(machine.maskOBJ.activeSelf);

		// Let go half way: the machine goes back, the skin stays, no forceps.
		Engine.Press(machine.transform.position);
		// Only four points are passed. The bar shows while pressed, but release sends the machine
		// back to y -3.91 with the bar off, no forceps and count under 13.
		for (int i = 0; i < 4; i++) { Engine.Move(path[i] - new Vector3(0, 0.6f, 0)); Engine.Frame(); }
		Assert.True(machine.PBar.activeSelf);
		Engine.Release();
		Engine.Frame();
		Assert.Equal(-3.91f, machine.transform.position.y, 2);
		Assert.False(machine.PBar.activeSelf);
		Assert.False(machine.Forcep.activeSelf);
		Assert.True(machine.count < 13);

		Engine.Press(machine.transform.position);
		// Passing all thirteen points makes count 13, hides the mask, shows the skin parts and
		// removes every box tagged "Mask". 1.4 s later the forceps are at x 0 and the machine has
		// left to x -8.
		foreach (Vector3 p in path) { Engine.Move(p - new Vector3(0, 0.6f, 0)); Engine.Frame(); }
		Engine.Release();
		Assert.Equal(13, machine.count);
		Assert.False(machine.maskOBJ.activeSelf);
		Assert.True(machine.SkinParts.activeSelf);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Mask"));
		Engine.Run(1.4f);
		Assert.True(machine.Forcep.activeSelf);
		Assert.Equal(0f, machine.Forcep.transform.position.x, 2);
		Assert.Equal(-8f, machine.transform.position.x, 2);
		NoErrors();
	}
}
