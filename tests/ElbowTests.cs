/*
 * Runs the elbow surgery scenes step by step, each in its own test world. A test builds the
 * scene's tool scripts, links each tool to the next one it should bring in, and adds child objects
 * for wounds, holes, screws, stitches and wraps. It then drives the pointer with press, move, drag
 * and release. After each action it checks scale, position, active state or destruction, and the
 * level loaded by Next. Two tests cover the Next buttons on their own: the rank bar with its saved
 * LevelAchieved and TargetLevel, and the GameLevel value written for each patient.
 */
using UnityEngine;
using UnityHost;
using UnityEngine.SceneManagement;
using Xunit;

// The four elbow surgery steps.
public class ElbowTests : World
{
	// Press on the tool, bring it to a point and hold it there for some frames, let go.
	static void Hold(GameObject tool, Vector3 to, int frames)
	{
		Engine.Press(tool.transform.position);
		Engine.Move(to);
		Engine.Frame(frames);
		Engine.Release();
		// The extra 0.4 s after release lets the tool's reaction to the drop finish before the
		// caller asserts.
		Engine.Run(0.4f);
	}

	/// <summary>
	/// Each slot gets one hidden "mark" child at its own position. The cream and injection checks
	/// later read GetChild(0)'s MeshRenderer to see that the mark was turned off when the slot was
	/// treated.
	/// </summary>
	static GameObject[] Slots(GameObject parent, int count, float x, float y, float dx)
	{
		GameObject[] kids = Kids(parent, count, x, y, dx);
		foreach (GameObject k in kids) Parts(Obj("mark", k, k.transform.position.x, k.transform.position.y, false));
		return kids;
	}

