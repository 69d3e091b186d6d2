/*
 * Scenario tests drive the finger cleaning game and the finger bone steps through simulated press,
 * move and release input, then assert which objects are shown or hidden, where tools come to rest,
 * and the counters and level loaded. Each test builds its tool scripts in the order the game hands
 * them on: a tool's reference field (picker.IceCubes, ice.Injection, tube.Cleaner and so on)
 * supplies the object for the next tool. It then lays out targets and parks later tools off to the
 * right and inactive. LiftThenHold is the shared gesture, and Spots and Away do repeated layout.
 * Positions are checked only after a Run long enough for the next tool to have slid into place.
 */
using UnityEngine;
using UnityHost;
using Xunit;

// Finger/bone 1: cleaning game, and finger/bone 3: bone replacement.
public class FingerTests : World
{
	// Press a tool, let the game run, hold it at each point for some frames, let go.
	static void LiftThenHold(GameObject tool, int frames, params Vector3[] at)
	{
		// The press lands on the tool's current position so the drag starts on the tool, and the
		// 0.8 s run lets the game advance with the tool held before any move.
		Engine.Press(tool.transform.position);
		Engine.Run(0.8f);
		// Points are visited in order and held for the same number of frames each, so callers pass
		// a pickup point followed by a drop point, and the release happens at the last point.
		foreach (Vector3 p in at)
		{
			Engine.Move(p);
			Engine.Frame(frames);
		}
		// One frame after release makes the effects of letting go visible to the caller's
		// assertions.
		Engine.Release();
		Engine.Frame();
	}

