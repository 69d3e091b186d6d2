/*
 * Plays three chest scenes end to end with one pattern. Scripts and their child objects are built
 * with Script, Kids, Wounds, Child and Parts, and their fields are wired across tools by hand.
 * Drags, holds and clicks then move each tool while Engine.Run gives its timed animation room. A
 * tool's finish brings the next tool to x = 0 or y = 0, and the tests assert that arrival before
 * using it. Cutter and CutRibs are the rib-cutting setup and run that both operation tests share,
 * with Game.characterID choosing the tool after the cutter, and the stitching tests check the
 * GameLevel kept in PlayerPrefs and Game.NextLevel.
 */
using UnityEngine;
using UnityHost;
using Xunit;

// Chest 1: skin cutting, chest 2: operation, chest 4: stitching.
public class ChestTests : World
{
	[Fact]
	public void MarkerThenScalpelThenFourOpenersOpenTheSkinAndNextLoadsTheNextStep()
	{
		// Skin cutting is build index 5; its first frame is expected to log Level_2_5_1, and Next
		// is expected to load index 6.
		Engine.AddScene("LungsSkinCutting", 5);
		Application.LoadLevel(5);
		Engine.Frame();
		SkinCutting scene = Script<SkinCutting>("Scene", 50, 50);
		DragLungsMarker marker = Script<DragLungsMarker>("Marker", 0, -4.08f);
		DragLungsScalpel scalpel = Script<DragLungsScalpel>("Scalpel", -9, -4.08f);
		DragOpener opener = Script<DragOpener>("Opener", 9, -4.08f);
		Child(marker.gameObject, "Tip");
		marker.NextTool = scalpel.gameObject;
		// Lines sits at the marker's target (3, 1) with x-scale 0; drawing grows it to 1, and the
		// scalpel's Cut and Blood grow the same way.
		marker.Lines.transform.position = new Vector3(3, 1, 0);
		marker.Lines.transform.localScale = new Vector3(0, 1, 1);
		marker.Pointer.SetActive(false);
		// Putting ScalCollider at the scalpel's own origin makes the scalpel's drop point its
		// collision point.
		scalpel.ScalCollider.transform.SetParent(scalpel.transform);
		scalpel.ScalCollider.transform.localPosition = new Vector3();
		scalpel.Lines = marker.Lines;
		scalpel.Cut.transform.position = new Vector3(3, 1, 0);
		scalpel.Cut.transform.localScale = new Vector3(0, 1, 1);
		scalpel.Blood.transform.localScale = new Vector3(0, 1, 1);
		scalpel.Pointer.SetActive(false);
		scalpel.NextTool = opener.gameObject;
		opener.Cut = scalpel.Cut;
		// These match the marker's start slot, (0, -4.08), with no rotation.
		opener.posx = 0; opener.posy = -4.08f; opener.rot = 0;
		GameObject[] places = Kids(opener.openers, 4, -3, 2, 2, false);
		foreach (GameObject p in places) p.AddComponent<tk2dSprite>();
		opener.Pointer.SetActive(false);
		opener.SkinOpening.SetActive(false);
		opener.Baloons.SetActive(false);
		Engine.Frame();
		Assert.Contains("Level_2_5_1", Engine.events);

		// The marker dropped away from its pointer goes back; nothing is drawn and the scalpel stays out.
		Engine.Drag(marker.gameObject, new Vector3(-4, 1, 0));
		Engine.Run(0.3f);
		Assert.Equal(-4.08f, marker.transform.position.y, 2);
		Assert.False(marker.Pointer.activeSelf);
		Assert.Equal(0f, marker.Lines.transform.localScale.x, 2);
		// The scalpel staying at x = -9 shows that a miss does not hand over to the next tool.
		Assert.Equal(-9f, scalpel.transform.position.x, 2);

		Engine.Drag(marker.gameObject, new Vector3(3, 1, 0));
		// 3.6 s later the line is fully drawn, the marker has left to x = -8 and the scalpel has
		// arrived at 0.
		Engine.Run(3.6f);
		Assert.Equal(1f, marker.Lines.transform.localScale.x, 2);
		Assert.Equal(-8f, marker.transform.position.x, 2);
		Assert.Equal(0f, scalpel.transform.position.x, 2);

		Engine.Drag(scalpel.gameObject, new Vector3(3, 1, 0));
		// 4.2 s later cut and blood are both at x-scale 1, the marker lines are hidden and the
		// opener has arrived.
		Engine.Run(4.2f);
		Assert.Equal(1f, scalpel.Cut.transform.localScale.x, 2);
		Assert.False(marker.Lines.activeSelf);
		Assert.Equal(1f, scalpel.Blood.transform.localScale.x, 2);
		Assert.Equal(0f, opener.transform.position.x, 2);

		// The four places are opened in order; each must be hidden before its drop and shown after
		// it, with 1.3 s between drops.
		for (int i = 0; i < 4; i++)
		{
			Assert.False(places[i].activeSelf);
			Engine.Drag(opener.gameObject, places[i].transform.position);
			Assert.True(places[i].activeSelf);
			Engine.Run(1.3f);
		}
		Assert.True(opener.SkinOpening.activeSelf);
		Assert.False(opener.Cut.activeSelf);
		// After the fourth place the skin opening shows, the cut hides and the opener is
		// destroyed; 0.6 s later Next sits at x = 2.44.
		Assert.True(opener == null);
		Assert.True(opener.Baloons.activeSelf);
		Assert.False(opener.Clock.activeSelf);
		Engine.Run(0.6f);
		Assert.Equal(2.44f, opener.Next.transform.position.x, 2);

		Click(scene.gameObject, "onNextClick");
		Assert.Equal(6, Application.loadedLevel);
		NoErrors();
	}