	// Step 1: machine over 2 wounds, tissue wipe, injection on 4 swellings, droper 2 wounds x 3 taps -> X-ray -> Next;
	// cream on 3 wound parts -> blanket in; Next -> next scene.
	[Fact]
	public void ElbowCleaningMachineTissueInjectionDroperThenCream()
	{
		Engine.AddScene("ElbowCleaningScene", 12);
		Application.LoadLevel(12);
		Engine.Frame();
		ElbowCleaningScene scene = Script<ElbowCleaningScene>("Scene", 50, 50);
		DragMachine machine = Script<DragMachine>("Machine", 0, -4.08f);
		DragETissue tissue = Script<DragETissue>("Tissue", 7.91f, -3.26f);
		DragInjSuck injection = Script<DragInjSuck>("Injection", 8, -4);
		DragDroper droper = Script<DragDroper>("Droper", 8, -4);
		// Finishing one tool brings in the next: machine to the tissue box, tissue to the
		// injection, injection to the droper. The later tools start inactive so that only the
		// finished step can show them.
		machine.NextTool = tissue.TissueBox;
		tissue.TissueBox.transform.position = new Vector3(8, -4);
		tissue.transform.SetParent(tissue.TissueBox.transform);
		tissue.NextTool = injection.gameObject;
		injection.gameObject.SetActive(false);
		injection.Droper = droper.gameObject;
		droper.gameObject.SetActive(false);
		machine.MachineCollider = Box("MachineCollider", machine.gameObject, 0, -4.08f);
		injection.InjectionCollider = Box("InjectionCollider", injection.gameObject, 8, -4);
		// The machine wounds and their pointers sit at x -1 and 1, which Hold targets one by one.
		GameObject[] bumps = Kids(machine.Wound, 2, -1, 1, 2);
		Kids(machine.Pointers, 2, -1, 1, 2);
		tissue.Blood.transform.position = new Vector3(0, 1);
		Kids(tissue.pbar, 1);
		GameObject[] swellings = Slots(injection.Wounds, 4, -4.5f, 1, 3);
		GameObject[] wounds = Kids(droper.Wounds, 2, -2, 1, 4);
		foreach (GameObject w in wounds) Parts(w);
		Kids(droper.Pointers, 2, -2, 1, 4);
		for (int i = 0; i < 3; i++) Obj("part" + i, droper.gameObject, 8, -4);
		droper.transform.GetChild(0).gameObject.AddComponent<tk2dButton>();
		droper.XrayMachine.transform.position = new Vector3(0, 8);
		Obj("XrayImage", droper.XrayMachine, 0, 8, false);
		droper.Baloons.SetActive(false);
		Engine.Frame();
		// The logged event name shows that the scene script started for this step.
		Assert.Contains("Level_2_2_1", Engine.events);

		// The machine let go away from the wounds goes back and nothing shrinks.
		Engine.Drag(machine.gameObject, new Vector3(4, 2, 0));
		Engine.Run(0.5f);
		Assert.Equal(-4.08f, machine.transform.position.y, 2);
		Assert.Equal(1f, bumps[0].transform.localScale.x);
		Assert.False(machine.Pointers.activeSelf);

		Hold(machine.gameObject, bumps[0].transform.position, 90);
		// Holding the machine over a bump for 90 frames shrinks it to zero. After the second bump
		// the machine is destroyed and the tissue box moves in to x 0.
		Assert.Equal(0f, bumps[0].transform.localScale.x);
		Hold(machine.gameObject, bumps[1].transform.position, 90);
		Engine.Run(1.1f);
		Assert.True(machine == null);
		Assert.Equal(0f, tissue.TissueBox.transform.position.x, 2);

		Hold(tissue.gameObject, tissue.Blood.transform.position, 80);
		Assert.False(tissue.Blood.activeSelf);
		Engine.Run(0.6f);
		Assert.True(tissue.TissueBox == null);
		Assert.True(injection.gameObject.activeSelf);
		Assert.Equal(0f, injection.transform.position.x, 2);

		foreach (GameObject s in swellings)
		{
			Engine.Drag(injection.gameObject, s.transform.position);
			// The hidden mark child goes off as soon as the injection is dropped on a swelling.
			// The swelling has scaled to zero within 1.4 s.
			Assert.False(s.transform.GetChild(0).GetComponent<MeshRenderer>().enabled);
			Engine.Run(1.4f);
			Assert.Equal(0f, s.transform.localScale.x, 2);
		}
		Engine.Run(0.6f);
		Assert.True(injection == null);
		Assert.Equal(0f, droper.transform.position.x, 2);

		foreach (GameObject w in wounds)
		{
			Engine.Drag(droper.gameObject, w.transform.position);
			// A drop on a wound sits the droper 0.7 to the right of that wound's x.
			Assert.Equal(w.transform.position.x + 0.7f, droper.transform.position.x, 2);
			for (int tap = 0; tap < 3; tap++)
			{
				Click(droper.gameObject, "onDroperClick");
				Engine.Run(0.4f);
			}
			// Three taps, each followed by 0.4 s, are needed before the wound sprite's alpha
			// reaches zero.
			Assert.True(w.GetComponent<tk2dSprite>().color.a <= 0f);
			Engine.Run(0.4f);
		}
		Engine.Run(1.6f);
		Assert.True(droper.XrayMachine.transform.GetChild(0).gameObject.activeSelf);
		Engine.Run(3f);
		Assert.False(droper.Clock.activeSelf);
		Assert.True(droper.Baloons.activeSelf);
		// The Next button ends at x 2.55, the same spot the bone step uses below. The stitching
		// step uses 2.52.
		Assert.Equal(2.55f, droper.Next.transform.position.x, 2);
		Assert.True(droper == null);

		DragECreame cream = Script<DragECreame>("Cream", 0, -4.04f);
		GameObject[] parts = Slots(cream.Wound, 3, -3, 1, 3);
		foreach (GameObject p in parts) Parts(p);
		Obj("Glow", cream.gameObject, 0, -4.04f, false);
		cream.Blanket.SetActive(false);
		foreach (GameObject p in parts)
		{
			Engine.Drag(cream.gameObject, p.transform.position);
			Assert.False(p.transform.GetChild(0).GetComponent<MeshRenderer>().enabled);
			Engine.Run(2.5f);
		}
		Engine.Run(1.2f);
		// Unity's == reports the destroyed component as null, yet its managed fields stay
		// readable, so the next lines can still reach Wound and Blanket.
		Assert.True(cream == null);
		Assert.True(cream.Wound == null);
		Assert.True(cream.Blanket.activeSelf);
		Assert.Equal(0f, cream.Blanket.transform.position.x, 2);

		Click(scene.gameObject, "onNextClick");
		// onNextClick moves from scene 12 to scene 13, the skin cutting step.
		Assert.Equal(13, Application.loadedLevel);
		NoErrors();
	}