	[Fact]
	public void CleaningGameDirtIceInjectionsLaserAndTubeThenNextLoadsTheNextStep()
	{
		// Registering the scene under index 5 lets LoadLevel(5) resolve it; the NextButton check
		// at the end expects index 6 to follow.
		Engine.AddScene("FingerCleaning", 5);
		Application.LoadLevel(5);
		Engine.Frame();
		CleaningMain main = Script<CleaningMain>("Main", 50, 50);
		main.isFinger = true;
		PickerCleaning picker = Script<PickerCleaning>("Picker", 2.48f, -3.25f);
		// Each tool is built on the object its predecessor refers to, so the chain picker → ice →
		// injection → laser → tube is the one the scripts themselves follow.
		IceCubeScript ice = Script<IceCubeScript>("Ice", 9, -3.26f, picker.IceCubes);
		InjectionCleaningScript inj = Script<InjectionCleaningScript>("Injection", 9, -3.26f, ice.Injection);
		LazerScript laser = Script<LazerScript>("Laser", 9, -6.592f, inj.Lazer);
		TubeDrag tube = Script<TubeDrag>("Tube", 9, -3.62f, laser.Tube);
		foreach (GameObject o in new[] { ice.gameObject, inj.gameObject, laser.gameObject, tube.gameObject })
		{
			// The four later tools wait at x = 9; the laser waits lower, at y = -6.592, and the
			// others at y = -3.5. The assertions further down expect them to slide in to x = 2.45,
			// 2.36, 3.5842 and 2.1712.
			o.transform.position = new Vector3(9, o == laser.gameObject ? -6.592f : -3.5f, 0);
			o.SetActive(false);
		}
		GameObject[] dirt = { picker.PickerStuff1, picker.PickerStuff2, picker.PickerStuff3 };
		GameObject[] points = { inj.InjectionPoint1, inj.InjectionPoint2, inj.InjectionPoint3 };
		GameObject[] wounds = { laser.Wound1, laser.Wound2, laser.Wound3 };
		GameObject[] after = { tube.WoundAfter1, tube.WoundAfter2, tube.WoundAfter3 };
		// Three columns at x = -2 + 2i, that is -2, 0 and 2, with dirt at y = 2 and the other
		// targets at y = 1; every collider starts disabled.
		for (int i = 0; i < 3; i++)
			foreach (GameObject o in new[] { dirt[i], points[i], wounds[i], after[i] })
			{
				o.transform.position = P(-2 + 2 * i, o == dirt[i] ? 2 : 1);
				o.GetComponent<BoxCollider>().enabled = false;
			}
		Kids(picker.gameObject, 2, 2.48f, -3.25f, 0)[1].SetActive(false);
		picker.Tray.transform.position = P(-5, -3);
		Kids(picker.Tray, 3, -5, -3, 0, false);
		ice.D8Effect.transform.position = P(0, 0);
		// The bar's single child is kept; its localScale.y is read later as the ice bar's fill
		// level.
		GameObject iceBar = Kids(ice.Pbar, 1, 1000, 0)[0];
		Kids(inj.gameObject, 3, 9, -3.5f, 0);
		Kids(laser.gameObject, 5, 9, -6.592f, 0, false);
		GameObject laserBar = Kids(laser.Pbar, 1, 1000, 0)[0];
		Kids(tube.gameObject, 1, 9, -3.5f, 0, false);
		foreach (GameObject o in new[] { tube.NextButton, tube.BaloonParticles, ice.Pbar }) o.SetActive(false);
		Engine.Frame();
		// The scene logs this event once it has run a frame after loading.
		Assert.Contains("Level_2_3_1", Engine.events);

		// Dirt taken and dropped short of the tray stays on the picker; nothing is counted.
		LiftThenHold(picker.gameObject, 1, dirt[0].transform.position, P(-1.78f, 0));
		// dirt[0] is inactive even though the drop missed the tray, so it counts as held by the
		// picker rather than dropped.
		Assert.False(dirt[0].activeSelf);
		Assert.Equal(P(2.48f, -3.25f), picker.transform.position);
		Assert.False(picker.Tray.transform.GetChild(0).gameObject.activeSelf);
		// A missed drop does not enable the next dirt's collider.
		Assert.False(dirt[1].GetComponent<BoxCollider>().enabled);

		// No pickup point here: the picker still carries dirt[0] from the missed drop and only
		// needs to reach the tray at (-1.78, -3).
		LiftThenHold(picker.gameObject, 1, P(-1.78f, -3));
		for (int i = 1; i < 3; i++) LiftThenHold(picker.gameObject, 1, dirt[i].transform.position, P(-1.78f, -3));
		for (int i = 0; i < 3; i++) Assert.True(picker.Tray.transform.GetChild(i).gameObject.activeSelf);
		Assert.False(picker.gameObject.activeSelf);
		Engine.Run(1f);
		// Within 1 s the ice has slid from x = 9 to 2.45 while keeping its y of -3.26.
		Assert.Equal(2.45f, ice.transform.position.x, 2);
		Assert.Equal(-3.26f, ice.transform.position.y, 2);

		// Ice held on the swelling fills the bar; let go early, it comes back and the bar keeps what it had.
		LiftThenHold(ice.gameObject, 40, P(0, 0));
		Assert.Equal(P(2.45f, -3.26f), ice.transform.position);
		Assert.InRange(iceBar.transform.localScale.y, 0.35f, 0.45f);
		LiftThenHold(ice.gameObject, 70, P(0, 0));
		Assert.False(ice.gameObject.activeSelf);
		Assert.False(ice.D8Effect.activeSelf);
		Engine.Run(0.7f);
		Assert.Equal(2.36f, inj.transform.position.x, 2);

		// A single frame of contact is enough for each injection point, and 1.6 s later the point
		// is gone.
		for (int i = 0; i < 3; i++)
		{
			LiftThenHold(inj.gameObject, 1, points[i].transform.position);
			Engine.Run(1.6f);
			Assert.False(points[i].activeSelf);
		}
		Assert.False(inj.gameObject.activeSelf);
		Engine.Run(0.7f);
		Assert.Equal(3.5842f, laser.transform.position.x, 2);

		for (int i = 0; i < 3; i++)
		{
			// Each wound needs 110 frames of continuous laser contact, the same total the ice
			// needed.
			LiftThenHold(laser.gameObject, 110, wounds[i].transform.position);
			Assert.False(wounds[i].activeSelf);
		}
		Assert.False(laser.gameObject.activeSelf);
		Engine.Run(0.7f);
		Assert.Equal(2.1712f, tube.transform.position.x, 2);

		for (int i = 0; i < 3; i++)
		{
			LiftThenHold(tube.gameObject, 1, after[i].transform.position);
			// The check runs straight after release, before the fade is complete; 1.6 s later the
			// mark is inactive.
			Assert.True(after[i].GetComponent<tk2dSprite>().color.a < 1);   // the tube's cream fades the wound
			Engine.Run(1.6f);
			Assert.False(after[i].activeSelf);
		}
		Assert.False(tube.gameObject.activeSelf);
		Assert.False(tube.Clock.activeSelf);
		Assert.True(tube.NextButton.activeSelf);
		Assert.True(tube.BaloonParticles.activeSelf);

		// The counter is set to a non-zero value so that the reset to 0 done by NextButton can be
		// observed.
		Game.ToolCounter = 3;
		Click(main.gameObject, "NextButton");
		Assert.Equal(6, Application.loadedLevel);
		Assert.Equal(0, Game.ToolCounter);
		NoErrors();
	}

