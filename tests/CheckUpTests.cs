/*
 * Drives the check-up scenes end to end through the test host. Each test builds the scene's
 * objects with Script, Kids, Obj and Parts, wires the scene scripts' fields by hand, then moves
 * time with Engine.Run and acts with Engine.Drag, Engine.Tap and Click. It then asserts on active
 * flags, positions, sprite names and the statics Game.ToolCounter, Game.point and
 * Game.characterID. Tool builds the drag-to-pointer DragAndColide setup the bone tools share, and
 * Off adds components disabled so they stay idle until enabled. The bone tests walk the tools in
 * gpTools order, while the vitals and oxygen tests follow each tool's finish to the next tool's
 * arrival.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityHost;
using Xunit;

// Check-up (bone) and check-up (vitals, oxygen).
public class CheckUpTests : World
{
	// A check-up tool as the scene has it: slides in to x = -3 and sends its messages to the scene.
	static DragAndColide Tool(GameObject tool, GameObject pointer, GameObject target, string hit, string click = "")
	{
		// The tool starts off to the right at x = 10, and the tests expect it at x = -3
		// (XPos_moveOnActive) about a second later; y = -3 is the rest height a missed drop
		// returns it to.
		tool.transform.position = new Vector3(10, -3, 0);
		// Each pointer placed here sits at (2, 1), so every successful drag below ends at that
		// point; the pointer starts hidden.
		pointer.transform.position = new Vector3(2, 1, 0);
		pointer.SetActive(false);
		DragAndColide d = tool.AddComponent<DragAndColide>();
		d.collisionObject = pointer;
		d.targetObject = target;
		// targetFunction names the scene method for a hit and targetFunctionOnClick the one for a
		// click; the X-ray call leaves the click name empty.
		d.targetFunction = hit;
		d.targetFunctionOnClick = click;
		d.XPos_moveOnActive = -3;
		return d;
	}

	/// <summary>
	/// Adds a T and disables it at once, so its per-frame code is idle until something enables it,
	/// as the X-ray test asserts for its ScaleUpDown.
	/// </summary>
	static T Off<T>(GameObject o) where T : MonoBehaviour, new()
	{
		T t = o.AddComponent<T>();
		t.enabled = false;
		return t;
	}

	[Fact]
	public void BoneCheckUpToolsInTurnThenEcgShowsNextWhichLoadsTheNextScene()
	{
		// Registers BoneCheckUp as build index 4 and loads it; the final NextScene click is
		// expected to reach index 5.
		Engine.AddScene("BoneCheckUp", 4);
		Application.LoadLevel(4);
		Engine.Frame();
		BoneCheckUpScene s = Script<BoneCheckUpScene>("Scene", 50, 50);
		BCUAnimationMethods anim = Script<BCUAnimationMethods>("Anim", 60, 50);
		anim.CheckUpScene_Objects = s;
		// Gives the character two faces with one child each; lips is face 0, and its children 0
		// and 1 are the two states the test checks.
		foreach (GameObject face in Kids(s.character, 2, 1000, 0, 2, false)) Kids(face, 2, 1000, 0, 1, false);
		GameObject pickerGroup = Obj("PickerTools", null, 0, 0, false);
		// gpTools is the tool order: once ToolCounter reaches n, gpTools[n] is the tool asserted
		// active next (the stethoscope at 1, the BP machine at 2, pickerGroup at 3).
		s.gpTools = new[] { s.thermaMeter, s.stethoHeartScan, s.BpMachine, pickerGroup, s.injectionBtn, s.oxyWire, s.ECG_On_Btn };
		// Hides every tool but the thermometer at index 0, so the first tool in view is the one
		// that may be used.
		for (int i = 1; i < 7; i++) s.gpTools[i].SetActive(false);
		Tool(s.thermaMeter, s.thermaPointer, s.gameObject, "ThermaCollidedWithPointer", "ThermaBtnPressed");
		Tool(s.stethoHeartScan, s.stethoRightPointer, s.gameObject, "StethoHeartCollidedWithPointer", "stethoHeartBtnPressed");
		Tool(s.injectionBtn, s.injectionPointer, s.gameObject, "InjectionCollidedWithPointer", "injectionBtnPressed");
		Tool(s.oxyWire, s.oxyPointer, s.gameObject, "OxyWireCollidedWithPointer", "OxyBtnPressed");
		foreach (GameObject o in new[] { s.thermaMeter, s.TempGauge, s.StethoHeartMachine, s.stethoHeartScan, s.BpMachine, s.oxyWire, s.gelBottle })
			Off<moveTo>(o);
		foreach (GameObject o in new[] { s.TempGauge, s.StethoHeartMachine, s.BpMachine, s.oxyWire, s.ECGMachine })
			foreach (GameObject kid in Kids(o, 3, 1000, 0, 1, false)) Parts(kid);
		Off<ScaleUpDown>(s.TempGauge.transform.GetChild(0).gameObject);
		Off<ScaleUpDown>(s.BpMachine.transform.GetChild(1).gameObject);
		Off<ScaleUpDown>(s.ECGMachine);
		Off<FadeInOutNew>(s.oxyWire.transform.GetChild(0).gameObject);
		s.TempGauge.SetActive(false);
		s.StethoHeartMachine.SetActive(false);
		s.nextButton.SetActive(false);
		s.Balloons.SetActive(false);
		// 1.2 s lets the thermometer finish sliding in from x = 10 to -3 before anything is
		// dragged.
		Engine.Run(1.2f);
		GameObject lips = s.character.transform.GetChild(0).gameObject;
		Assert.True(lips.activeSelf);
		Assert.Equal(-3f, s.thermaMeter.transform.position.x, 2);

		// The thermometer dropped away from its pointer goes back; nothing advances.
		Engine.Drag(s.thermaMeter, new Vector3(-3, 3, 0));
		// Six seconds outlasts the 5.5 s a working thermometer takes below, so a ToolCounter still
		// at 0 shows the miss did not start it.
		Engine.Run(6f);
		Assert.Equal(new Vector3(-3, -3, 0), s.thermaMeter.transform.position);
		Assert.False(s.TempGauge.activeSelf);
		Assert.Equal(0, Game.ToolCounter);

		// (2, 1) is thermaPointer's position, so this drop is a hit and the gauge shows at once.
		Engine.Drag(s.thermaMeter, new Vector3(2, 1, 0));
		Assert.True(s.TempGauge.activeSelf);
		Assert.True(lips.transform.GetChild(0).gameObject.activeSelf);   // sad while the tool works
		Engine.Run(5.5f);
		// The first finished tool raises ToolCounter to 1, hides the thermometer and shows
		// gpTools[1], and lips' child 1 is now on.
		Assert.Equal(1, Game.ToolCounter);
		Assert.False(s.thermaMeter.activeSelf);
		Assert.True(s.stethoHeartScan.activeSelf);
		Assert.True(lips.transform.GetChild(1).gameObject.activeSelf);

		// Lets the stethoscope slide in before it is dragged, as with the thermometer.
		Engine.Run(1.2f);
		Engine.Drag(s.stethoHeartScan, new Vector3(2, 1, 0));
		Assert.True(s.StethoHeartMachine.activeSelf);
		Engine.Run(7.5f);
		Assert.Equal(2, Game.ToolCounter);
		Assert.True(s.BpMachine.activeSelf);

		// The BP machine gets no DragAndColide here; its step starts by calling BpBtnPressed on
		// the scene, which plays its first child's AudioSource.
		Click(s.gameObject, "BpBtnPressed");
		Assert.True(s.BpMachine.transform.GetChild(0).GetComponent<AudioSource>().playing);
		Engine.Run(5.5f);
		Assert.Equal(3, Game.ToolCounter);
		Assert.True(pickerGroup.activeSelf);

		// Picker: the cap off, the picker takes cotton, dips it in the gel bottle, and its animation carries on.
		s.picker.transform.position = new Vector3(-3, -3, 0);
		s.cotton.transform.position = new Vector3(2, 1, 0);
		s.gelBottle.transform.position = new Vector3(-2, 3, 0);
		s.picker.GetComponent<BoxCollider>().enabled = false;
		Off<ScaleUpDown>(s.picker).time = 1;
		Off<ScaleUpDown>(s.cotton).time = 1;
		DragAndColide picker = s.picker.AddComponent<DragAndColide>();
		picker.collisionObject = s.cotton;
		picker.targetObject = s.gameObject;
		picker.targetFunction = "pickerCollidedWithCotton";
		picker.targetFunctionOnClick = "";
		picker.XPos_moveOnActive = -3;
		// One frame lets the new component start before the cap is clicked and the picker is
		// dragged.
		Engine.Frame();
		Click(s.gameObject, "CapPressed");
		Assert.False(s.cap.activeSelf);
		Engine.Drag(s.picker, new Vector3(2, 1, 0));
		Assert.False(s.cotton.activeSelf);
		Assert.Equal("picker2", s.picker.GetComponent<tk2dSprite>().spriteName);
		Engine.Drag(s.picker, new Vector3(-2, 3, 0));
		Assert.True(s.picker.GetComponent<Animator>().enabled);
		// PickerIsInTray and ShowNextTool are called directly on the animation helper, whose
		// CheckUpScene_Objects points back at s.
		Click(anim.gameObject, "PickerIsInTray");
		Assert.False(s.picker.activeSelf);
		Assert.True(s.pickerDrag.activeSelf);
		Click(anim.gameObject, "ShowNextTool");
		// ToolCounter 4 makes the injection, gpTools[4], the next tool.
		Assert.Equal(4, Game.ToolCounter);

		Engine.Run(1.2f);
		Engine.Drag(s.injectionBtn, new Vector3(2, 1, 0));
		Assert.True(s.injectionPerform.activeSelf);
		Click(anim.gameObject, "ShowNextTool");   // the injection animation's end
		Assert.True(s.oxyWire.activeSelf);

		Engine.Run(1.2f);
		Engine.Drag(s.oxyWire, new Vector3(2, 1, 0));
		// 2.5 s finishes the oxygen step: ToolCounter reaches 6 and ECG_On_Btn, gpTools[6], shows
		// while oxyWire stays on.
		Engine.Run(2.5f);
		Assert.Equal(6, Game.ToolCounter);
		Assert.True(s.oxyWire.activeSelf);
		Assert.True(s.ECG_On_Btn.activeSelf);

		// Turning the ECG on swaps its sprite to "on"; 3.5 s later the end state has the next
		// button and balloons on and the oxygen wire moved out to x = -10.
		Click(s.gameObject, "ECGbtnPressed");
		Assert.Equal("on", s.ECG_On_Btn.GetComponent<tk2dSprite>().spriteName);
		Engine.Run(3.5f);
		Assert.True(s.nextButton.activeSelf);
		Assert.True(s.Balloons.activeSelf);
		Assert.Equal(-10f, s.oxyWire.transform.position.x, 2);

		// NextScene loads build index 5 and resets the static ToolCounter to 0.
		Click(s.gameObject, "NextScene");
		Assert.Equal(5, Application.loadedLevel);
		Assert.Equal(0, Game.ToolCounter);
		NoErrors();
	}

	[Fact]
	public void BoneCheckUpForPatientOneEndsWithTheXrayInsteadOfTheEcg()
	{
		// Set before the scene script exists, so its setup already sees patient 1; no scene is
		// loaded in this test.
		Game.characterID = 1;
		BoneCheckUpScene s = Script<BoneCheckUpScene>("Scene", 50, 50);
		foreach (GameObject face in Kids(s.character, 2, 1000, 0, 2, false)) Kids(face, 2, 1000, 0, 1, false);
		Off<moveTo>(s.BpMachine);
		// gpTools holds only the X-ray button, the single tool on this path; it is dropped on
		// XrayPointer and sends no click message.
		s.gpTools = new[] { s.XrayBtn };
		Tool(s.XrayBtn, s.XrayPointer, s.gameObject, "XrayMachineCWP");
		Kids(s.XrayMachine, 2, 1000, 0, 1, false);
		Off<ScaleUpDown>(s.XrayMachine);
		foreach (GameObject o in new[] { s.XrayMachine, s.nextButton, s.Balloons }) o.SetActive(false);
		Engine.Run(1.2f);
		// Patient 1 shows the character's second face, and the BP machine gets the meter2 sprite
		// and a moveTo target of x = 2.09.
		Assert.True(s.character.transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal("meter2", s.BpMachine.GetComponent<tk2dSprite>().spriteName);
		Assert.Equal(2.09f, s.BpMachine.GetComponent<moveTo>().xPos);

		s.XrayPointer.SetActive(true);   // no script shows it: the scene has it on from the start
		Engine.Drag(s.XrayBtn, new Vector3(2, 1, 0));
		Assert.False(s.XrayBtn.activeSelf);
		Assert.True(s.XrayMachine.activeSelf);
		Click(s.gameObject, "XraybtnPressed");
		Assert.True(s.XrayMachine.transform.GetChild(0).gameObject.activeSelf);
		// 3.1 s later the X-ray's child 0 is off again and the ScaleUpDown that Off left disabled
		// is enabled, with next and balloons on in place of the ECG ending.
		Engine.Run(3.1f);
		Assert.False(s.XrayMachine.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(s.XrayMachine.GetComponent<ScaleUpDown>().enabled);
		Assert.True(s.nextButton.activeSelf);
		Assert.True(s.Balloons.activeSelf);
		NoErrors();
	}

	[Fact]
	public void VitalsCheckUpElectrodesThermometerStethoscopeMaskThenOxygenAndNext()
	{
		Engine.AddScene("CheckUp", 2);
		SceneManager.LoadScene(2);
		Engine.Frame();
		// Both electrodes rest on y = -3.7917, which a missed drop restores exactly.
		PointsEcgDrag e1 = Script<PointsEcgDrag>("Electrode1", -1.04f, -3.7917f);
		PointEcgDrag2 e2 = Script<PointEcgDrag2>("Electrode2", 1.01f, -3.7917f);
		// Each later tool is built from a field of the one before (e1.thermoMeter, thermo.Stetho,
		// stetho.Mask), the chain the test then walks.
		ThermaMeterScript thermo = Script<ThermaMeterScript>("Thermometer", 0, -4, e1.thermoMeter);
		StethoScript stetho = Script<StethoScript>("Stetho", 5, -6.0548f, thermo.Stetho);
		MaskScript mask = Script<MaskScript>("Mask", 5, -6.7039f, stetho.Mask);
		// The second electrode shares e1's thermometer, Current and bar, and each names the other
		// as Point or Point2, so Current turns on only after both are placed, as asserted below.
		e2.thermoMeter = e1.thermoMeter;
		e2.Point = e1.gameObject;
		e1.Point2 = e2.gameObject;
		e2.Current = e1.Current;
		e2.thermoMeterBar = e1.thermoMeterBar;
		thermo.ThermoBar = e1.thermoMeterBar;
		foreach (GameObject o in new[] { e1.CollisionPoint, e2.CollisionPoint, e1.Current, thermo.gameObject, e1.thermoMeterBar,
			thermo.ThermaMeterPoint, stetho.gameObject, thermo.StethoScreen, stetho.StethoPoint, mask.gameObject, mask.MaskDot, mask.Cotton })
			o.SetActive(false);
		// These are the drop targets the drags below use: (-0.3, 0) and (0.25, 0) for the
		// electrodes, then (0.85, 1.35) for the thermometer, (1.38, -2.61) for the stethoscope and
		// (0.05, -1.83) for the mask.
		e1.CollisionPoint.transform.position = new Vector3(-0.3f, 0, 0);
		e2.CollisionPoint.transform.position = new Vector3(0.25f, 0, 0);
		thermo.transform.position = new Vector3(5, -4, 0);
		thermo.ThermaMeterPoint.transform.position = new Vector3(0.85f, 1.35f, 0);
		stetho.StethoPoint.transform.position = new Vector3(1.38f, -2.61f, 0);
		mask.MaskDot.transform.position = new Vector3(0.05f, -1.83f, 0);
		// The bar's one child starts at y-scale 0.1; the reading fills it to 1 over about 5.5 s,
		// and it is between 0.3 and 0.7 at 2.5 s.
		GameObject level = Kids(thermo.ThermoBar, 1, 1000, 0)[0];
		level.transform.localScale = new Vector3(1, 0.1f, 1);
		Kids(stetho.StethoMachine, 1, 1000, 0);
		Engine.Frame();

		// An electrode dropped away from its point goes back; nothing counts.
		Engine.Drag(e1.gameObject, new Vector3(-3, 2, 0));
		Assert.Equal(new Vector3(-1.04f, -3.7917f, 0), e1.transform.position);
		Assert.False(e1.CollisionPoint.activeSelf);
		Assert.Equal(0, Game.point);

		// Game.point counts placed electrodes: it is 1 after e1 and back to 0 once the pair's 5.8
		// s run ends and both hide.
		Engine.Drag(e1.gameObject, new Vector3(-0.3f, 0, 0));
		Assert.Equal(1, Game.point);
		Assert.False(e1.Current.activeSelf);
		Engine.Drag(e2.gameObject, new Vector3(0.25f, 0, 0));
		Assert.True(e1.Current.activeSelf);
		Engine.Run(5.8f);
		Assert.Equal(0, Game.point);
		Assert.False(e1.gameObject.activeSelf);
		Assert.False(e2.gameObject.activeSelf);
		Assert.True(thermo.gameObject.activeSelf);
		// The thermometer arrives at x = 0 once the electrodes are done.
		Assert.Equal(0f, thermo.transform.position.x, 2);

		thermo.transform.position = new Vector3(0, -4, 0);
		Engine.Drag(thermo.gameObject, new Vector3(0.85f, 1.35f, 0));
		Engine.Run(2.5f);
		Assert.InRange(level.transform.localScale.y, 0.3f, 0.7f);   // the bar fills
		Engine.Run(3f);
		// After 5.5 s in all the bar is full and the thermometer is gone; one more second brings
		// the stethoscope to x = 0.89 and shows its screen.
		Assert.Equal(1f, level.transform.localScale.y, 2);
		Assert.False(thermo.gameObject.activeSelf);
		Engine.Run(1f);
		Assert.Equal(0.89f, stetho.transform.position.x, 2);
		Assert.True(thermo.StethoScreen.activeSelf);

		Engine.Drag(stetho.gameObject, new Vector3(1.38f, -2.61f, 0));
		// 5.6 s lets the stethoscope step finish; the mask then arrives at x = 0.05, the x of its
		// MaskDot.
		Engine.Run(5.6f);
		Assert.False(stetho.gameObject.activeSelf);
		Assert.Equal(0.05f, mask.transform.position.x, 2);

		Engine.Drag(mask.gameObject, new Vector3(0.05f, -1.83f, 0));
		// 0.6 s after the mask lands, the eye-blink Animator is off and the next stage is laid
		// out: cotton at x = 0, bottle at -2.2, picker at 2.21.
		Engine.Run(0.6f);
		Assert.False(mask.Eyeblink.GetComponent<Animator>().enabled);
		Assert.True(mask.Cotton.activeSelf);
		Assert.Equal(0f, mask.Cotton.transform.position.x, 2);
		Assert.Equal(-2.2f, mask.detolBottel.transform.position.x, 2);
		Assert.Equal(2.21f, mask.Picker.transform.position.x, 2);
		NoErrors();
	}

	[Fact]
	public void OxygenMaskOntoPatientBringsTheMachineWhoseTapShowsNext()
	{
		// The Oxygen scene goes in at build index 2, and NextButton is expected to load index 3.
		Engine.AddScene("Oxygen", 2);
		SceneManager.LoadScene(2);
		Engine.Frame();
		MainChekUpScript scene = Script<MainChekUpScript>("Scene", 50, 50);
		OxiScript oxi = Script<OxiScript>("OxyMachine", -8, 2);
		DragMask mask = Script<DragMask>("OxygenMask", 5, -4);
		mask.OxyMachine = oxi.gameObject;
		mask.Characters = oxi.Characters;
		mask.Steam = oxi.Steam;
		// MaskCollider becomes a child of the mask 1.2 above its centre: mask at (5, -4), collider
		// at (5, -2.8). A drop at (0, 0.3) therefore puts the collider at (0, 1.5), on the hidden
		// Pointer, which is the hit below.
		mask.MaskCollider.transform.SetParent(mask.transform);
		mask.MaskCollider.transform.position = new Vector3(5, -2.8f, 0);
		mask.Pointer.transform.position = new Vector3(0, 1.5f, 0);
		mask.Pointer.SetActive(false);
		foreach (GameObject o in new[] { oxi.Steam, oxi.Baloons, oxi.NextButton }) o.SetActive(false);
		// The face has three parts: child 0 starts off and child 2's MeshRenderer is off, and the
		// mask hit turns child 0 on and child 1 off.
		GameObject face = Kids(oxi.Characters, 2, 1000, 0)[0];
		foreach (GameObject kid in Kids(face, 3, 1000, 0)) Parts(kid);
		face.transform.GetChild(0).gameObject.SetActive(false);
		face.transform.GetChild(2).GetComponent<MeshRenderer>().enabled = false;
		Kids(oxi.OxiScreen, 3, 1000, 0, 1, false);
		// 0.6 s brings the mask in to x = 0.
		Engine.Run(0.6f);
		Assert.Equal(0f, mask.transform.position.x, 2);

		// The mask dropped away goes back under the patient; nothing happens.
		Engine.Drag(mask.gameObject, new Vector3(-4, -2, 0));
		// The miss puts the collider at (-4, -0.8), far from the pointer at (0, 1.5), so Steam
		// stays off.
		Engine.Run(0.3f);
		Assert.Equal(-0.1751f, mask.transform.position.x, 3);
		Assert.False(oxi.Steam.activeSelf);

		Engine.Drag(mask.gameObject, new Vector3(0, 0.3f, 0));
		Assert.True(oxi.Steam.activeSelf);
		Assert.True(face.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(face.transform.GetChild(1).gameObject.activeSelf);
		Engine.Run(1f);
		// One second after the hit, the machine has slid from x = -8 to -1.76.
		Assert.Equal(-1.76f, oxi.transform.position.x, 2);

		// Tapping the machine shows OxiScreen's child 2; 3 s later the steam stops, face child 1
		// is back, and next and balloons are on.
		Engine.Tap(oxi.gameObject);
		Assert.True(oxi.OxiScreen.transform.GetChild(2).gameObject.activeSelf);
		Engine.Run(3f);
		Assert.True(oxi.NextButton.activeSelf);
		Assert.True(oxi.Baloons.activeSelf);
		Assert.False(oxi.Steam.activeSelf);
		Assert.True(face.transform.GetChild(1).gameObject.activeSelf);
		Engine.Run(1.1f);
		// Unity's equality makes a destroyed object compare equal to null, so this checks that
		// OxiScreen has been destroyed 1.1 s after the end state.
		Assert.True(oxi.OxiScreen == null);

		Click(scene.gameObject, "NextButton");
		Assert.Equal(3, Application.loadedLevel);
		NoErrors();
	}
}
