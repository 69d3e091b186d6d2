/*
 * Drives four leg-surgery scenes (cleaning, skin cutting, operation with its alternate tools, and
 * skin joining) through simulated frames, drags, holds and clicks, then checks object activity,
 * positions, scales, alpha and the loaded level. Each test builds the objects the scene scripts
 * reference and deactivates those that should appear later. It then runs the tools in the order
 * the scripts demand, because each tool only comes in once the previous one has finished. State
 * carried between steps lives in Game static fields, PlayerPrefs and Engine.events.
 */
using UnityEngine;
using UnityHost;
using Xunit;

// Leg: cleaning, skin cutting, operation, skin joining.
public class LegTests : World
{
	/// <summary>
	/// Compares only x and y of the world position, each rounded to 2 decimal places by xUnit's
	/// precision argument; z is ignored.
	/// </summary>
	static void At(float x, float y, GameObject o)
	{
		Assert.Equal(x, o.transform.position.x, 2);
		Assert.Equal(y, o.transform.position.y, 2);
	}

	/// <summary>
	/// Passes every argument straight to Kids, with dx defaulting to 2 and active to true. It then
	/// runs Parts on each returned child and returns the children so the steps can target them.
	/// </summary>
	static GameObject[] PartsKids(GameObject parent, int count, float x, float y, float dx = 2f, bool active = true)
	{
		GameObject[] kids = Kids(parent, count, x, y, dx, active);
		foreach (GameObject k in kids) Parts(k);
		return kids;
	}