	// Step 2: marker -> scalpel -> retractor to both sides -> skin open, balloons, Next; Next -> next scene.
	[Fact]
	public void ElbowSkinCuttingMarkerScalpelTwoRetractors()
	{
		Engine.AddScene("ElbowSkinCutting", 13);
		Application.LoadLevel(13);
		Engine.Frame();
		ElbowSkinCutting scene = Script<ElbowSkinCutting>("Scene", 50, 50);
		DragMarker marker = Script<DragMarker>("Marker", 0, -4.08f);
		DragScalpel scalpel = Script<DragScalpel>("Scalpel", 8, -4.06f);
		DragLRetractor retractor = Script<DragLRetractor>("Retractor", 8, -4.28f);
		marker.Scalpel = scalpel.gameObject;
		scalpel.Retracter = retractor.gameObject;
		// The scalpel shares the marker's line object so that it can hide the line once the cut is
		// made.
		scalpel.MarkerLines = marker.MarkerLine;
		marker.MarkerCollider = Box("MarkerTip", marker.gameObject, 0, -4.08f);
		scalpel.ScalCollider = Box("ScalpelTip", scalpel.gameObject, 8, -4.06f);
		marker.MarkerLine.transform.position = new Vector3(-2, 1);
		marker.MarkerLine.transform.localScale = new Vector3(0, 1, 1);
		scalpel.Cut.transform.position = new Vector3(-2, 1);
		scalpel.Cut.transform.localScale = new Vector3(0, 1, 1);
		marker.Pointer.SetActive(false);
		retractor.Retracter1.transform.position = new Vector3(0, 2);
		retractor.Retracter2.transform.position = new Vector3(0, 0);
		retractor.Retracter1.SetActive(false);
		retractor.Retracter2.SetActive(false);
		retractor.SkinOpening.SetActive(false);
		retractor.Baloons.SetActive(false);
		Engine.Frame();
		Assert.Contains("Level_2_2_2", Engine.events);

		// The marker let go away from its line goes back; no line is drawn and the scalpel stays out.
		Engine.Drag(marker.gameObject, new Vector3(4, 2, 0));
		Engine.Run(0.4f);
		Assert.Equal(0f, marker.transform.position.x, 2);
		Assert.Equal(-4.08f, marker.transform.position.y, 2);
		Assert.False(marker.Pointer.activeSelf);
		// Line scale x stays at zero and the scalpel at its start of x 8, so a miss neither draws
		// the line nor calls the next tool.
		Assert.Equal(0f, marker.MarkerLine.transform.localScale.x);
		Assert.Equal(8f, scalpel.transform.position.x, 2);

		Engine.Drag(marker.gameObject, new Vector3(-2, 1, 0));
		Engine.Run(2.2f);
		Assert.Equal(1f, marker.MarkerLine.transform.localScale.x, 2);
		Assert.True(marker == null);
		Assert.Equal(0f, scalpel.transform.position.x, 2);

		Engine.Drag(scalpel.gameObject, new Vector3(-2, 1, 0));
		Engine.Run(2.2f);
		Assert.Equal(1f, scalpel.Cut.transform.localScale.x, 2);
		Assert.False(scalpel.MarkerLines.activeSelf);
		Assert.True(scalpel == null);
		Assert.Equal(0f, retractor.transform.position.x, 2);

		Engine.Drag(retractor.gameObject, new Vector3(0, 1.5f, 0));
		// The first drop near y 1.5 shows only Retracter1. The second drop near y 0.5 shows
		// Retracter2. Together they open the skin, and the two halves end at y 1.3 and 0.7.
		Assert.True(retractor.Retracter1.activeSelf);
		Assert.False(retractor.Retracter2.activeSelf);
		Engine.Run(1.2f);
		Engine.Drag(retractor.gameObject, new Vector3(0, 0.5f, 0));
		Assert.True(retractor.Retracter2.activeSelf);
		Engine.Run(1.5f);
		Assert.True(retractor.SkinOpening.activeSelf);
		Assert.Equal(1.3f, retractor.Retracter1.transform.position.y, 2);
		Assert.Equal(0.7f, retractor.Retracter2.transform.position.y, 2);
		Assert.False(retractor.Cut.activeSelf);
		Assert.False(retractor.Clock.activeSelf);
		Assert.True(retractor.Baloons.activeSelf);
		Assert.Equal(2.55f, retractor.Next.transform.position.x, 2);
		// Only the DragLRetractor component is removed; its GameObject stays, so the fields above
		// can still be read.
		Assert.Null(retractor.GetComponent<DragLRetractor>());

		Click(scene.gameObject, "onNextClick");
		Assert.Equal(14, Application.loadedLevel);
		NoErrors();
	}