	[Fact]
	public void CottonPickerDipsInDetolAndRubsTheWoundCleanThenTheBottleComesIn()
	{
		// No scene is loaded; the picker and its referenced objects are built alone and the
		// Main/scene flow is not involved.
		PickerDrag picker = Script<PickerDrag>("CottonPicker", 2.59f, -3.13f);
		picker.isCleaning = true;
		Kids(picker.gameObject, 3, 2.59f, -3.13f, 0)[1].SetActive(false);
		picker.transform.GetChild(2).gameObject.SetActive(false);
		picker.Cotton.transform.position = P(-2, -3);
		picker.Bottel.transform.position = P(-2, 2);
		picker.CottonEffect.transform.position = P(0.5f, 0.5f);
		picker.Bottel.GetComponent<BoxCollider>().enabled = false;
		picker.CottonEffect.GetComponent<BoxCollider>().enabled = false;
		GameObject bar = Kids(picker.Pbar, 1, 1000, 0)[0];
		foreach (GameObject o in new[] { picker.Pbar, picker.HandPointer, picker.DetolPoint, picker.PerfumeBottel }) o.SetActive(false);
		Engine.Frame();

		// Rubbing before the cotton is dipped does nothing; the picker goes back.
		LiftThenHold(picker.gameObject, 20, P(0.5f, 0.5f));
		Assert.Equal(P(2.59f, -3.13f), picker.transform.position);
		// A full alpha of 1 shows the undipped rub left the wound effect untouched.
		Assert.Equal(1f, picker.CottonEffect.GetComponent<tk2dSprite>().color.a);

		// Touching the cotton at (-2, -3) consumes it, shows the picker's second child and raises
		// the hand pointer toward the bottle.
		LiftThenHold(picker.gameObject, 1, P(-2, -3));
		Assert.False(picker.Cotton.activeSelf);
		Assert.True(picker.transform.GetChild(1).gameObject.activeSelf);
		Assert.True(picker.HandPointer.activeSelf);
		// Touching the bottle at (-2, 2) hides the hand pointer and starts the picker's Animator.
		// The 3 s run lets the dip finish, which shows the third child, the progress bar and the
		// Detol point.
		LiftThenHold(picker.gameObject, 1, P(-2, 2));
		Assert.False(picker.HandPointer.activeSelf);
		Assert.True(picker.GetComponent<Animator>().enabled);
		Engine.Run(3f);
		Assert.False(picker.Bottel.activeSelf);
		Assert.True(picker.transform.GetChild(2).gameObject.activeSelf);
		Assert.True(picker.Pbar.activeSelf);
		Assert.True(picker.DetolPoint.activeSelf);

		// With the cotton dipped, 110 held frames on the effect complete the rub: the picker and
		// the effect are hidden and the bar sits near a full scale of 1.
		LiftThenHold(picker.gameObject, 110, P(0.5f, 0.5f));
		Assert.False(picker.gameObject.activeSelf);
		Assert.False(picker.CottonEffect.activeSelf);
		Assert.InRange(bar.transform.localScale.y, 0.99f, 1.02f);
		Assert.True(picker.StarParticles.activeSelf);
		// The perfume bottle is shown and slides in to (2.49, -2.89).
		Engine.Run(0.7f);
		Assert.True(picker.PerfumeBottel.activeSelf);
		Assert.Equal(2.49f, picker.PerfumeBottel.transform.position.x, 2);
		Assert.Equal(-2.89f, picker.PerfumeBottel.transform.position.y, 2);
		NoErrors();
	}

	/// <summary>
	/// Lays the given spots in a row from x = -3 in steps of 2 at height y, disables each collider,
	/// and returns the same array; for example, four spots land at x = -3, -1, 1 and 3.
	/// </summary>
	static GameObject[] Spots(float y, params GameObject[] spots)
	{
		for (int i = 0; i < spots.Length; i++)
		{
			spots[i].transform.position = P(-3 + 2 * i, y);
			spots[i].GetComponent<BoxCollider>().enabled = false;
		}
		return spots;
	}