	[Fact]
	public void LegCleaningToolsWipeIceAndBandageThenNextLoadsTheNextStep()
	{
		// Registering the scene at build index 20 lets the final NextScene click be checked by the
		// index moving on to 21.
		Engine.AddScene("LegCleaning", 20);
		Application.LoadLevel(20);
		// One frame after loading runs the scene's start-up before the scripts are looked up and
		// wired.
		Engine.Frame();
		LegCleaning scene = Script<LegCleaning>("Scene", 50, 50);
		// The character children start inactive, so the assertion after the first frame proves the
		// scene itself switched child 0 on.
		Kids(scene.Characters, 2, 0, 0, 1, false);

		// tissue (a child of its box) wipes 2 blood spots -> bandage in
		DragTissue tissue = Script<DragTissue>("Tissue", 0, -4);
		tissue.TissueBox.transform.position = new Vector3(0.09f, -4.74f, 0);
		// Parenting the tissue under its box ties the two together; the later TissueBox == null
		// check uses Unity's overloaded equality, which reports destroyed objects as null.
		tissue.transform.SetParent(tissue.TissueBox.transform);
		GameObject[] blood = PartsKids(tissue.Blood, 2, -2, 1, 4);
		PartsKids(tissue.DustPointers, 2, -2, 1, 4);
		// Dust pointers and the dust bar start hidden; the short wipe below checks that the
		// pointers stay hidden.
		tissue.DustPointers.SetActive(false);
		Kids(tissue.DustBar, 1);
		tissue.DustBar.SetActive(false);
		DragLegBandage bandage = Script<DragLegBandage>("Bandage", on: tissue.Bandage);
		bandage.transform.position = new Vector3(-9, -3.91f, 0);
		bandage.Pointer.transform.position = new Vector3(0, 1, 0);
		bandage.Pointer.SetActive(false);
		bandage.SmallBandage.SetActive(false);
		bandage.BandageApply.SetActive(false);
		// The bandage is parked at x -9 and hidden, so its later arrival at x 0 shows that
		// finishing the wipes brought it in.
		tissue.Bandage.SetActive(false);
		Engine.Frame();
		Assert.True(scene.Characters.transform.GetChild(0).gameObject.activeSelf);
		Assert.Contains("Level_2_4_1", Engine.events);

		// a short wipe fades the spot but leaves it; the tissue goes back to its box
		Hold(tissue.gameObject, 10, blood[0].transform.position);
		At(0, -4, tissue.gameObject);
		Assert.True(blood[0].activeSelf);
		Assert.InRange(blood[0].GetComponent<tk2dSprite>().color.a, 0.8f, 0.95f);
		Assert.False(tissue.DustPointers.activeSelf);

		Hold(tissue.gameObject, 80, blood[0].transform.position);
		Assert.False(blood[0].activeSelf);
		// The bandage stays hidden after the first spot and only appears once both spots are gone.
		Assert.False(tissue.Bandage.activeSelf);
		Hold(tissue.gameObject, 80, blood[1].transform.position);
		Assert.False(blood[1].activeSelf);
		Assert.True(tissue.Bandage.activeSelf);
		// 1.1 s is enough for the box to be destroyed and for the bandage to travel from x -9 to x
		// 0.
		Engine.Run(1.1f);
		Assert.True(tissue.TissueBox == null);
		Assert.Equal(0f, bandage.transform.position.x, 2);

		// bandage dropped away goes back; onto its pointer -> small bandage in
		Engine.Drag(bandage.gameObject, new Vector3(3, -1, 0));
		Engine.Run(0.3f);
		At(0, -3.91f, bandage.gameObject);
		Assert.False(bandage.SmallBandage.activeSelf);
		Engine.Drag(bandage.gameObject, bandage.Pointer.transform.position);
		Engine.Run(0.6f);
		// The bandage component is destroyed, but its fields stay readable, so the following
		// assertions still reach the objects it referenced.
		Assert.True(bandage == null);
		Assert.True(bandage.BandageApply.activeSelf);
		Assert.Equal(0f, bandage.SmallBandage.transform.position.x, 2);

		// blood cleaner wipes the wound -> picker in
		DragBloodCleaner cleaner = Script<DragBloodCleaner>("Cleaner", 0, -3.91f);
		PartsKids(cleaner.gameObject, 1, 0, -3.91f);
		Kids(cleaner.DustBar, 1);
		// The wound is placed at (1, 1) for the hold to reach; the picker is parked at x -9 and is
		// checked at x 0 once the cleaner has gone.
		cleaner.Wound.transform.position = new Vector3(1, 1, 0);
		cleaner.Picker.transform.position = new Vector3(-9, 4, 0);
		cleaner.Picker.SetActive(false);
		Hold(cleaner.gameObject, 80, cleaner.Wound.transform.position);
		Assert.False(cleaner.Wound.activeSelf);
		Assert.True(cleaner.Picker.activeSelf);
		Engine.Run(1.1f);
		Assert.True(cleaner == null);
		Assert.Equal(0f, cleaner.Picker.transform.position.x, 2);

		// ice bag on 3 bumps in turn -> laser in
		DragLegIceBag ice = Script<DragLegIceBag>("Ice", 0, -4.14f);
		GameObject[] bumps = PartsKids(ice.bumps, 3, -2, 1);
		PartsKids(ice.bumsPointers, 3, -2, 1);
		Kids(ice.DustBar, 1);
		ice.Lazer.SetActive(false);
		// Holding bump 1 first is out of turn: after 0.3 s the bump keeps its x scale of 1 and the
		// ice bag is back at its start.
		Hold(ice.gameObject, 100, bumps[1].transform.position);
		Engine.Run(0.3f);
		Assert.Equal(1f, bumps[1].transform.localScale.x);
		At(0, -4.14f, ice.gameObject);
		// Bumps are cleared in index order. Each hold of 80 hides its bump, and the 0.3 s wait
		// lets the bag return before the next one.
		for (int i = 0; i < 3; i++)
		{
			Hold(ice.gameObject, 80, bumps[i].transform.position);
			Assert.False(bumps[i].activeSelf);
			Engine.Run(0.3f);
		}
		// The laser appears only after the third bump; one more second destroys the ice bag and
		// brings the laser to x 0.
		Assert.True(ice.Lazer.activeSelf);
		Engine.Run(1f);
		Assert.True(ice == null);
		Assert.Equal(0f, ice.Lazer.transform.position.x, 2);

		Click(scene.gameObject, "NextScene");
		Assert.Equal(21, Application.loadedLevel);
		NoErrors();
	}

	/// <summary>
	/// Wires a DragAndColide on a tool. A hit on pointer calls onHit on the scene, and a click
	/// calls onClick. XPos_moveOnActive takes the tool's x at the moment of the call, so the tool
	/// must be placed before Tool is called.
	/// </summary>
	static DragAndColide Tool(GameObject on, LegSkinCuttingScene scene, GameObject pointer, string onClick, string onHit)
	{
		DragAndColide tool = on.AddComponent<DragAndColide>();
		tool.collisionObject = pointer;
		tool.targetObject = scene.gameObject;
		tool.targetFunctionOnClick = onClick;
		tool.targetFunction = onHit;
		tool.XPos_moveOnActive = on.transform.position.x;
		return tool;
	}