	// Step 3: bone placed and turned -> drill 3 holes -> rod -> 3 screws tightened -> Next.
	[Fact]
	public void ElbowBonePlacedDrilledRodAndScrewsTightened()
	{
		Engine.AddScene("ElbowBoneScene", 14);
		Application.LoadLevel(14);
		Engine.Frame();
		ElbowBoneScene scene = Script<ElbowBoneScene>("Scene", 50, 50);
		DragBonePlacer placer = Script<DragBonePlacer>("Placer", 0, -4.05f);
		DragEDrill drill = Script<DragEDrill>("Drill", 8, -4.13f);
		DragERod rod = Script<DragERod>("Rod", 8, -4.13f);
		DragEScrewDriver driver = Script<DragEScrewDriver>("Driver", 8, -4.2f);
		placer.drill = drill.gameObject;
		drill.Rod = rod.gameObject;
		rod.Screw = driver.gameObject;
		drill.gameObject.SetActive(false);
		rod.gameObject.SetActive(false);
		driver.gameObject.SetActive(false);
		placer.pointer.transform.position = new Vector3(-1, -0.5f);
		placer.pointer.SetActive(false);
		// The bone starts turned by 30 degrees. A missed drop leaves it at 30, and a good drop
		// turns it to 0.
		placer.Bone.transform.rotation = Quaternion.Euler(0, 0, 30);
		GameObject[] holes = Kids(drill.Holes, 3, -2, 1, 2);
		foreach (GameObject h in holes) h.transform.localScale = new Vector3(0, 0, 1);
		Obj("Bit", drill.gameObject, 8, -4.13f, false);
		Box("Tip", drill.gameObject, 8, -4.13f);
		GameObject[] screws = Kids(driver.Screw, 3, -2, 2, 2);
		GameObject[] tight = Kids(driver.ScrewAfterTigt, 3, -2, 2, 2, false);
		Box("Tip", driver.gameObject, 8, -4.2f);
		driver.Baloons.SetActive(false);
		Engine.Frame();
		Assert.Contains("Level_2_2_3", Engine.events);

		// The bone let go away from its pointer goes back and the bone is not turned.
		Engine.Drag(placer.gameObject, new Vector3(4, 2, 0));
		Engine.Run(0.4f);
		Assert.Equal(-4.05f, placer.transform.position.y, 2);
		Assert.False(placer.pointer.activeSelf);
		Engine.Run(3f);
		Assert.Equal(30f, placer.Bone.transform.rotation.eulerAngles.z, 1);
		Assert.False(drill.gameObject.activeSelf);

		Engine.Drag(placer.gameObject, new Vector3(-1, -0.5f, 0));
		// Dropped at x -1, the placer snaps to x -0.74. The rod below is dropped at y -1.22 and
		// sits at -1.18.
		Assert.Equal(-0.74f, placer.transform.position.x, 2);
		Engine.Run(3.2f);
		Assert.Equal(0f, placer.Bone.transform.rotation.eulerAngles.z, 1);
		Assert.True(drill.gameObject.activeSelf);
		Engine.Run(1.2f);
		Assert.True(placer == null);
		Assert.Equal(0f, drill.transform.position.x, 2);

		foreach (GameObject h in holes)
		{
			Engine.Drag(drill.gameObject, h.transform.position);
			Engine.Run(2.4f);
			// Each hole starts at scale zero and has grown to 1 within 2.4 s of drilling.
			Assert.Equal(1f, h.transform.localScale.x, 2);
		}
		Engine.Run(0.6f);
		Assert.True(drill == null);
		Assert.Equal(0f, rod.transform.position.x, 2);

		Engine.Drag(rod.gameObject, new Vector3(0, -1.22f, 0));
		Assert.Equal(-1.18f, rod.transform.position.y, 2);
		Engine.Run(0.6f);
		Assert.True(driver.gameObject.activeSelf);
		Assert.Equal(0f, driver.transform.position.x, 2);

		for (int i = 0; i < 3; i++)
		{
			Engine.Drag(driver.gameObject, screws[i].transform.position);
			Assert.True(driver.ScrewDriverAnim.activeSelf);
			Engine.Run(1.8f);
			// Each driven screw is swapped for its tightened twin: the tightened child goes on and
			// the loose one off.
			Assert.True(tight[i].activeSelf);
			Assert.False(screws[i].activeSelf);
		}
		Engine.Run(0.6f);
		Assert.False(driver.Clock.activeSelf);
		Assert.Equal(2.55f, driver.Next.transform.position.x, 2);
		Assert.True(driver.Baloons.activeSelf);
		Assert.True(driver == null);

		Click(scene.gameObject, "onNextClick");
		Assert.Equal(15, Application.loadedLevel);
		NoErrors();
	}