	// The rib cutter; its next tool comes in by patient (0: the droper, 1: the cream).
	DragCutter Cutter(GameObject tray)
	{
		// Built at its rest spot (0, -4.11) with three hidden pointers and three inactive lines;
		// the tray waits at (-5, 3), and its child 0 shows once the rib is cut.
		DragCutter cutter = Script<DragCutter>("Cutter", 0, -4.11f);
		Parts(Child(cutter.gameObject, "Blade"));
		Wounds(cutter.Pointers, 3, -3, 1);
		cutter.Pointers.SetActive(false);
		Kids(cutter.Lines, 3, -3, 1, 3, false);
		cutter.Tray = tray;
		tray.transform.position = new Vector3(-5, 3, 0);
		return cutter;
	}

	void CutRibs(DragCutter cutter)
	{
		// One hold sweeps the cutter through the line points at x = -3, 0 and 3, and each line
		// shows as it is crossed; 2.1 s later the rib is gone and tray child 0 shows, and 1.1 s
		// more removes the cutter.
		Hold(cutter.gameObject, 1, new Vector3(-3, 1, 0), new Vector3(0, 1, 0), new Vector3(3, 1, 0));
		Assert.All(new[] { 0, 1, 2 }, i => Assert.True(cutter.Lines.transform.GetChild(i).gameObject.activeSelf));
		Engine.Run(2.1f);
		Assert.True(cutter.Rib == null);
		Assert.True(cutter.Tray.transform.GetChild(0).gameObject.activeSelf);
		Engine.Run(1.1f);
		Assert.True(cutter == null);
	}