	[Fact]
	public void LegSkinCuttingMarkerScalpelAndOpenersOpenTheSkinThenNextLoadsTheNextStep()
	{
		Engine.AddScene("LegSkinCutting", 21);
		Application.LoadLevel(21);
		Engine.Frame();
		LegSkinCuttingScene scene = Script<LegSkinCuttingScene>("Scene", 50, 50);
		// Each character child gets one inactive grandchild. The OpenChest check later shows the
		// scene takes that object from the first child's first grandchild.
		foreach (GameObject c in Kids(scene.character, 2, 0, 0, 1, false)) Kids(c, 1, 0, 0, 0, false);
		GameObject openers = Parts(Obj("Openers", null, 50, -50, false));
		// The order marker, scalpel, openers matches Game.ToolCounter reading 1 after the marker
		// and 2 after the scalpel.
		scene.gpTools = new[] { scene.marker, scene.scalpel, openers };
		// Everything that should appear later in the step sequence starts inactive.
		foreach (GameObject o in new[] { scene.markerLine, scene.markerPointer, scene.scalpel, scene.scalpelPointers, scene.leftOpenerPointer, scene.rightOpenerPointer, scene.Balloons, scene.nextButton })
			o.SetActive(false);
		scene.markerPointer.transform.position = new Vector3(3, 1, 0);
		scene.scalpelPointers.transform.position = new Vector3(2, 1, 0);
		scene.leftOpenerPointer.transform.position = new Vector3(-2, 1, 0);
		scene.rightOpenerPointer.transform.position = new Vector3(2, 1, 0);
		scene.marker.transform.position = new Vector3(0, -4, 0);
		// The moveTo starts disabled; after the marker's hit it ends at x -10 (checked after 3.2
		// s).
		scene.marker.AddComponent<moveTo>().enabled = false;
		Tool(scene.marker, scene, scene.markerPointer, "MarkerBtnPressed", "MarkerCollidedWithPointer");
		scene.leftOpener.transform.position = new Vector3(-1, -4, 0);
		scene.rightOpener.transform.position = new Vector3(1, -4, 0);
		scene.leftOpener.transform.SetParent(openers.transform);
		scene.rightOpener.transform.SetParent(openers.transform);
		scene.rightOpener.SetActive(false);
		Tool(scene.leftOpener, scene, scene.leftOpenerPointer, "LeftOpenerBtnPressed", "leftOpennerCollidedWithPointer");
		Tool(scene.rightOpener, scene, scene.rightOpenerPointer, "RightOpenerBtnPressed", "RightOpennerCollidedWithPointer");
		// The scalpel is parked at x -9 and collides with itself against the scalpel pointers. Its
		// Cut starts at x scale 0 so the growth to 1 can be measured.
		ScalpelDMC scalpel = Script<ScalpelDMC>("Scalpel", on: scene.scalpel);
		scalpel.transform.position = new Vector3(-9, -4, 0);
		scalpel.gameObject.AddComponent<moveTo>().enabled = false;
		scalpel.skinCutting_Objects = scene;
		scalpel.collidingObject = scalpel.gameObject;
		scalpel.Pointer = scene.scalpelPointers;
		scalpel.targetObject = scene.gameObject;
		scalpel.targetFunctionOnClick = "ScalpelBtnPressed";
		scalpel.Cut.transform.localScale = new Vector3(0, 1, 1);
		Engine.Frame();
		Assert.Contains("Level_2_4_2", Engine.events);
		Assert.True(scene.character.transform.GetChild(0).gameObject.activeSelf);

		// marker onto its pointer -> line drawn, marker leaves, scalpel comes in
		Engine.Drag(scene.marker, scene.markerPointer.transform.position);
		Assert.True(scene.markerLine.activeSelf);
		Assert.False(scene.markerPointer.activeSelf);
		// 3.2 s lets the marker move out to x -10, raise ToolCounter to 1 and bring the scalpel
		// in. The further 1.1 s lets the scalpel settle at (0, -4).
		Engine.Run(3.2f);
		Assert.Equal(-10f, scene.marker.transform.position.x, 2);
		Assert.Equal(1, Game.ToolCounter);
		Assert.False(scene.marker.activeSelf);
		Assert.True(scene.scalpel.activeSelf);
		Engine.Run(1.1f);
		At(0, -4, scene.scalpel);

		// scalpel dropped away goes back, nothing is cut
		Engine.Drag(scene.scalpel, new Vector3(-3, 1, 0));
		At(0, -4, scene.scalpel);
		Assert.False(scene.scalpelPointers.activeSelf);
		Assert.Equal(0f, scalpel.Cut.transform.localScale.x);

		// scalpel onto its pointers -> the cut grows, line and pointers go, cut shown, openers in
		Engine.Drag(scene.scalpel, scene.scalpelPointers.transform.position);
		// 2.1 s grows the cut to full x scale and shows cutComplete. The next 1.2 s raises
		// ToolCounter to 2 and swaps the scalpel for the openers.
		Engine.Run(2.1f);
		Assert.Equal(1f, scalpel.Cut.transform.localScale.x, 2);
		Assert.True(scene.cutComplete.activeSelf);
		Assert.False(scene.markerLine.activeSelf);
		Engine.Run(1.2f);
		Assert.Equal(2, Game.ToolCounter);
		Assert.False(scene.scalpel.activeSelf);
		Assert.True(openers.activeSelf);

		// left opener, then right opener -> skin open, balloons, Next
		Engine.Drag(scene.leftOpener, scene.leftOpenerPointer.transform.position);
		Assert.True(scene.rightOpener.activeSelf);
		Assert.True(openers.GetComponent<AudioSource>().playing);
		// A frame between the two drags lets the right opener's activation take effect before it
		// is dragged.
		Engine.Frame();
		Engine.Drag(scene.rightOpener, scene.rightOpenerPointer.transform.position);
		Assert.False(scene.cutComplete.activeSelf);
		Assert.True(scene.OpenChest.activeSelf);
		Assert.Same(scene.character.transform.GetChild(0).GetChild(0).gameObject, scene.OpenChest);
		// After 2.1 s the openers rest at x -1.85 and 2.02, the clock is hidden, and the balloons
		// and Next are shown.
		Engine.Run(2.1f);
		Assert.Equal(-1.85f, scene.leftOpener.transform.position.x, 2);
		Assert.Equal(2.02f, scene.rightOpener.transform.position.x, 2);
		Assert.False(scene.Clock.activeSelf);
		Assert.True(scene.Balloons.activeSelf);
		Assert.True(scene.nextButton.activeSelf);

		Click(scene.gameObject, "NextScene");
		Assert.Equal(22, Application.loadedLevel);
		// Leaving the scene resets Game.ToolCounter to 0.
		Assert.Equal(0, Game.ToolCounter);
		NoErrors();
	}

