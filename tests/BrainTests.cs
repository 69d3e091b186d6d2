/*
 * Drives the brain surgery scenes through the UnityHost engine with xUnit. Each test registers and
 * loads a scene, builds its objects and scripts in code with helpers from World, then drags, taps
 * and runs time through Engine. It then checks positions, active states, analytics events,
 * PlayerPrefs and the next level loaded. Tools are linked through their fields, so finishing one
 * step shows or slides in the object that the next step uses, and each test ends with NoErrors.
 */
using UnityEngine;
using UnityHost;
using Xunit;

// The four brain surgery steps (shaving; marking and incision; cleaning and skull screws; stitching and bandage).
public class BrainTests : World
{
	// A scene object with the parts the scripts ask of it, under a parent.
	static GameObject Part(string name, GameObject parent, float x, float y, bool active = true) =>
		Parts(Box(name, parent, x, y, active));

	// Shaving: spray covers the foam spots (the last ones also foam the ear), razor shaves them, tissue wipes the ear foam.
	[Fact]
	public void ShavingSprayRazorTissueBringsNext()
	{
		// Each test builds its objects after the scene has loaded, then runs one frame before the
		// first check of the analytics event.
		Engine.AddScene("Shaving", 4);
		Application.LoadLevel(4);
		Engine.Frame();
		ShavingScene scene = Script<ShavingScene>("Scene", 50, 50);
		Kids(scene.Hairs, 2, 0, 0, 0, false);
		DragSpray spray = Script<DragSpray>("Spray", 0, -3.21f);
		Box("Particles", spray.gameObject, 0, -3.21f, false);
		Box("Nozzle", spray.gameObject, 0, -2.41f);
		GameObject[] foam = Kids(spray.foam, 78, 0, 1, 0);
		// All 78 foam spots start with their renderers off.
		foreach (GameObject f in foam) f.AddComponent<MeshRenderer>().enabled = false;
		GameObject[] ear = Kids(spray.Earfoam, 3, 4, 0, 0);
		foreach (GameObject e in ear) Parts(e).GetComponent<MeshRenderer>().enabled = false;
		spray.Hairs = scene.Hairs;
		DragRazor razor = Script<DragRazor>("Razor", 8, -4.07f);
		Box("Blade", razor.gameObject, 8, -3.27f);
		// The razor starts inactive and shares the spray's foam, so the spray step shows the razor
		// and the razor step removes that same foam.
		razor.gameObject.SetActive(false);
		razor.foam = spray.foam;
		spray.Razor = razor.gameObject;
		GameObject box = Part("TissueBox", null, 8, -3, false);
		razor.Tissue = box;
		// The tissue script sits on a child of the tissue box, placed near the box.
		BrainDragTissue tissue = Script<BrainDragTissue>("Tissue", on: Box("Tissue", box, 7.91f, -2.26f));
		tissue.TissueBox = box;
		tissue.EarFoam = spray.Earfoam;
		tissue.Clock = scene.Clock;
		// The progress fill starts at y scale 0, so the later check above 0.3 shows that holding
		// the tissue filled it.
		Box("Fill", tissue.Pbar, 1000, 900).transform.localScale = new Vector3(1, 0, 1);
		tissue.Pbar.SetActive(false);
		tissue.Next.transform.position = new Vector3(8, -4, 0);
		tissue.Baloons.SetActive(false);
		Engine.Frame();
		Assert.Contains("Level_2_1_1", Engine.events);
		Assert.True(scene.Hairs.transform.GetChild(0).gameObject.activeSelf);

		// Sprayed away from the foam: the spray goes back, no foam, no razor.
		Engine.Drag(spray.gameObject, new Vector3(5, -1, 0));
		Engine.Run(0.3f);
		// These three checks show that nothing happened: the spray is back at y -3.21, the first
		// foam collider is still on and the razor is still hidden.
		Assert.Equal(-3.21f, spray.transform.position.y, 2);
		Assert.True(foam[0].GetComponent<BoxCollider>().enabled);
		Assert.False(razor.gameObject.activeSelf);

		// Dropped at (0, 0.4), near the foam row at y 1, the spray covers every spot in one go:
		// all 78 colliders turn off and the ear foam shows.
		Engine.Drag(spray.gameObject, new Vector3(0, 0.4f, 0));
		Assert.All(foam, f => Assert.False(f.GetComponent<BoxCollider>().enabled));
		Assert.All(ear, e => Assert.True(e.GetComponent<MeshRenderer>().enabled));
		Assert.True(razor.gameObject.activeSelf);
		// One second later the spray has been destroyed, the first hair group is hidden, the razor
		// has arrived at x 0 and the first foam spot has grown to x scale 1.
		Engine.Run(1f);
		// spray == null uses Unity's comparison for destroyed objects: the C# reference is still
		// set, but the object it refers to has been destroyed.
		Assert.True(spray == null);
		Assert.False(scene.Hairs.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(0f, razor.transform.position.x, 2);
		Assert.Equal(1f, foam[0].transform.localScale.x, 2);

		Engine.Drag(razor.gameObject, new Vector3(0, 0.2f, 0));
		Assert.True(box.activeSelf);
		Engine.Run(1f);
		Assert.True(razor == null);
		// Reading foam from the destroyed spray still works because the C# object remains; the
		// foam it refers to has been destroyed by the razor step.
		Assert.True(spray.foam == null);
		Assert.Equal(0f, box.transform.position.x, 2);

		// Holding the tissue wipes all three ear foams, fills the bar past 0.3, stops the clock
		// and shows the balloons.
		Hold(tissue.gameObject, 100, new Vector3(4, 0, 0));
		Assert.All(ear, e => Assert.False(e.activeSelf));
		Assert.True(tissue.Pbar.transform.GetChild(0).localScale.y > 0.3f);
		Assert.False(scene.Clock.activeSelf);
		Assert.True(tissue.Baloons.activeSelf);
		Engine.Run(1f);
		Assert.Equal(2.55f, tissue.Next.transform.position.x, 2);
		Assert.True(box == null);

		Click(scene.gameObject, "onNextClick");
		// onNextClick loads build index 5, the index SkinCutting is registered at in the next
		// test.
		Assert.Equal(5, Application.loadedLevel);
		NoErrors();
	}

	// Marking and incision: marker onto its pointer draws, marker 2 and marker 3 are tapped, the line shows, the scalpel cuts and leaves.
	[Fact]
	public void MarkingAndIncisionBringTheScalpelWhichCutsAndLeaves()
	{
		Engine.AddScene("SkinCutting", 5);
		Application.LoadLevel(5);
		Engine.Frame();
		SkinCuttingmainScript scene = Script<SkinCuttingmainScript>("Scene", 50, 50);
		DragBrainMarker marker = Script<DragBrainMarker>("Marker", 0, -3.95f);
		// The pointer sits at (0, 1), the same point where marker 2 and marker 3 are placed.
		marker.Pointer.transform.position = new Vector3(0, 1, 0);
		marker.Pointer.SetActive(false);
		marker.GetComponent<Animator>().enabled = false;
		Marker2Script marker2 = Script<Marker2Script>("Marker2", on: marker.marker2);
		marker2.transform.position = new Vector3(0, 1, 0);
		// Hint is child 0 of marker 2; tapping marker 2 hides the hint and disables its box.
		Box("Hint", marker2.gameObject, 0, 1);
		marker2.gameObject.SetActive(false);
		marker3Script marker3 = Script<marker3Script>("Marker3", on: marker2.Marker3);
		marker3.transform.position = new Vector3(0, 1, 0);
		Box("Hint", marker3.gameObject, 0, 1);
		marker3.gameObject.SetActive(false);
		marker3.Markerline.SetActive(false);
		DragBrainScalpel scalpel = Script<DragBrainScalpel>("Scalpel", on: marker3.Scalpel);
		scalpel.transform.position = new Vector3(8, -3.95f, 0);
		scalpel.Pointer.transform.position = new Vector3(0, 0.5f, 0);
		scalpel.Pointer.SetActive(false);
		scalpel.gameObject.SetActive(false);
		Engine.Frame();
		Assert.Contains("Level_2_1_2", Engine.events);

		// Dropped away from the pointer: the marker goes back, nothing drawn.
		Engine.Drag(marker.gameObject, new Vector3(-4, 2, 0));
		Engine.Run(0.5f);
		Assert.Equal(0f, marker.transform.position.x, 2);
		Assert.Equal(-3.95f, marker.transform.position.y, 2);
		Assert.True(marker.Pointer.activeSelf);
		Assert.False(marker.GetComponent<Animator>().enabled);

		Engine.Drag(marker.gameObject, new Vector3(0, 1, 0));
		Assert.False(marker.Pointer.activeSelf);
		Assert.True(marker.GetComponent<Animator>().enabled);
		// After 1.8 s the marker's line effect has started fading, the marker is hidden and marker
		// 2 is shown.
		Engine.Run(1.8f);
		Assert.True(Alpha(marker.LineEffect) < 1f);
		Assert.False(marker.gameObject.activeSelf);
		Assert.True(marker2.gameObject.activeSelf);

		Engine.Tap(marker2.gameObject);
		Assert.False(marker2.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(marker2.GetComponent<BoxCollider>().enabled);
		Engine.Run(2f);
		Assert.False(marker2.gameObject.activeSelf);
		Assert.True(marker3.gameObject.activeSelf);

		Engine.Tap(marker3.gameObject);
		Engine.Run(2.5f);
		Assert.True(marker3.Markerline.activeSelf);
		Assert.False(marker3.MarkerlineObj.activeSelf);
		Assert.True(marker3.Starparticles.activeSelf);
		// After another 1.5 s, marker 3 has left to x -8 and the scalpel has slid in to x 0.
		Engine.Run(1.5f);
		Assert.Equal(-8f, marker3.transform.position.x, 2);
		Assert.True(scalpel.gameObject.activeSelf);
		Assert.Equal(0f, scalpel.transform.position.x, 2);

		Engine.Drag(scalpel.gameObject, new Vector3(0, 0.5f, 0));
		Assert.False(scalpel.Pointer.activeSelf);
		// The cut takes 6.8 s before the scalpel is back at y -3.95; it is destroyed within the
		// next second.
		Engine.Run(6.8f);
		Assert.True(Alpha(scalpel.LineEffect) < 1f);
		Assert.Equal(-3.95f, scalpel.transform.position.y, 2);
		Engine.Run(1f);
		Assert.True(scalpel == null);

		Click(scene.gameObject, "NextButton");
		// NextButton loads index 6, where BrainCleaning is registered in the next test.
		Assert.Equal(6, Application.loadedLevel);
		NoErrors();
	}

	// Cleaning: picker lifts the bone piece to the tray and brings the droper; 3 drops on each of 2 wounds -> Next.
	// Then the skull screws: 4 screws tightened bring the second picker, which lays the skin back and brings the needle.
	[Fact]
	public void CleaningPickerDroperThenScrewsAndSkinBack()
	{
		Engine.AddScene("BrainCleaning", 6);
		Application.LoadLevel(6);
		Engine.Frame();
		BrainCleaningScene scene = Script<BrainCleaningScene>("Scene", 50, 50);
		BrainPickerDrag picker = Script<BrainPickerDrag>("Picker", 0.05f, -3.95f);
		// The picker's child 0 is the bone piece it carries; it starts hidden and without a
		// collider.
		Box("Piece", picker.gameObject, 0.05f, -3.95f, false).GetComponent<BoxCollider>().enabled = false;
		picker.PickerStuff1.transform.position = new Vector3(0, 1, 0);
		picker.PickerStuff1.GetComponent<BoxCollider>().enabled = false;
		picker.Tray.transform.position = new Vector3(-5, -1, 0);
		Box("Piece", picker.Tray, -5, -1, false);
		picker.Pointer.SetActive(false);
		picker.BonePieces.SetActive(false);
		DragDroper droper = Script<DragDroper>("Droper", 8, -4);
		// isBrain selects the ending that shows balloons and Next rather than the XrayMachine
		// chain, so this test needs no XrayMachine object.
		droper.isBrain = true;
		// The child order Button, Glass, Hint matches DragDroper: child 0 holds the tk2dButton
		// that it enables, and child 2 is the hint it shows while locked.
		Box("Button", droper.gameObject, 8, -2).AddComponent<tk2dButton>().enabled = false;
		Box("Glass", droper.gameObject, 8, -4);
		Box("Hint", droper.gameObject, 8, -4, false);
		GameObject[] wounds = Kids(droper.Wounds, 2, -2, 1, 4);
		// Each wound gets a tk2dSprite with alpha 1, so three drops of 0.34 take it to -0.02.
		foreach (GameObject w in wounds) w.AddComponent<tk2dSprite>();
		Kids(droper.Pointers, 2, -2, 1, 4);
		droper.Pointers.SetActive(false);
		droper.DropsParticle.SetActive(false);
		droper.Baloons.SetActive(false);
		droper.Next.transform.position = new Vector3(8, -4, 0);
		picker.NextTool = droper.gameObject;
		Engine.Frame();
		Assert.Contains("Level_2_1_3", Engine.events);
		Assert.True(picker.PickerStuff1.GetComponent<BoxCollider>().enabled);

		// Let go away from the bone piece: the picker goes back, the tray leaves, nothing picked.
		Engine.Drag(picker.gameObject, new Vector3(3, 0, 0));
		Engine.Run(0.8f);
		Assert.Equal(0.05f, picker.transform.position.x, 2);
		Assert.Equal(-5f, picker.Tray.transform.position.x, 2);
		Assert.False(picker.Pointer.activeSelf);
		Assert.True(picker.PickerStuff1.activeSelf);

		// Press, move over the bone piece and hold for 35 frames: the picker takes the piece,
		// shows it on child 0 and reveals the bone pieces; moving on and releasing then leaves it
		// on the tray.
		Engine.Press(picker.transform.position);
		Engine.Move(new Vector3(0, 1, 0));
		Engine.Frame(35);
		Assert.False(picker.PickerStuff1.activeSelf);
		Assert.True(picker.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(picker.BonePieces.activeSelf);
		Engine.Move(new Vector3(-1.78f, -1, 0));
		Engine.Frame(5);
		Engine.Release();
		Assert.True(picker.Tray.transform.GetChild(0).gameObject.activeSelf);
		Engine.Run(0.8f);
		Assert.Equal(-7f, picker.transform.position.x, 2);
		// The picker leaves to x -7 and the droper, its NextTool, arrives at x 0.
		Assert.Equal(0f, droper.transform.position.x, 2);

		for (int i = 0; i < 2; i++)
		{
			GameObject w = wounds[i];
			Engine.Drag(droper.gameObject, w.transform.position);
			Assert.False(droper.Pointers.transform.GetChild(i).gameObject.activeSelf);
			for (int tap = 0; tap < 3; tap++)
			{
				Assert.True(droper.transform.GetChild(0).GetComponent<tk2dButton>().enabled);
				Click(droper.gameObject, "onDroperClick");
				// Each tap is followed by 0.4 s, longer than the 0.3 s drop, so stopparticle has
				// re-enabled the button before the next tap, as the check at the top of the loop
				// confirms.
				Engine.Run(0.4f);
			}
			Assert.True(w.GetComponent<tk2dSprite>().color.a <= 0f);
			// The extra 0.4 s lets the dropper's 0.3 s return finish before it is dragged to the
			// second wound; clearing the second wound ends the task instead.
			Engine.Run(0.4f);
		}
		Assert.False(droper.Clock.activeSelf);
		Assert.True(droper.Baloons.activeSelf);
		Engine.Run(0.6f);
		// Next reaches x 2.55 at the end of its 0.5 s slide, and the dropper is destroyed on that
		// same completion.
		Assert.Equal(2.55f, droper.Next.transform.position.x, 2);
		Assert.True(droper == null);

		DragBrainScrewDriver driver = Script<DragBrainScrewDriver>("Driver", 0, -3.89f);
		Box("Tip", driver.gameObject, 0, -3.89f, false);
		GameObject[] screws = Kids(driver.Screw, 4, -3, 1, 2);
		// The tightened screws match the loose ones by index and start hidden.
		GameObject[] tight = Kids(driver.ScrewAfterTigt, 4, -3, 1, 2, false);
		driver.Pointer.SetActive(false);
		driver.ScrewDriverAnim.SetActive(false);
		// The second picker is the driver's Next object, so finishing the screws brings it in.
		Picker2Drag picker2 = Script<Picker2Drag>("Picker2", on: driver.Next);
		picker2.transform.position = new Vector3(8, -3.95f, 0);
		Box("Skin", picker2.gameObject, 8, -3.95f, false);
		picker2.gameObject.SetActive(false);
		picker2.PickerStuff1.transform.position = new Vector3(0, 1, 0);
		picker2.PickerStuff1.SetActive(false);
		picker2.Tray.transform.position = new Vector3(-5, -1, 0);
		Box("Skin", picker2.Tray, -5, -1);
		// Screws is the group of tightened screws, which laying the skin back hides.
		picker2.Screws = driver.ScrewAfterTigt;
		picker2.skinLayer.SetActive(false);
		picker2.needle.SetActive(false);
		Engine.Frame();

		for (int i = 0; i < 4; i++)
		{
			Engine.Drag(driver.gameObject, screws[i].transform.position);
			Assert.True(driver.ScrewDriverAnim.activeSelf);
			Engine.Run(2.3f);
			Assert.False(screws[i].activeSelf);
			Assert.True(tight[i].activeSelf);
		}
		Engine.Run(0.6f);
		Assert.True(driver == null);
		Assert.True(picker2.gameObject.activeSelf);
		Assert.Equal(0f, picker2.transform.position.x, 2);

		// The second picker works in reverse: it is held for 40 frames, moved to the tray to take
		// the skin, then brought back to (0, 1) and released to lay the skin on.
		Engine.Press(picker2.transform.position);
		Engine.Frame(40);
		Engine.Move(new Vector3(-1.78f, -1, 0));
		Engine.Frame(3);
		Assert.True(picker2.PickerStuff1.activeSelf);
		Assert.False(picker2.Tray.transform.GetChild(0).gameObject.activeSelf);
		Engine.Move(new Vector3(0, 1, 0));
		Engine.Frame(3);
		Engine.Release();
		Assert.True(picker2.skinLayer.activeSelf);
		Assert.False(picker2.Screws.activeSelf);
		Assert.False(picker2.PickerStuff1.activeSelf);
		Engine.Run(0.8f);
		// After 0.8 s the needle has come in to x -0.2.
		Assert.True(picker2.needle.activeSelf);
		Assert.Equal(-0.2f, picker2.needle.transform.position.x, 2);

		Click(scene.gameObject, "onNextClick");
		Assert.Equal(7, Application.loadedLevel);
		NoErrors();
	}

	// Stitching: 4 stitches bring the bandage, 3 strips show balloons and Next; Next raises GameLevel and loads "Last".
	[Fact]
	public void StitchesThenBandageThenNextOpensLast()
	{
		Engine.AddScene("Stitch", 7);
		Engine.AddScene("Last", 30);
		Application.LoadLevel(7);
		Engine.Frame();
		StitchMainScript scene = Script<StitchMainScript>("Scene", 50, 50);
		NeedleScript needle = Script<NeedleScript>("Needle", 0, -4.07f);
		// Four stitches start hidden; each one shows once the needle has been dropped on it.
		GameObject[] stitches = Kids(needle.Stitches, 4, -3, 1, 2, false);
		needle.Pointer.SetActive(false);
		DragBrainBandage bandage = Script<DragBrainBandage>("Bandage", on: needle.Bandage);
		bandage.transform.position = new Vector3(8, -4.09f, 0);
		bandage.gameObject.SetActive(false);
		GameObject[] strips = Kids(bandage.BanApply, 3, -2, 0, 2);
		foreach (GameObject s in strips) s.transform.localScale = new Vector3(1, 0, 1);
		Kids(bandage.FinalPosition, 3, -2, 0.5f, 2);
		bandage.Clock = scene.Clock;
		bandage.Backbutton = needle.backbutton;
		bandage.Pointer.SetActive(false);
		bandage.Baloons.SetActive(false);
		bandage.NextButton.transform.position = new Vector3(8, -4, 0);
		bandage.NextButton.AddComponent<tk2dButton>();
		bandage.NextButton.SetActive(false);
		Engine.Frame();
		Assert.Contains("Level_2_1_4", Engine.events);

		// Let go away from the stitch point: the needle goes back, no stitch.
		Engine.Drag(needle.gameObject, new Vector3(3, -1, 0));
		Engine.Run(0.3f);
		Assert.Equal(-4.07f, needle.transform.position.y, 2);
		Assert.False(needle.Pointer.activeSelf);
		Assert.False(stitches[0].activeSelf);

		for (int i = 0; i < 4; i++)
		{
			Engine.Drag(needle.gameObject, stitches[i].transform.position);
			// Dropping on a stitch plays the RotateNeedle state at once; 1.3 s later that stitch
			// shows.
			Assert.Equal("RotateNeedle", needle.GetComponent<Animator>().state);
			Engine.Run(1.3f);
			Assert.True(stitches[i].activeSelf);
		}
		Assert.False(needle.backbutton.activeSelf);
		Assert.True(bandage.gameObject.activeSelf);
		Engine.Run(1f);
		Assert.Equal(0f, bandage.transform.position.x, 2);

		for (int i = 0; i < 3; i++)
		{
			// Each strip is dropped at 0.5 to the right of and 0.2 above it; 2.3 s later its y
			// scale has grown from 0 to 1.
			Engine.Drag(bandage.gameObject, strips[i].transform.position + new Vector3(0.5f, 0.2f, 0));
			Engine.Run(2.3f);
			Assert.Equal(1f, strips[i].transform.localScale.y, 2);
		}
		Assert.False(scene.Clock.activeSelf);
		Assert.True(bandage.Baloons.activeSelf);
		Assert.True(needle.backbutton.activeSelf);
		Engine.Run(1f);
		Assert.Equal(2.52f, bandage.NextButton.transform.position.x, 2);
		// A second after the last strip, the bandage object no longer carries a DragBrainBandage
		// script.
		Assert.Null(bandage.GetComponent<DragBrainBandage>());

		// NextLevel is read before the click so the test can check that it went up by exactly one.
		int next = Game.NextLevel;
		Click(scene.gameObject, "onNextClick", bandage.NextButton);
		Assert.Equal(1, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal(next + 1, Game.NextLevel);
		Assert.Equal(30, Application.loadedLevel);
		NoErrors();
	}

	// Rule: patient 1's surgery unlocks level 11; a level already reached is never lowered.
	[Fact]
	public void StitchNextRaisesGameLevelPerPatientWithoutLoweringIt()
	{
		Engine.AddScene("Last", 30);
		StitchMainScript scene = Script<StitchMainScript>("Scene");
		tk2dButton button = Box("Next").AddComponent<tk2dButton>();
		Game.characterID = 1;
		PlayerPrefs.SetInt("GameLevel", 5);
		Click(scene.gameObject, "onNextClick", button.gameObject);
		// Patient 1 raises GameLevel from 5 to 11 and disables the button that was pressed.
		Assert.Equal(11, PlayerPrefs.GetInt("GameLevel"));
		Assert.False(button.enabled);

		Game.characterID = 0;
		scene = Script<StitchMainScript>("Scene");
		Click(scene.gameObject, "onNextClick", Box("Next").AddComponent<tk2dButton>().gameObject);
		// Patient 0 leaves the stored 11 unchanged, and the load of Last still happens.
		Assert.Equal(11, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal("Last", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		NoErrors();
	}
}