	// The rank bar seen from the elbow bone step (its "Banner").
	AvatarandLevelScript Banner()
	{
		AvatarandLevelScript banner = Script<AvatarandLevelScript>("Banner", 60, 60);
		foreach (GameObject g in new[] { banner.Badges, banner.GreyBackGrounds, banner.LevelBadges }) Kids(g, 9, 0, 0, 2, false);
		banner.LevelUp.SetActive(false);
		banner.TargetLevel = Obj("Target").AddComponent<UnityEngine.UI.Text>();
		banner.LevelAchieved = Obj("Achieved").AddComponent<UnityEngine.UI.Text>();
		banner.Rank = Obj("Rank").AddComponent<UnityEngine.UI.Text>();
		return banner;
	}

	// ElbowOperationScript's Next: one more level achieved; below the target the stitching step loads,
	// at the target the LevelUp popup shows the new rank and the scene stays.
	[Fact]
	public void ElbowOperationNextCountsALevelThenStitchingOrLevelUp()
	{
		Engine.AddScene("ElbowBoneScene", 14);
		Engine.AddScene("ElbowStitchingScene", 15);
		Application.LoadLevel(14);
		Engine.Frame();
		PlayerPrefs.SetInt("LevelAchieved", 2);
		ElbowOperationScript op = Script<ElbowOperationScript>("Operation");
		GameObject button = Box("Next", null, 2.55f, 0);
		button.AddComponent<tk2dButton>();
		AvatarandLevelScript banner = Banner();
		Engine.Frame();
		Click(op.gameObject, "onNextClick", button);
		// Starting from a saved 2, one Next saves 3, shows that on the rank bar without the
		// LevelUp popup, and loads the stitching scene.
		Assert.Equal(3, PlayerPrefs.GetInt("LevelAchieved"));
		Assert.False(banner.LevelUp.activeSelf);
		Assert.Equal("3", banner.LevelAchieved.text);
		Assert.Equal("ElbowStitchingScene", SceneManager.GetActiveScene().name);

		// The second half builds the scene again but keeps the saved 3, so this Next reaches 4.
		Application.LoadLevel(14);
		Engine.Frame();
		op = Script<ElbowOperationScript>("Operation");
		button = Box("Next", null, 2.55f, 0);
		button.AddComponent<tk2dButton>();
		banner = Banner();
		Engine.Frame();
		Click(op.gameObject, "onNextClick", button);
		Assert.False(button.GetComponent<tk2dButton>().enabled);
		Assert.Equal(4, PlayerPrefs.GetInt("LevelAchieved"));
		// Reaching the target shows LevelUp with rank "Beginner" and badge index 1, disables the
		// button and saves a new TargetLevel of 6.
		Assert.True(banner.LevelUp.activeSelf);
		Assert.Equal("Beginner", banner.Rank.text);
		Assert.True(banner.LevelBadges.transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal(6, PlayerPrefs.GetInt("TargetLevel"));
		Engine.Run(3.5f);
		// Even after 3.5 s no other scene has loaded.
		Assert.Equal(14, Application.loadedLevel);
		NoErrors();
	}

	// Step 4: retractor 1 then 2 -> needle in; 6 stitches -> bandage in; 5 wraps -> balloons, Next;
	// Next -> GameLevel 2, NextLevel +1, "Last".
	[Fact]
	public void ElbowStitchingRetractorsSixStitchesFiveWrapsThenLast()
	{
		Engine.AddScene("ElbowStitchingScene", 15);
		Engine.AddScene("Last", 30);
		Application.LoadLevel(15);
		Engine.Frame();
		ElbowStitchingScene scene = Script<ElbowStitchingScene>("Scene", 50, 50);
		ENeedelScript needle = Script<ENeedelScript>("Needle", 8, -4.35f);
		DragEBandage bandage = Script<DragEBandage>("Bandage", 8, -4.09f);
		scene.Pin = needle.gameObject;
		needle.Bandage = bandage.gameObject;
		bandage.gameObject.SetActive(false);
		scene.Retracter1.transform.position = new Vector3(0, 1.5f);
		scene.Retracter2.transform.position = new Vector3(0, 0.5f);
		// Retracter2's button starts disabled and is only enabled once Retracter1 has been clicked
		// away.
		scene.Retracter2.AddComponent<tk2dButton>().enabled = false;
		scene.pointer.SetActive(false);
		scene.woundanim.GetComponent<Animator>().enabled = false;
		needle.Cut.transform.position = new Vector3(-2, 1);
		needle.NeedelPoint.SetActive(false);
		needle.WoundS.SetActive(false);
		GameObject[] stitches = Kids(needle.WoundS, 7, -2, 1, 0.5f, false);
		GameObject[] wraps = Kids(bandage.BanApply, 5, -2, 1, 1);
		foreach (GameObject w in wraps) w.transform.localScale = new Vector3(1, 0, 1);
		Kids(bandage.FinalPosition, 5, -2, 3, 1);
		bandage.Baloons.SetActive(false);
		Engine.Frame();
		Assert.Contains("Level_2_2_4", Engine.events);
		Assert.True(scene.pointer.activeSelf);
		// The pointer starts over Retracter1 at x 0.2 and moves to x -0.2 when that retractor
		// leaves.
		Assert.Equal(0.2f, scene.pointer.transform.position.x, 2);

		Click(scene.gameObject, "OnRetracter1Click");
		Assert.False(scene.pointer.activeSelf);
		Engine.Run(1.1f);
		Assert.Equal(9f, scene.Retracter1.transform.position.y, 2);
		Assert.True(scene.Retracter2.GetComponent<tk2dButton>().enabled);
		Assert.Equal(-0.2f, scene.pointer.transform.position.x, 2);
		Click(scene.gameObject, "OnRetracter2Click");
		Engine.Run(1.1f);
		Assert.Equal(-9f, scene.Retracter2.transform.position.y, 2);
		Assert.True(scene.woundanim.GetComponent<Animator>().enabled);
		Assert.Equal(0f, needle.transform.position.x, 2);

		// The needle let go away from its point goes back and no stitch is made.
		Engine.Drag(needle.gameObject, new Vector3(4, 3, 0));
		Assert.Equal(-4.35f, needle.transform.position.y, 2);
		Assert.False(needle.NeedelPoint.activeSelf);
		Assert.Equal(0, needle.count);
		Assert.True(needle.Cut.activeSelf);

		for (int i = 0; i < 6; i++)
		{
			// Stitch drops fall at x 1.2, 0.6, 0, -0.6, -1.2 and -1.8 on y 1. After drop i, count
			// is i + 1 and stitch child i + 1 replaces child i. With seven children, six drops end
			// on the last one.
			Engine.Drag(needle.gameObject, new Vector3(1.2f - 0.6f * i, 1, 0));
			Engine.Run(1f);
			Assert.Equal(i + 1, needle.count);
			Assert.True(stitches[i + 1].activeSelf);
			Assert.False(stitches[i].activeSelf);
		}
		// The sixth stitch hides the cut and the needle, and the bandage arrives at x 0 after 0.8
		// s.
		Assert.False(needle.Cut.activeSelf);
		Assert.False(needle.gameObject.activeSelf);
		Engine.Run(0.8f);
		Assert.Equal(0f, bandage.transform.position.x, 2);

		foreach (GameObject w in wraps)
		{
			Engine.Drag(bandage.gameObject, w.transform.position);
			Engine.Run(1.4f);
			// Each wrap starts with y scale 0 and has grown to full height after the bandage is
			// dropped on it.
			Assert.Equal(1f, w.transform.localScale.y, 2);
		}
		Engine.Run(1f);
		Assert.False(bandage.Clock.activeSelf);
		Assert.True(bandage.Baloons.activeSelf);
		Assert.Equal(2.52f, bandage.NextButton.transform.position.x, 2);
		Assert.Null(bandage.GetComponent<DragEBandage>());

		bandage.NextButton.AddComponent<tk2dButton>();
		Click(scene.gameObject, "onNextClick", bandage.NextButton);
		// This Next saves GameLevel 2, sets NextLevel to 1 and loads the "Last" scene.
		Assert.Equal(2, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal(1, Game.NextLevel);
		Assert.Equal("Last", SceneManager.GetActiveScene().name);
		NoErrors();
	}

	// The stitching Next raises GameLevel to the patient's elbow level (2 or 12), never lowers it.
	[Fact]
	public void ElbowStitchingNextRaisesGameLevelPerPatientOnly()
	{
		Engine.AddScene("Last", 30);
		GameObject button = Box("Next");
		button.AddComponent<tk2dButton>();
		ElbowStitchingScene scene = Script<ElbowStitchingScene>("Scene", 50, 50);
		Game.characterID = 1;
		PlayerPrefs.SetInt("GameLevel", 5);
		Click(scene.gameObject, "onNextClick", button);
		// With characterID 1 a saved GameLevel of 5 is raised to 12, and the logged event carries
		// 12.
		Assert.Equal(12, PlayerPrefs.GetInt("GameLevel"));
		Assert.Contains("Level_2_12_4", Engine.events);

		button = Box("Next");
		button.AddComponent<tk2dButton>();
		scene = Script<ElbowStitchingScene>("Scene", 50, 50);
		Game.characterID = 0;
		PlayerPrefs.SetInt("GameLevel", 7);
		Click(scene.gameObject, "onNextClick", button);
		// With characterID 0 the elbow level would be 2, which is below the saved 7, so GameLevel
		// stays at 7. NextLevel reads 2 after this second click.
		Assert.Equal(7, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal(2, Game.NextLevel);
		NoErrors();
	}
}