	// Presses the tool, moves the mouse through the points one frame each, lets go.
	static void Path(GameObject tool, params Vector3[] points)
	{
		Engine.Press(tool.transform.position);
		// The button is held for 30 frames before the first move, and one frame runs after
		// release.
		Engine.Frame(30);
		foreach (Vector3 p in points) { Engine.Move(p); Engine.Frame(); }
		Engine.Release();
		Engine.Frame();
	}

	/// <summary>
	/// Shorthand for an object's world position, used as a drag or path target.
	/// </summary>
	static Vector3 P(GameObject o) => o.transform.position;

	[Fact]
	public void LegOperationRetractorPinsOpenerDrillRodsScrewsAndDriverShowNext()
	{
		Engine.AddScene("LegOperation", 22);
		Application.LoadLevel(22);
		Engine.Frame();
		LegOperationScene scene = Script<LegOperationScene>("Scene", 50, 50);
		DragRetracter retractor = Script<DragRetracter>("Retractor", 0, -3.75f);
		retractor.pointer.transform.position = new Vector3(2, 3, 0);
		retractor.pointer.SetActive(false);
		// Each later tool is created on the object the previous tool exposes: picker on
		// retractor.Picker, opener on picker.NextTool, drill on opener.drill, and so on. This way
		// the previous tool's activation brings in the right script.
		DragPinPicker picker = Script<DragPinPicker>("Picker", on: retractor.Picker);
		picker.transform.position = new Vector3(-9, -4.11f, 0);
		// The picker's collider is a child placed at the picker's own parked position.
		picker.pickerCollider = Kids(picker.gameObject, 1, -9, -4.11f)[0];
		GameObject[] pins = Kids(picker.Pins, 3, 0, 1);
		Kids(picker.Pointers, 3, 0, 1);
		picker.Tray.transform.position = new Vector3(-5, -2, 0);
		Kids(picker.Tray, 3, -5, -2, 0, false);
		picker.PickerAfterPick.SetActive(false);
		retractor.Picker.SetActive(false);
		DragLegBopener opener = Script<DragLegBopener>("Opener", on: picker.NextTool);
		opener.transform.position = new Vector3(-9, -3.81f, 0);
		opener.OpenerAnim.transform.position = new Vector3(0, 2, 0);
		opener.OpenerAnim.SetActive(false);
		GameObject[] bones = PartsKids(opener.Bone, 4, -3, 2);
		// Bones 0 and 3 start turned 30 degrees; after the opener runs, both read 0 degrees.
		bones[0].transform.rotation = bones[3].transform.rotation = Quaternion.Euler(0, 0, 30);
		DragLegDrill drill = Script<DragLegDrill>("Drill", on: opener.drill);
		drill.transform.position = new Vector3(-9, -4.13f, 0);
		Kids(drill.gameObject, 2, -9, -4.13f, 0)[0].SetActive(false);
		GameObject[] holes = Kids(drill.Holes, 2, -2, -1, 4);
		// Holes start at zero scale; drilling each grows it to x scale 1.
		foreach (GameObject h in holes) h.transform.localScale = new Vector3(0, 0, 1);
		DragLegRod rod = Script<DragLegRod>("Rod", on: drill.Rod);
		rod.transform.position = new Vector3(-9, -4.13f, 0);
		GameObject[] rods = Kids(rod.Rods, 2, -2, 0, 4, false);
		DragLegScrew screw = Script<DragLegScrew>("Screw", on: rod.Screw);
		screw.transform.position = new Vector3(-9, -4.13f, 0);
		GameObject[] screws = Kids(screw.Screw, 2, -2, 1, 4, false);
		DragSDriver driver = Script<DragSDriver>("Driver", on: screw.ScrewDriver);
		driver.transform.position = new Vector3(-9, -3.89f, 0);
		Kids(driver.gameObject, 1, -9, -3.89f);
		// The driver shares the screw tool's Screw parent, so it works on the same screw objects
		// that the screw tool showed.
		driver.Screw = screw.Screw;
		GameObject[] tight = Kids(driver.ScrewAfterTigt, 2, -2, 1, 4, false);
		// Linking the retractor lets the driver's finish be checked by the retractor also being
		// destroyed.
		driver.Retracter = retractor.gameObject;
		foreach (GameObject o in new[] { opener.gameObject, drill.gameObject, rod.gameObject, screw.gameObject, driver.gameObject, driver.Baloons, driver.Next })
			o.SetActive(false);
		Engine.Frame();
		Assert.Contains("Level_2_4_3", Engine.events);

		// retractor dropped away goes back, nothing comes in; onto its pointer -> skin held, picker in
		Engine.Drag(retractor.gameObject, new Vector3(-2, 3, 0));
		Engine.Run(0.3f);
		At(0, -3.75f, retractor.gameObject);
		Assert.False(retractor.Picker.activeSelf);
		Engine.Drag(retractor.gameObject, P(retractor.pointer));
		Engine.Run(2f);
		// A hit moves the retractor to (-3, 3) along with BoneLayer, and brings the picker to x 0.
		At(-3, 3, retractor.gameObject);
		Assert.Equal(-3f, retractor.BoneLayer.transform.position.x, 2);
		At(0, -4.11f, picker.gameObject);

		// picker: each pin to the tray in turn -> opener in
		Vector3 tray = new Vector3(-1.9f, -2, 0);
		// Pins are carried one at a time, each pin position followed by the tray point. After the
		// third, the Pins parent is destroyed and all three tray children are shown.
		Path(picker.gameObject, P(pins[0]), tray, P(pins[1]), tray, P(pins[2]), tray);
		Assert.True(picker.Pins == null);
		for (int i = 0; i < 3; i++) Assert.True(picker.Tray.transform.GetChild(i).gameObject.activeSelf);
		Engine.Run(0.6f);
		Assert.True(picker == null);
		At(0, -3.81f, opener.gameObject);

		// bone opener onto the bone -> both bone halves turned, drill in
		Engine.Drag(opener.gameObject, P(opener.OpenerAnim));
		Assert.True(opener.OpenerAnim.activeSelf);
		// 4.6 s turns both bones back to 0 degrees, destroys the opener and brings the drill to
		// (0, -4.13).
		Engine.Run(4.6f);
		Assert.Equal(0f, bones[3].transform.rotation.eulerAngles.z, 1);
		Assert.Equal(0f, bones[0].transform.rotation.eulerAngles.z, 1);
		Assert.True(opener == null);
		At(0, -4.13f, drill.gameObject);

		// drill each hole -> rod in; rod into each hole -> screw in; each screw -> driver in
		foreach (GameObject h in holes)
		{
			Engine.Drag(drill.gameObject, P(h));
			Engine.Run(1.3f);
			Assert.Equal(1f, h.transform.localScale.x, 2);
		}
		Assert.True(drill == null);
		Engine.Run(0.5f);
		At(0, -4.13f, rod.gameObject);
		// Each rod drag shows the matching inactive rod at once; after the second, the rod tool is
		// gone and the screw tool is in.
		foreach (GameObject r in rods)
		{
			Engine.Drag(rod.gameObject, P(r));
			Assert.True(r.activeSelf);
			Engine.Run(0.6f);
		}
		Assert.True(rod == null);
		At(0, -4.13f, screw.gameObject);
		foreach (GameObject sc in screws)
		{
			Engine.Drag(screw.gameObject, P(sc));
			Assert.True(sc.activeSelf);
			Engine.Run(0.6f);
		}
		Assert.True(screw == null);
		At(0, -3.89f, driver.gameObject);
		// Each screw gets the driver animation. After 1.6 s its tightened copy is shown and the
		// loose screw is hidden; after both, balloons and Next appear and the clock is hidden.
		for (int i = 0; i < 2; i++)
		{
			Engine.Drag(driver.gameObject, P(screws[i]));
			Assert.True(driver.ScrewDriverAnim.activeSelf);
			Engine.Run(1.6f);
			Assert.True(tight[i].activeSelf);
			Assert.False(screws[i].activeSelf);
		}
		Assert.True(driver.Baloons.activeSelf);
		Assert.True(driver.Next.activeSelf);
		Assert.False(driver.Clock.activeSelf);
		Engine.Run(0.8f);
		Assert.True(driver == null);
		Assert.True(retractor == null);

		Click(scene.gameObject, "NextScene");
		Assert.Equal(23, Application.loadedLevel);
		NoErrors();
	}