	[Fact]
	public void RibsCutWoundsAndGermsCleanedLungsAndPipesReplacedBloodPumpedThenNext()
	{
		// The operation is build index 6, and Next is expected to load 7.
		Engine.AddScene("LungsOperation", 6);
		Application.LoadLevel(6);
		Engine.Frame();
		OperationScript op = Script<OperationScript>("Scene", 50, 50);
		GameObject tray = Box("Tray");
		// The tray gets two hidden children: child 0 shows for the cut rib and child 1 after the
		// pipe cutter.
		Kids(tray, 2, -5, 3, 1, false);
		DragCutter cutter = Cutter(tray);
		DragEyeDroper droper = Script<DragEyeDroper>("Droper", -9, -4);
		DragLungsTissue tissue = Script<DragLungsTissue>("Tissue", 9, -3.92f);
		DragLungsLazer lazer = Script<DragLungsLazer>("Lazer", 0, -10);
		DragTube tube = Script<DragTube>("Tube", 9, -4);
		PipeCutter pipeCutter = Script<PipeCutter>("PipeCutter", 9, -4.11f);
		DragLungs lung1 = Script<DragLungs>("Lung1", -2.3f, -3.8f), lung2 = Script<DragLungs>("Lung2", -1.2f, -3.8f);
		GameObject pipes = Obj("Pipes", null, 0, -10);
		pipes.transform.localScale = new Vector3(0.8f, 0.8f, 1); // scaled, the pipes' height in it reads back a hair off 1.62
		DragPipe pipe1 = Script<DragPipe>("Pipe1", -1.65f, -14.09f), pipe2 = Script<DragPipe>("Pipe2", -0.63f, -14.09f);
		DragBloodPipe blood = Script<DragBloodPipe>("BloodPipe", 9, -4);

		// Each tool's NextTool or matching field names the one after it: cutter, droper, tissue,
		// laser, tube, pipe cutter, lungs, pipes, blood pipe.
		cutter.Droper = droper.gameObject;
		// The wound and dirt start hidden, and the scene's first frame is expected to show both.
		op.DroperWound.SetActive(false);
		droper.Wounds = op.DroperWound;
		GameObject[] wounds = Wounds(droper.Wounds, 2, -2, 0);
		Kids(droper.Pointers, 2, 100);
		Parts(Child(droper.gameObject, "Button")).AddComponent<tk2dButton>().enabled = false;
		Child(droper.gameObject, "Drop"); Child(droper.gameObject, "Mark");
		droper.NextTool = tissue.gameObject;
		op.TissueDirt.SetActive(false);
		tissue.Dirt = op.TissueDirt;
		tissue.Dirt.transform.position = new Vector3(2, 2, 0);
		Parts(tissue.TissueAfterPick).transform.SetParent(tissue.transform);
		tissue.TissueAfterPick.transform.localPosition = new Vector3();
		// The progress bar child starts at y-scale 0; cleaning the dirt fills it past 0.9.
		Obj("Bar", tissue.Pbar).transform.localScale = new Vector3(1, 0, 1);
		tissue.NextTool = lazer.gameObject;
		lazer.germs = op.Germs;
		GameObject[] germs = Wounds(lazer.germs, 2, -2, 2);
		Wounds(lazer.Gpointers, 2, -2, 2);
		Child(lazer.gameObject, "Ray"); Child(lazer.gameObject, "Glow");
		lazer.NextTool = tube.gameObject;
		tube.transform.position = new Vector3(0, -10, 0);
		GameObject[] tubeGerms = Wounds(tube.Germs, 3, -3, 2);
		// Each tube germ gets a Gel child of zero scale; a tube drop shrinks the germ's own
		// x-scale to 0.
		foreach (GameObject g in tubeGerms) Box("Gel", g, g.transform.position.x, 2).transform.localScale = new Vector3();
		Kids(tube.Pointers, 3, 100);
		Child(tube.gameObject, "Gel"); Child(tube.gameObject, "Nozzle");
		tube.NextTool = pipeCutter.gameObject;
		Child(pipeCutter.gameObject, "Blade");
		Kids(pipeCutter.Lungs, 2, -1, 1);
		pipeCutter.Tray = tray;
		// The new lungs start fully transparent; blood pumped through both masks brings their
		// alpha to at least 1.
		GameObject[] newLungs = Kids(lung1.Lungs, 2, -1.6f, 1, 3.2f, false);
		foreach (GameObject l in newLungs) Parts(l).GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		foreach (DragLungs lung in new[] { lung1, lung2 })
		{
			// Both lungs share lung1's holder, pump and tray and name the pipes as the next tool;
			// id tells them apart, and only after lung 2 lands does the tray go and the pipes rise
			// to y = 0.
			lung.Lungs = lung1.Lungs; lung.Lung2 = newLungs[1];
			lung.Tray = tray; lung.Pump = lung1.Pump; lung.NextTool = pipes;
		}
		lung1.id = 1; lung2.id = 2;
		pipe1.id = 1; pipe2.id = 2;
		foreach (DragPipe pipe in new[] { pipe1, pipe2 })
		{
			pipe.transform.SetParent(pipes.transform);
			pipe.Pipe2 = pipe2.gameObject; pipe.Pump = pipe1.Pump; pipe.NextTool = blood.gameObject;
		}
		// The pump's Animator starts off, so the test can see it stay off after one pipe and
		// switch on after the second.
		pipe1.Pump.GetComponent<Animator>().enabled = false;
		blood.Lungs = lung1.Lungs;
		foreach (GameObject red in new[] { blood.RedPipe1, blood.RedPipe2 }) red.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		Kids(blood.Masks, 2, -1.6f, 1, 3.2f, false);
		blood.BloodBag.transform.position = new Vector3(5, 0, 0);
		blood.Baloons.SetActive(false);
		Engine.Frame();
		Assert.Contains("Level_2_5_2", Engine.events);
		Assert.True(op.DroperWound.activeSelf);
		Assert.True(op.TissueDirt.activeSelf);

		// The cutter let go before it crossed a line goes back; no rib is cut.
		Engine.Drag(cutter.gameObject, new Vector3(6, -1, 0));
		Engine.Run(0.3f);
		Assert.Equal(-4.11f, cutter.transform.position.y, 2);
		Assert.False(cutter.Lines.transform.GetChild(0).gameObject.activeSelf);
		// The droper still at x = -9 shows the miss did not bring in the next tool.
		Assert.Equal(-9f, droper.transform.position.x, 2);

		CutRibs(cutter);
		Assert.Equal(0f, droper.transform.position.x, 2);

		foreach (GameObject wound in wounds)
		{
			Engine.Drag(droper.gameObject, wound.transform.position);
			// Each wound takes a drop and three onDroperClick calls 0.4 s apart, after which its
			// alpha is 0 or below.
			for (int tap = 0; tap < 3; tap++) { Click(droper.gameObject, "onDroperClick"); Engine.Run(0.4f); }
			Assert.True(wound.GetComponent<tk2dSprite>().color.a <= 0);
			Engine.Run(0.4f);
		}
		Engine.Run(0.6f);
		Assert.True(droper == null);
		Assert.Equal(0f, tissue.transform.position.x, 2);

		// Holding the tissue on the dirt destroys the dirt and fills the bar past 0.9; 1.1 s later
		// the tissue is gone and the laser is up at y = 0.
		Hold(tissue.gameObject, 90, tissue.Dirt.transform.position);
		Assert.True(tissue.Dirt == null);
		Assert.True(tissue.Pbar.transform.GetChild(0).localScale.y > 0.9f);
		Engine.Run(1.1f);
		Assert.True(tissue == null);
		Assert.Equal(0f, lazer.transform.position.y, 2);

		// The laser is held over both germ positions; afterwards the germs holder itself is
		// destroyed and the tube is up at y = 0.
		Hold(lazer.gameObject, 100, germs[0].transform.position, germs[1].transform.position);
		Assert.False(germs[0].activeSelf);
		Engine.Run(1.1f);
		Assert.True(lazer == null);
		Assert.True(op.Germs == null);
		Assert.Equal(0f, tube.transform.position.y, 2);

		foreach (GameObject germ in tubeGerms)
		{
			Engine.Drag(tube.gameObject, germ.transform.position);
			Engine.Run(3.2f);
			Assert.Equal(0f, germ.transform.localScale.x, 2);
		}
		Assert.True(tube == null);
		Assert.Equal(0f, pipeCutter.transform.position.x, 2);

		// The pipe cutter is dropped at x = -0.37 and 0.37 on y = 1.92; after both drops the tray
		// shows child 1 and moves to x = -1.69, and the cutter and old lungs are destroyed.
		foreach (float x in new[] { -0.37f, 0.37f })
		{
			Engine.Drag(pipeCutter.gameObject, new Vector3(x, 1.92f, 0));
			Engine.Run(1.6f);
		}
		Assert.True(tray.transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal(-1.69f, tray.transform.position.x, 2);
		Assert.True(pipeCutter == null);
		Assert.True(pipeCutter.Lungs == null);

		// Lung 1 at (-1.18, 1.57) shows the holder's first child while the pipes wait at y = -10;
		// lung 2 at (1.18, 1.57) finishes the pair.
		Engine.Drag(lung1.gameObject, new Vector3(-1.18f, 1.57f, 0));
		Engine.Run(1.2f);
		Assert.True(lung1.Lungs.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(-10f, pipes.transform.position.y, 2);
		Engine.Drag(lung2.gameObject, new Vector3(1.18f, 1.57f, 0));
		Engine.Run(2.2f);
		Assert.True(lung2.Lung2.activeSelf);
		Assert.True(tray == null);
		Assert.Equal(0f, pipes.transform.position.y, 2);

		// The pipes use the same two drop points as the lungs.
		Engine.Drag(pipe1.gameObject, new Vector3(-1.18f, 1.57f, 0));
		Engine.Run(1.2f);
		Assert.False(pipe1.Pump.GetComponent<Animator>().enabled);
		Engine.Drag(pipe2.gameObject, new Vector3(1.18f, 1.57f, 0));
		Engine.Run(1.7f);
		Assert.True(pipe1.Pump.GetComponent<Animator>().enabled);
		Assert.Equal(0f, blood.transform.position.x, 2);

		// Each mask drop turns the mask on, and RedPipe1 gains colour within 0.6 s; 4.2 s more per
		// mask completes it.
		for (int i = 0; i < 2; i++)
		{
			GameObject mask = blood.Masks.transform.GetChild(i).gameObject;
			Engine.Drag(blood.gameObject, mask.transform.position);
			Assert.True(mask.activeSelf);
			Engine.Run(0.6f);
			Assert.True(blood.RedPipe1.GetComponent<tk2dSprite>().color.a > 0);
			Engine.Run(4.2f);
		}
		Assert.All(newLungs, l => Assert.True(l.GetComponent<tk2dSprite>().color.a >= 1));
		Assert.True(blood.BloodBag == null);
		Assert.True(blood.Baloons.activeSelf);
		Assert.False(blood.Clock.activeSelf);
		Engine.Run(0.6f);
		Assert.Equal(2.44f, blood.Next.transform.position.x, 2);

		Click(op.gameObject, "onNextClick");
		Assert.Equal(7, Application.loadedLevel);
		NoErrors();
	}

	[Fact]
	public void SecondPatientGetsTheCreamThenTheLaserInsteadOfTheDroper()
	{
		Engine.AddScene("LungsOperation", 6);
		Application.LoadLevel(6);
		Engine.Frame();
		// characterID is set after the load but before the scene script is built, so this run
		// takes patient 1's path: cream, then the laser.
		Game.characterID = 1;
		OperationScript op = Script<OperationScript>("Scene", 50, 50);
		GameObject tray = Box("Tray");
		Kids(tray, 1, -5, 3, 1, false);
		DragCutter cutter = Cutter(tray);
		DragCreame cream = Script<DragCreame>("Cream", -9, -4.04f);
		DragLazer lazer = Script<DragLazer>("Lazer", 9, -3.91f);
		// The cutter hands over to the cream here instead of the droper, and the cream's Blanket
		// field names the laser, which starts hidden.
		cutter.Creame = cream.gameObject;
		cream.Wound = op.CreameWound;
		cream.Wound.transform.position = new Vector3(2, 2, 0);
		Child(cream.gameObject, "Cream");
		cream.gameObject.transform.GetChild(0).gameObject.SetActive(false);
		cream.Blanket = lazer.gameObject;
		lazer.gameObject.SetActive(false);
		GameObject[] germs = Wounds(lazer.germs, 2, -2, 2);
		Wounds(lazer.Gpointers, 2, -2, 2);
		Child(lazer.gameObject, "Ray"); Child(lazer.gameObject, "Glow");
		lazer.Droper.SetActive(false);
		Engine.Frame();
		// Patient 1's first frame logs Level_2_15_2 in place of Level_2_5_2.
		Assert.Contains("Level_2_15_2", Engine.events);

		CutRibs(cutter);
		Assert.Equal(0f, cream.transform.position.x, 2);
		// The droper stays out of view, at x of 1000 or more, on this path.
		Assert.True(cutter.Droper.transform.position.x >= 1000);

		// The cream dropped on its wound shows its child at once; 3.2 s later the cream is gone
		// and the laser is active at x = 0.
		Engine.Drag(cream.gameObject, cream.Wound.transform.position);
		Assert.True(cream.transform.GetChild(0).gameObject.activeSelf);
		Engine.Run(3.2f);
		Assert.True(cream == null);
		Assert.True(lazer.gameObject.activeSelf);
		Assert.Equal(0f, lazer.transform.position.x, 2);

		// Clearing both germs shows the laser's Droper, which has come in to x = 0 by the time the
		// laser is destroyed 1.1 s later.
		Hold(lazer.gameObject, 70, germs[0].transform.position, germs[1].transform.position);
		Assert.All(germs, g => Assert.False(g.activeSelf));
		Assert.True(lazer.Droper.activeSelf);
		Engine.Run(1.1f);
		Assert.True(lazer == null);
		Assert.Equal(0f, lazer.Droper.transform.position.x, 2);
		NoErrors();
	}

	[Fact]
	public void RetractorsOutInOrderThenSixStitchesThenBandageAndNextRaisesTheLevel()
	{
		// Stitching is build index 8 and Last is 30, the scene Next is expected to load.
		Engine.AddScene("LungsStitching", 8);
		Engine.AddScene("Last", 30);
		Application.LoadLevel(8);
		Engine.Frame();
		StitchingScene scene = Script<StitchingScene>("Scene", 50, 50);
		LungsNeedelScript needle = Script<LungsNeedelScript>("Needle", -9, -4.35f, scene.Pin);
		DragLungsBandage bandage = Script<DragLungsBandage>("Bandage", 9, -3.63f, needle.Bandage);
		GameObject[] retractors = Kids(scene.Retracters, 4, -3, 0);
		// Only the retractor named 0 starts clickable; each click is expected to enable the next
		// one and move the pointer onto it.
		foreach (GameObject r in retractors) r.AddComponent<tk2dButton>().enabled = r.name == "0";
		scene.pointer.SetActive(false);
		scene.woundanim.GetComponent<Animator>().enabled = false;
		needle.NeedelPoint.SetActive(false);
		needle.Cut.transform.position = new Vector3(0, 3, 0);
		// Seven stitch children for six drops: drop i hides stitches[i] and shows stitches[i + 1].
		GameObject[] stitches = Kids(needle.WoundS, 7, 100, 0, 1, false);
		bandage.gameObject.SetActive(false);
		bandage.BanApply.transform.position = new Vector3(0, 1, 0);
		bandage.BanApply.transform.localScale = new Vector3(1, 0, 1);
		bandage.Baloons.SetActive(false);
		Engine.Frame();
		Assert.Contains("Level_2_5_4", Engine.events);
		Assert.True(scene.pointer.activeSelf);

		for (int i = 0; i < 4; i++)
		{
			Assert.True(retractors[i].GetComponent<tk2dButton>().enabled);
			// The clicked retractor is passed to OnRetracterClick as its argument.
			Click(scene.gameObject, "OnRetracterClick", retractors[i]);
			if (i < 3) Assert.Equal(retractors[i + 1].transform.position.x, scene.pointer.transform.position.x, 2);
		}
		Engine.Run(1.1f);
		// After all four clicks the retractors leave to alternate sides, x = 9, -9, 9, -9; the
		// pointer hides, the wound animation starts and the needle arrives at 0.
		Assert.Equal(new[] { 9f, -9f, 9f, -9f }, System.Array.ConvertAll(retractors, r => r.transform.position.x));
		Assert.False(scene.pointer.activeSelf);
		Assert.True(scene.woundanim.GetComponent<Animator>().enabled);
		Assert.Equal(0f, needle.transform.position.x, 2);

		// The needle let go away from its point goes back; no stitch is made.
		Engine.Drag(needle.gameObject, new Vector3(4, 0, 0));
		Assert.Equal(-4.35f, needle.transform.position.y, 2);
		Assert.True(needle.Cut.activeSelf);

		for (int i = 0; i < 6; i++)
		{
			// The drops run down the cut at y = 3, 2, 1, 0, -1, -2, starting at the cut's own y of
			// 3.
			Engine.Drag(needle.gameObject, new Vector3(0, 3 - i, 0));
			Engine.Run(0.6f);
			Assert.False(stitches[i].activeSelf);
			Assert.True(stitches[i + 1].activeSelf);
		}
		Assert.False(needle.Cut.activeSelf);
		Assert.False(needle.gameObject.activeSelf);
		Engine.Run(0.8f);
		Assert.Equal(0f, bandage.transform.position.x, 2);

		// The bandage drop grows BanApply from y-scale 0 to 1 over 3.2 s; the bandage is then
		// destroyed and Next arrives at x = 2.52.
		Engine.Drag(bandage.gameObject, bandage.BanApply.transform.position);
		Engine.Run(3.2f);
		Assert.Equal(1f, bandage.BanApply.transform.localScale.y, 2);
		Assert.True(bandage == null);
		Assert.True(bandage.Baloons.activeSelf);
		Assert.False(bandage.Clock.activeSelf);
		Engine.Run(1f);
		Assert.Equal(2.52f, bandage.NextButton.transform.position.x, 2);

		GameObject next = Box("Next");
		tk2dButton button = next.AddComponent<tk2dButton>();
		// onNextClick gets the button object: it disables its tk2dButton, stores GameLevel 5 and
		// sets NextLevel 1 for patient 0, and loads Last.
		Click(scene.gameObject, "onNextClick", next);
		Assert.False(button.enabled);
		Assert.Equal(5, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal(1, Game.NextLevel);
		Assert.Equal(30, Application.loadedLevel);
		NoErrors();
	}

	// Next raises GameLevel to the patient's step and never lowers it.
	[Fact]
	public void SecondPatientsNextRaisesGameLevelToItsOwnStepAndAHigherLevelIsKept()
	{
		Engine.AddScene("Last", 30);
		Game.characterID = 1;
		// For patient 1, a stored 4 is below the step 15 and becomes 15, while a stored 19 is
		// above it and stays 19.
		foreach ((int before, int after) in new[] { (4, 15), (19, 19) })
		{
			// Each pass reloads index 8 and sets GameLevel before the scene script is built.
			Application.LoadLevel(8);
			Engine.Frame();
			PlayerPrefs.SetInt("GameLevel", before);
			StitchingScene scene = Script<StitchingScene>("Scene", 50, 50);
			Engine.Frame();
			GameObject next = Box("Next");
			next.AddComponent<tk2dButton>();
			Click(scene.gameObject, "onNextClick", next);
			Assert.Equal(after, PlayerPrefs.GetInt("GameLevel"));
			Assert.Equal(30, Application.loadedLevel);
		}
		Assert.Contains("Level_2_15_4", Engine.events);
		// Patient 1 leaves NextLevel at 2, where patient 0 left 1 in the test above, and logs
		// Level_2_15_4.
		Assert.Equal(2, Game.NextLevel);
		NoErrors();
	}
}