	/// <summary>
	/// Parks each tool at (9, -4.4) and hides it until the tool before it finishes.
	/// </summary>
	static void Away(params GameObject[] tools)
	{
		foreach (GameObject o in tools) { o.transform.position = P(9, -4.4f); o.SetActive(false); }
	}

	[Fact]
	public void BonePiecesTubeCleanerOldBonesToTrayNewBonesPlacedThenTheDrillComesIn()
	{
		PickerScriptBone picker = Script<PickerScriptBone>("Picker", 5, -4.34f);
		TubeBoneScript tube = Script<TubeBoneScript>("Tube", 9, -4.41f, picker.Tube);
		CleanerScript cleaner = Script<CleanerScript>("Cleaner", 9, -7.87f, tube.Cleaner);
		OldBonePlucker old = Script<OldBonePlucker>("OldPlucker", 9, -4.41f, cleaner.OldBonePlucker);
		BonePlucker plucker = Script<BonePlucker>("Plucker", 9, -4.41f, old.Plucker);
		Away(tube.gameObject, cleaner.gameObject, old.gameObject, plucker.gameObject);
		GameObject[] pieces = Spots(3, picker.BonePiece1, picker.BonePiece2, picker.BonePiece3);
		GameObject[] dirt = Spots(1, tube.d1, tube.d2, tube.d3, tube.d4);
		GameObject[] spots = Spots(1, cleaner.d5, cleaner.d6, cleaner.d7, cleaner.d8);
		GameObject[] oldBones = Spots(3, old.OldBone1, old.OldBone2, old.OldBone3);
		GameObject[] newBones = Spots(5, plucker.NewBone1, plucker.NewBone2, plucker.NewBone3);
		GameObject[] points = Spots(-1, plucker.BonePoint1, plucker.BonePoint2, plucker.BonePoint3);
		// Both trays share the position (-6, -2.5); drops at x ≈ -1.7 and y = -2.5 count as
		// reaching them.
		foreach (GameObject tray in new[] { picker.Tray, old.Tray })
		{
			tray.transform.position = P(-6, -2.5f);
			tray.GetComponent<BoxCollider>().enabled = false;
			Kids(tray, 3, -6, -2.5f, 0, false);
		}
		// The plucker is given the old plucker's tray object, so both tools act on one tray.
		plucker.Tray = old.Tray;
		Kids(picker.gameObject, 2, 5, -4.34f, 0)[1].SetActive(false);
		Kids(tube.gameObject, 2, 9, -4.4f, 0, false);
		Kids(cleaner.Pbar, 1, 1000, 0);
		Kids(old.gameObject, 4, 9, -4.4f, 0)[0].SetActive(true);
		for (int i = 1; i < 4; i++) old.transform.GetChild(i).gameObject.SetActive(false);
		// Of the plucker's four children only the one named "0" stays active.
		foreach (GameObject kid in Kids(plucker.gameObject, 4, 9, -4.4f, 0, false)) kid.SetActive(kid.name == "0");
		foreach (GameObject bone in newBones) Kids(bone, 1, bone.transform.position.x, 5, 0, false);
		foreach (GameObject o in points) o.SetActive(false);
		plucker.BoneAngel.GetComponent<BoxCollider>().enabled = false;
		plucker.Drill.transform.position = P(8, 0);
		Engine.Run(0.8f);
		// The picker slides from x = 5 to 0.07 within 0.8 s of the first frame.
		Assert.Equal(0.07f, picker.transform.position.x, 2);

		foreach (GameObject piece in pieces) LiftThenHold(picker.gameObject, 1, piece.transform.position, P(-1.7f, -2.5f));
		for (int i = 0; i < 3; i++) Assert.True(picker.Tray.transform.GetChild(i).gameObject.activeSelf);
		Assert.False(picker.gameObject.activeSelf);
		Engine.Run(0.7f);
		Assert.Equal(0.13f, tube.transform.position.x, 2);

		foreach (GameObject d in dirt)
		{
			LiftThenHold(tube.gameObject, 1, d.transform.position);
			Engine.Run(1.6f);
			// The dirt has begun fading (alpha below 1) and is inactive 1.6 s after the tube
			// touched it.
			Assert.True(d.GetComponent<tk2dSprite>().color.a < 1);
			Assert.False(d.activeSelf);
		}
		Engine.Run(0.7f);
		Assert.Equal(2.22f, cleaner.transform.position.x, 2);

		// The cleaner dropped away from the spot goes back; the spot stays.
		LiftThenHold(cleaner.gameObject, 1, P(4, 4));
		Assert.Equal(P(2.22f, -7.87f), cleaner.transform.position);
		Engine.Run(2f);
		// The first spot survives the missed drop, and the second spot's collider is still off.
		Assert.True(spots[0].activeSelf);
		Assert.False(spots[1].GetComponent<BoxCollider>().enabled);

		foreach (GameObject d in spots)
		{
			LiftThenHold(cleaner.gameObject, 1, d.transform.position);
			Engine.Run(1.6f);
			Assert.False(d.activeSelf);
		}
		Assert.False(cleaner.gameObject.activeSelf);
		Engine.Run(0.7f);
		Assert.Equal(0.18f, old.transform.position.x, 2);

		foreach (GameObject bone in oldBones) LiftThenHold(old.gameObject, 1, bone.transform.position, P(-1.74f, -2.5f));
		for (int i = 0; i < 3; i++) Assert.True(old.Tray.transform.GetChild(i).gameObject.activeSelf);
		Assert.False(old.gameObject.activeSelf);
		Engine.Run(0.7f);
		Assert.Equal(0.18f, plucker.transform.position.x, 2);

		for (int i = 0; i < 3; i++)
		{
			// Each new bone is lifted from its slot at y = 5 and set on the matching point at y =
			// -1; afterwards both the loose bone and the point are hidden.
			LiftThenHold(plucker.gameObject, 1, newBones[i].transform.position, points[i].transform.position);
			Assert.False(newBones[i].activeSelf);
			Assert.False(points[i].activeSelf);
		}
		Assert.True(plucker.Bone1.activeSelf && plucker.Bone2.activeSelf && plucker.Bone3.activeSelf);
		Assert.False(plucker.gameObject.activeSelf);
		// Once all three bones are placed, the final bones show, the BoneAngel collider turns on
		// and the drill slides from x = 8 to 0.
		Assert.True(plucker.BoneAngel.GetComponent<BoxCollider>().enabled);
		Engine.Run(0.7f);
		Assert.Equal(0f, plucker.Drill.transform.position.x, 2);
		NoErrors();
	}