	[Fact]
	public void LegOperationOtherToolsPickerBoneOpenerBandageXrayAndFreeDrag()
	{
		// picker carries both pins to the tray -> bone opener in; it turns the bone -> drill in
		DragPicker picker = Script<DragPicker>("Picker", 0, -4.11f);
		picker.pickerCollider = Kids(picker.gameObject, 1, 0, -4.11f)[0];
		GameObject[] pins = Kids(picker.Pins, 2, 0, 1);
		picker.Tray.transform.position = new Vector3(-5, -2, 0);
		Kids(picker.Tray, 2, -5, -2, 0, false);
		picker.PickerAfterPick.SetActive(false);
		// The opener is hosted on picker.Injection, so carrying both pins brings it in.
		DragBopener opener = Script<DragBopener>("Opener", on: picker.Injection);
		opener.transform.position = new Vector3(-9, -3.81f, 0);
		opener.OpenerAnim.transform.position = new Vector3(0, 2, 0);
		opener.OpenerAnim.SetActive(false);
		opener.drill.SetActive(false);
		opener.gameObject.SetActive(false);
		Vector3 tray = new Vector3(-1.8f, -2, 0);
		Path(picker.gameObject, P(pins[0]), tray, P(pins[1]), tray);
		Assert.True(picker.Pins == null);
		Engine.Run(0.6f);
		Assert.True(picker == null);
		At(0, -3.81f, opener.gameObject);
		Engine.Drag(opener.gameObject, P(opener.OpenerAnim));
		Engine.Run(3.1f);
		// This opener turns its Bone to 10 degrees z rather than back to 0.
		Assert.Equal(10f, opener.Bone.transform.rotation.eulerAngles.z, 1);
		Assert.True(opener.drill.activeSelf);
		Engine.Run(1f);
		Assert.True(opener == null);
		Assert.Equal(0f, opener.drill.transform.position.x, 2);

		// bandage onto both its marks -> X-ray machine down and shot, then up -> Next, balloons
		DragSBandage bandage = Script<DragSBandage>("Bandage", 0, -3.91f);
		GameObject[] marks = PartsKids(bandage.Pointer, 2, -2, 1, 4);
		// Three applied-bandage children start hidden. The first mark shows index 1 and the second
		// shows index 2; index 0 is never checked.
		GameObject[] applied = Kids(bandage.BandageApply, 3, 0, 0, 0, false);
		// The X-ray machine gets two children at y 11, the second hidden; that second child
		// appears 1.1 s after the last mark.
		Kids(bandage.XrayMachine, 2, 0, 11, 0)[1].SetActive(false);
		bandage.Pointer.SetActive(false);
		bandage.Next.SetActive(false);
		Engine.Drag(bandage.gameObject, P(marks[0]));
		Engine.Run(0.3f);
		Assert.True(applied[1].activeSelf);
		At(0, -3.91f, bandage.gameObject);
		Engine.Drag(bandage.gameObject, P(marks[1]));
		Assert.True(applied[2].activeSelf);
		Engine.Run(1.1f);
		Assert.True(bandage.XrayMachine.transform.GetChild(1).gameObject.activeSelf);
		// 3.6 s more ends the sequence: clock hidden, Next and balloons shown, bandage destroyed.
		Engine.Run(3.6f);
		Assert.False(bandage.Clock.activeSelf);
		Assert.True(bandage.Next.activeSelf);
		Assert.True(bandage.Baloons.activeSelf);
		Assert.True(bandage == null);

		// a free-dragged object follows the mouse only inside the play area
		DragObject free = Script<DragObject>("Free", -4, 4);
		Engine.Drag(free.gameObject, new Vector3(2, 2, 0));
		At(2, 2, free.gameObject);
		// The target (8, 2) is rejected, so the object keeps the (2, 2) from the first drag.
		Engine.Drag(free.gameObject, new Vector3(8, 2, 0), 1);
		At(2, 2, free.gameObject);
		NoErrors();
	}