	[Fact]
	public void FingerOldBonesOutToTrayNewBonesInThenNextLoadsTheNextStep()
	{
		// The scene is registered under index 7; Next is expected to load index 8.
		Engine.AddScene("FingerBones", 7);
		Application.LoadLevel(7);
		Engine.Frame();
		BoneScene scene = Script<BoneScene>("Scene", 50, 50);
		scene.isFinger = true;
		FingerOldBonePlucker old = Script<FingerOldBonePlucker>("OldPlucker", 0.18f, -4.34f);
		// The plucker is built on the old plucker's NextTool object and shares its tray, because
		// it takes the new bones out of that tray.
		FingerBonePlucker plucker = Script<FingerBonePlucker>("Plucker", 9, -4.34f, old.NextTool);
		plucker.Tray = old.Tray;
		plucker.transform.position = P(9, -4.34f);
		old.Tray.transform.position = P(-6, -2.5f);
		Kids(old.Tray, 3, -6, -2.5f, 0, false);
		Kids(old.OldBones, 3, -2, 3, 2);
		Kids(plucker.NewBones, 3, -2, 3, 2, false);
		foreach (GameObject tool in new[] { old.gameObject, plucker.gameObject })
			foreach (GameObject kid in Kids(tool, 6, tool.transform.position.x, -4.34f, 0, false)) kid.SetActive(kid.name == "0" || kid.name == "4" || kid.name == "5");
		foreach (GameObject o in new[] { old.Pointer, plucker.Pointer, plucker.gameObject, plucker.Next, plucker.Baloons }) o.SetActive(false);
		Engine.Frame();

		// Dragged past the bone's pointer, the plucker comes back empty.
		LiftThenHold(old.gameObject, 1, P(2, -1));
		Assert.Equal(P(0.18f, -4.34f), old.transform.position);
		Assert.True(old.OldBones.transform.GetChild(0).gameObject.activeSelf);
		// A missed drag leaves the bone's pointer hidden as well.
		Assert.False(old.Pointer.activeSelf);

		for (int i = 0; i < 3; i++)
		{
			LiftThenHold(old.gameObject, 1, old.OldBones.transform.GetChild(i).position, P(-1.74f, -2.5f));
			Assert.False(old.OldBones.transform.GetChild(i).gameObject.activeSelf);
			Assert.True(old.Tray.transform.GetChild(i).gameObject.activeSelf);
		}
		Engine.Run(0.7f);
		// After the third bone, the old plucker leaves to x = -8 and the plucker arrives at x = 0.
		Assert.Equal(-8f, old.transform.position.x, 2);
		Assert.Equal(0f, plucker.transform.position.x, 2);

		// The test moves the plucker back to x = 0.18 so that each drag starts from the same spot
		// as the old plucker's did.
		plucker.transform.position = P(0.18f, -4.34f);
		for (int i = 0; i < 3; i++)
		{
			// Each gesture starts on the tray and ends on slot i: tray bone i is hidden and new
			// bone i is shown.
			LiftThenHold(plucker.gameObject, 1, P(-1.74f, -2.5f), plucker.NewBones.transform.GetChild(i).position);
			Assert.False(old.Tray.transform.GetChild(i).gameObject.activeSelf);
			Assert.True(plucker.NewBones.transform.GetChild(i).gameObject.activeSelf);
		}
		Assert.True(plucker.Next.activeSelf);
		Assert.True(plucker.Baloons.activeSelf);
		Assert.False(plucker.Clock.activeSelf);

		Game.ToolCounter = 2;
		Click(scene.gameObject, "NextButton");
		Assert.Equal(8, Application.loadedLevel);
		Assert.Equal(0, Game.ToolCounter);
		NoErrors();
	}

	[Fact]
	public void ThirteenBonesToTheTrayShowNextWhichLoadsTheNextStep()
	{
		Engine.AddScene("BoneScene", 9);
		Application.LoadLevel(9);
		Engine.Frame();
		BoneSceneScript scene = Script<BoneSceneScript>("Scene", 50, 50);
		scene.isFinger = true;
		BoneDrag first = Script<BoneDrag>("Bone0", -3, 3);
		first.Tray.transform.position = P(-5, -3);
		Kids(first.Tray, 13, -5, -3, 0, false);
		foreach (GameObject o in new[] { first.NextButton, first.BaloonPart }) o.SetActive(false);
		BoneDrag[] bones = new BoneDrag[13];
		for (int i = 0; i < 13; i++)
		{
			// Bones 0–6 sit on the top row at y = 3 and bones 7–12 on the row below. For example,
			// bone 9 gets x = -3 + 9 % 7 = -1 and y = 3 - 9 / 7 = 2. Every bone shares the first
			// bone's tray, button, balloons, clock and pointer.
			bones[i] = i == 0 ? first : Script<BoneDrag>("Bone" + i, -3 + i % 7, 3 - i / 7);
			bones[i].Tray = first.Tray;
			bones[i].NextButton = first.NextButton;
			bones[i].BaloonPart = first.BaloonPart;
			bones[i].Clock = first.Clock;
			bones[i].Pointer = first.Pointer;
			bones[i].child = i;
			bones[i].Xpos = -3 + i % 7;
			bones[i].Ypos = 3 - i / 7;
		}
		Engine.Frame();
		// This event is logged by the scene once it has run a frame.
		Assert.Contains("Level_2_3_3", Engine.events);

		// A bone let go before the tray goes back to its place.
		LiftThenHold(bones[0].gameObject, 1, P(-1.7f, 0));
		Assert.Equal(P(-3, 3), bones[0].transform.position);
		// BoneCount is not reset by the test, so this check also pins its starting value at 0.
		Assert.Equal(0, Game.BoneCount);

		for (int i = 0; i < 13; i++)
		{
			LiftThenHold(bones[i].gameObject, 1, P(-1.7f, -3));
			Assert.False(bones[i].gameObject.activeSelf);
			Assert.True(first.Tray.transform.GetChild(i).gameObject.activeSelf);
			// The clock stays on for bones 0–11 and turns off only when the thirteenth bone
			// reaches the tray.
			Assert.Equal(i < 12, first.Clock.activeSelf);
		}
		Assert.Equal(13, Game.BoneCount);
		Assert.True(first.NextButton.activeSelf);
		Assert.True(first.BaloonPart.activeSelf);

		// NextButton on the scene loads index 10, right after this scene's 9.
		Click(scene.gameObject, "NextButton");
		Assert.Equal(10, Application.loadedLevel);
		NoErrors();
	}
}