	/// <summary>
	/// Adds a disabled moveTo with its exit direction. In the joining test, leftward exit ends at x
	/// -10 and rightward at x 5.
	/// </summary>
	static moveTo Mover(GameObject o, bool outLeft, bool outRight)
	{
		moveTo m = o.AddComponent<moveTo>();
		m.enabled = false;
		m.MoveOutOfScreen = outLeft;
		m.MoveOutOfScreenRight = outRight;
		return m;
	}

	LegSkinJoiningScene JoiningScene(int patient)
	{
		// characterID is set before the load so the scene's first frame picks that patient. "Last"
		// at index 30 is the target of onNextClick.
		Game.characterID = patient;
		Engine.AddScene("Last", 30);
		Engine.AddScene("LegSkinJoining", 23);
		Application.LoadLevel(23);
		Engine.Frame();
		LegSkinJoiningScene scene = Script<LegSkinJoiningScene>("Scene", 50, 50);
		// Each character child gets two grandchildren, active only under the child named "0".
		foreach (GameObject c in Kids(scene.character, 2, 0, 0, 1, false)) Kids(c, 2, 0, 0, 0, c.name == "0");
		return scene;
	}

	[Fact]
	public void LegSkinJoiningOpenersStitchesAndBandageThenNextRaisesLevelAndLoadsLast()
	{
		LegSkinJoiningScene scene = JoiningScene(0);
		GameObject openers = Obj("Openers", null, 50, -50);
		scene.gpTools = new[] { openers, scene.needle, scene.bandageRoll };
		Mover(scene.leftOpener, true, false);
		Mover(scene.rightOpener, false, true);
		// The right opener's collider starts disabled; LeftOpenerBtnPressed enables it.
		scene.rightOpener.GetComponent<BoxCollider>().enabled = false;
		// Seven stitches, each with a disabled fade-in at rate 0.1. Stitch i (i >= 1) carries mark
		// i - 1, so mark k belongs to Stiches[k + 1]. The expression 2 * i - 7 spreads the marks
		// from -5 (i = 1) to 5 (i = 6). Only the first mark starts shown.
		scene.Stiches = new GameObject[7];
		GameObject[] marks = new GameObject[6];
		for (int i = 0; i < 7; i++)
		{
			scene.Stiches[i] = Parts(Obj("Stitch" + i, null, 0, 1));
			FadeInOut fade = scene.Stiches[i].AddComponent<FadeInOut>();
			fade.FadingIn = true;
			fade.alphaRate = 0.1f;
			fade.enabled = false;
			if (i > 0) marks[i - 1] = Box("Mark", scene.Stiches[i], 2 * i - 7, 1, i == 1);
		}
		scene.needle.transform.position = new Vector3(0.34f, -4.25f, 0);
		KSNeedleStiching needle = Script<KSNeedleStiching>("Needle", on: scene.needle);
		needle.KSSkinJoiningScene_Objects = scene;
		needle.collidingObject = scene.needle;
		needle.collisionObjects = marks;
		needle.XPos_moveOnActive = 0.34f;
		Mover(scene.needle, true, false);
		scene.bandageRoll.transform.position = new Vector3(0, -4, 0);
		Mover(scene.bandageRoll, true, false);
		DragAndColide roll = scene.bandageRoll.AddComponent<DragAndColide>();
		roll.collisionObject = scene.BandagePointer;
		roll.targetObject = scene.gameObject;
		roll.targetFunctionOnClick = "BandageBtnPressed";
		roll.targetFunction = "BandageCollidedWithPointer";
		scene.BandagePointer.transform.position = new Vector3(0, 2, 0);
		foreach (GameObject o in new[] { scene.needle, scene.bandageRoll, scene.BandagePointer, scene.woundStichingAni, scene.bandage, scene.Balloons, scene.nextButton, scene.rightOpenerPointer })
			o.SetActive(false);
		// Starting from GameLevel 2, the final click leaves it at 4.
		PlayerPrefs.SetInt("GameLevel", 2);
		Engine.Frame();
		Assert.Contains("Level_2_4_4", Engine.events);
		Assert.True(scene.cutComplete.activeSelf);

		// left then right opener -> skin closes, needle in
		Click(scene.gameObject, "LeftOpenerBtnPressed");
		Assert.True(scene.rightOpenerPointer.activeSelf);
		Assert.True(scene.rightOpener.GetComponent<BoxCollider>().enabled);
		Click(scene.gameObject, "RightOpenerBtnPressed");
		Assert.False(scene.cutComplete.activeSelf);
		Assert.True(scene.OpenChest.activeSelf);
		Engine.Run(2.1f);
		Assert.Equal(-10f, scene.leftOpener.transform.position.x, 2);
		Assert.Equal(5f, scene.rightOpener.transform.position.x, 2);
		Assert.False(scene.OpenChest.activeSelf);
		Assert.True(scene.woundStichingAni.activeSelf);
		Assert.False(openers.activeSelf);
		Assert.True(scene.needle.activeSelf);
		Engine.Frame();

		// needle dropped away goes back, no stitch
		Engine.Drag(scene.needle, new Vector3(3, -1, 0));
		At(0.34f, -4.25f, scene.needle);
		Assert.True(marks[0].activeSelf);

		// each stitch mark in turn -> stitch fades in, next mark shown; the sixth sends the needle out, bandage in
		for (int i = 0; i < 6; i++)
		{
			// Stopping the audio first makes the playing check prove that this drag restarted it.
			scene.woundStichingAni.GetComponent<AudioSource>().Stop();
			Engine.Drag(scene.needle, marks[i].transform.position);
			Assert.False(marks[i].activeSelf);
			Assert.True(scene.woundStichingAni.GetComponent<AudioSource>().playing);
			Engine.Run(1.6f);
			// After 1.6 s the next stitch is at full alpha, the current one is hidden, and the
			// needle's animator is in state "rotate360".
			Assert.Equal(1f, scene.Stiches[i + 1].GetComponent<tk2dSprite>().color.a, 2);
			Assert.False(scene.Stiches[i].activeSelf);
			Assert.Equal("rotate360", scene.needle.GetComponent<Animator>().state);
			if (i < 5) Assert.True(marks[i + 1].activeSelf);
			Engine.Run(1.1f);
		}
		// After the sixth mark the needle exits to x -10, ToolCounter reads 2 and the bandage roll
		// is in.
		Engine.Run(0.6f);
		Assert.Equal(-10f, scene.needle.transform.position.x, 2);
		Assert.Equal(2, Game.ToolCounter);
		Assert.True(scene.bandageRoll.activeSelf);
		Engine.Frame();

		// bandage roll onto its pointer -> bandage wrapped, roll leaves, balloons, Next
		Engine.Drag(scene.bandageRoll, new Vector3(0, 1.6f, 0));
		Assert.False(scene.BandagePointer.activeSelf);
		Engine.Run(1.1f);
		Assert.True(scene.bandage.activeSelf);
		// 5.6 s lets the roll exit to x -10, hide the clock and show the balloons and Next.
		Engine.Run(5.6f);
		Assert.Equal(-10f, scene.bandageRoll.transform.position.x, 2);
		Assert.False(scene.Clock.activeSelf);
		Assert.True(scene.Balloons.activeSelf);
		Assert.True(scene.nextButton.activeSelf);

		// onNextClick disables the tk2dButton on the clicked object, so one is added here to check
		// that.
		tk2dButton button = scene.nextButton.AddComponent<tk2dButton>();
		Click(scene.gameObject, "onNextClick", scene.nextButton);
		Assert.False(button.enabled);
		Assert.Equal(4, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal(1, Game.NextLevel);
		Assert.Equal(30, Application.loadedLevel);
		NoErrors();
	}

	[Fact]
	public void LegSkinJoiningNextRaisesTheLevelPerPatientButNeverLowersIt()
	{
		LegSkinJoiningScene scene = JoiningScene(1);
		Engine.Frame();
		Assert.Contains("Level_2_14_4", Engine.events);
		Assert.True(scene.character.transform.GetChild(1).gameObject.activeSelf);
		Assert.Same(scene.character.transform.GetChild(1).GetChild(1).gameObject, scene.cutComplete);
		// With patient 1, GameLevel goes from 3 to 14.
		PlayerPrefs.SetInt("GameLevel", 3);
		GameObject button = Obj("Next");
		button.AddComponent<tk2dButton>();
		Click(scene.gameObject, "onNextClick", button);
		Assert.Equal(14, PlayerPrefs.GetInt("GameLevel"));

		// Reloading with patient 0 leaves GameLevel at 14; NextLevel reads 2 after this test's
		// second click.
		scene = JoiningScene(0);
		GameObject button2 = Obj("Next");
		button2.AddComponent<tk2dButton>();
		Click(scene.gameObject, "onNextClick", button2);
		Assert.Equal(14, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal(2, Game.NextLevel);
		Assert.Equal(30, Application.loadedLevel);
		NoErrors();
	}
}
