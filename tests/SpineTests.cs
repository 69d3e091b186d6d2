/*
 * Plays the spine surgery scenes through the UnityHost engine. Each test creates tool scripts with
 * Tool and chains them by giving each tool the next tool's object. It deactivates the parts the
 * scripts show later, then drives drags, sweeps and clicks. It checks where tools slide, what is
 * shown or destroyed, saved prefs and the loaded scene. Tools created at x -8 or y -8 are out of
 * view, and the test asserts each one reaching its rest height (mostly -4 or -4.02) when the step
 * before ends. Tests that end with a Next click register the target scene beforehand.
 */
using System;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityHost;
using Xunit;

// Spine: preparation and X-ray, treatment and incision, surgery.
public class SpineTests : World
{
	/// <summary>
	/// Creates a SoundEffectHelper far off at (60, 60); several tests later assert that its
	/// AudioSource is playing after a step.
	/// </summary>
	SoundEffectHelper Sound() => Script<SoundEffectHelper>("Sound", 60, 60);

	// A tool as the scene has it: its pulse (ScaleTo, which sets scale z to 0, so no z overlap) off until the script turns it on.
	T Tool<T>(string name, float x, float y, GameObject parent = null) where T : MonoBehaviour, new()
	{
		// With a parent, the script goes on a new box under it at (x, y). Without one, it gets its
		// own object and is moved to P(x, y) afterwards.
		T tool = Script<T>(name, on: parent == null ? null : Box(name, parent, x, y));
		if (parent == null) tool.transform.position = P(x, y);
		tool.GetComponent<ScaleTo>().enabled = false;
		return tool;
	}

	// Press a tool, pass the mouse over each point (one frame each, or `hold` frames on the last), release.
	static void Sweep(GameObject tool, int hold, params Vector3[] points)
	{
		Engine.Press(tool.transform.position);
		foreach (Vector3 p in points) { Engine.Move(p); Engine.Frame(); }
		// Frame(hold) keeps the tool pressed on the last point. The marker sweep passes 0 and
		// releases right after its fifth point, while the cotton rub holds for 110 frames.
		Engine.Frame(hold);
		Engine.Release();
		// One frame after release lets the tool handle the drop before the caller's next step.
		Engine.Frame();
	}

	/// <summary>
	/// Registers the scene under its index, loads it and runs one frame so it is the current level
	/// before the scene script is added.
	/// </summary>
	void Load(string name, int index)
	{
		Engine.AddScene(name, index);
		Application.LoadLevel(index);
		Engine.Frame();
	}

	// Preparation: blanket -> mask -> cap and shirt (any order) -> two stethoscopes -> two electrodes -> X-ray -> Next.
	[Fact]
	public void PreparationThenXrayShowsNextAndNextLoadsTheNextStep()
	{
		Load("BackBoneXray", 20);
		SoundEffectHelper sound = Sound();
		BackBoneXray scene = Script<BackBoneXray>("Scene", 50, 50);
		DragBlanket blanket = Tool<DragBlanket>("Blanket", 0, -4.02f);
		DragSpinalMask mask = Tool<DragSpinalMask>("Mask", -8, -4.02f);
		DragPatientCap cap = Tool<DragPatientCap>("Cap", -1.29f, -8);
		DragPatientShirt shirt = Tool<DragPatientShirt>("Shirt", 1.08f, -8);
		// Both stethoscopes hang under one parent at x -8, so the pair comes in together when the
		// parent reaches x 0. The electrodes use the same layout.
		GameObject stethoscopes = Obj("Stethoscopes", null, -8, 0);
		DragStethoscope1 st1 = Tool<DragStethoscope1>("St1", -8, -4.4f, stethoscopes);
		DragStethoscope2 st2 = Tool<DragStethoscope2>("St2", -6, -4.4f, stethoscopes);
		GameObject electrodes = Obj("Electrodes", null, -8, 0);
		DragElectrode1 e1 = Tool<DragElectrode1>("E1", -8.7f, -4.2f, electrodes);
		DragElectrode2 e2 = Tool<DragElectrode2>("E2", -6.5f, -4.4f, electrodes);
		blanket.Mask = mask.gameObject;
		mask.Cap = cap.gameObject;
		mask.StethoScop = shirt.gameObject;
		// Cap and shirt each hold the other's worn object. The test checks that only the second of
		// the two to be dropped brings the stethoscopes.
		cap.Shirt = shirt.Shirt;
		shirt.Cap = cap.Cap;
		cap.Stethoscope = shirt.Stethoscope = stethoscopes;
		// Each stethoscope holds the other's after-pick object and game object, and both share
		// st1's Machine and Current.
		st1.StethoscopeAfterPick2 = st2.StethoscopeAfterPick;
		st2.StethoscopeAfterPick2 = st1.StethoscopeAfterPick;
		st1.Stethoscope2 = st2.gameObject;
		st2.Stethoscope2 = st1.gameObject;
		st2.Machine = st1.Machine;
		st2.Current = st1.Current;
		st1.Electrode = st2.Electrode = electrodes;
		e1.ElectrodeAfterPick2 = e2.ElectrodeAfterPick;
		e2.ElectrodeAfterPick2 = e1.ElectrodeAfterPick;
		// Copies e1's scene objects into e2's fields by name, so both electrodes act on one clock,
		// background, machine, X-ray and Next button.
		foreach (string f in new[] { "Clock", "Background", "Machine", "Xray", "XrayPointer", "NextButton", "BaloonParticle" })
			Set(e2, f, Field<GameObject>(e1, f));
		foreach (GameObject o in new[] { blanket.Pointer, blanket.BlanketAfterPick, mask.Pointer, mask.Mask, cap.Pointer, cap.Cap,
			shirt.Pointer, shirt.Shirt, shirt.ShirtAfterPick, st1.Pointer, st1.StethoscopeAfterPick, st2.Pointer,
			st2.StethoscopeAfterPick, e1.Pointer, e1.ElectrodeAfterPick, e2.Pointer, e2.ElectrodeAfterPick, e1.Xray, e1.XrayPointer })
			o.SetActive(false);
		// The background starts at alpha 0; the X-ray step raises it above 0.5.
		e1.Background.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		Engine.Frame();
		// After the first frame the event "Level_2_9_1" has been sent and Game.isScene is true.
		Assert.Contains("Level_2_9_1", Engine.events);
		Assert.True(Game.isScene);

		// A blanket dropped away from its pointer goes back and nothing advances.
		Engine.Drag(blanket.gameObject, P(3, 2));
		// The missed blanket returns to (0, -4.02) and the mask stays at x -8.
		Engine.Run(0.5f);
		Assert.Equal(0f, blanket.transform.position.x, 2);
		Assert.Equal(-4.02f, blanket.transform.position.y, 2);
		Assert.False(blanket.Pointer.activeSelf);
		Assert.False(blanket.BlanketAfterPick.activeSelf);
		Assert.Equal(-8f, mask.transform.position.x, 2);

		// A drop at (0, -0.29) lays the blanket. 1.6 s later the mask has come to x 0.
		Engine.Drag(blanket.gameObject, P(0, -0.29f));
		Engine.Run(1.6f);
		Assert.True(blanket.BlanketAfterPick.activeSelf);
		Assert.Equal(0f, mask.transform.position.x, 2);

		// Once the mask is on, both the cap and the shirt rise to y -4.02.
		Engine.Drag(mask.gameObject, P(-0.55f, 1.46f));
		Engine.Run(1.6f);
		Assert.True(mask.Mask.activeSelf);
		Assert.Equal(-4.02f, cap.transform.position.y, 2);
		Assert.Equal(-4.02f, shirt.transform.position.y, 2);
		Assert.True(sound.GetComponent<AudioSource>().playing);

		// Shirt first, then cap: only the second brings the stethoscopes in.
		Engine.Drag(shirt.gameObject, P(0, -0.12f));
		// With only the shirt on, the stethoscope pair stays at x -8.
		Engine.Run(0.8f);
		Assert.True(shirt.Shirt.activeSelf);
		Assert.Equal(-8f, stethoscopes.transform.position.x, 2);
		Engine.Drag(cap.gameObject, P(0, 2.4f));
		Engine.Run(1f);
		Assert.True(cap.Cap.activeSelf);
		Assert.False(cap.Head.activeSelf);
		Assert.Equal(0f, stethoscopes.transform.position.x, 2);

		// A stethoscope let go before its place goes back at its own size.
		foreach (GameObject s in new[] { st1.gameObject, st2.gameObject })
		{
			// Each stethoscope is dropped at (3, -4), away from its spot, and 0.5 s later its x
			// scale is back to 1.
			Engine.Drag(s, P(3, -4));
			Engine.Run(0.5f);
			Assert.Equal(1f, s.transform.localScale.x, 2);
		}
		// st1 alone leaves the machine off-screen beyond x 900. st2 then brings it to x -1.93. 3.5
		// s later the current is at x 7.13, the machine at x -4.85 and the electrodes at x 0.
		Engine.Drag(st1.gameObject, P(-0.19f, -0.87f));
		Engine.Run(1.5f);
		Assert.True(st1.Machine.transform.position.x > 900);
		Engine.Drag(st2.gameObject, P(0.67f, -0.79f));
		Engine.Run(1.2f);
		Assert.Equal(-1.93f, st1.Machine.transform.position.x, 2);
		Engine.Run(3.5f);
		Assert.Equal(7.13f, st1.Current.transform.position.x, 2);
		Assert.Equal(-4.85f, st1.Machine.transform.position.x, 2);
		Assert.Equal(0f, electrodes.transform.position.x, 2);

		// The electrodes go in the reverse order of the stethoscopes. e2 first shows no X-ray. e1
		// second starts it and lifts the background alpha, then the X-ray pointer, balloons and
		// Next at x 2.47 appear as the clock goes off.
		Engine.Drag(e2.gameObject, P(0.67f, -0.79f));
		Engine.Run(1f);
		Assert.False(e1.Xray.activeSelf);
		Engine.Drag(e1.gameObject, P(-0.19f, -0.87f));
		Engine.Run(1.2f);
		Assert.True(e1.Xray.activeSelf);
		Assert.True(e1.Background.GetComponent<tk2dSprite>().color.a > 0.5f);
		Engine.Run(1.5f);
		Assert.True(e1.XrayPointer.activeSelf);
		Assert.False(e1.Clock.activeSelf);
		Assert.True(e1.BaloonParticle.activeSelf);
		Assert.Equal(2.47f, e1.NextButton.transform.position.x, 2);

		// onNextClick is expected to load level 21.
		Click(scene.gameObject, "onNextClick");
		Assert.Equal(21, Application.loadedLevel);
		NoErrors();
	}

	// Treatment: caps -> cotton dipped and rubbed -> injection filled and given -> 5 marker lines -> cut -> 2 retractors, zoom -> Next.
	[Fact]
	public void TreatmentAndIncisionOpenTheSkinThenNextLoadsTheNextStep()
	{
		Load("BackTreatment", 21);
		Sound();
		BackTreatment scene = Script<BackTreatment>("Scene", 50, 50);
		// The picker and injection colliders start off. A drag before OnBottleCapClick leaves the
		// picker at x 1.8 with the cotton still there.
		DragSpinalPicker picker = Tool<DragSpinalPicker>("Picker", 1.8f, -4.2f);
		DragSpinalInjection injection = Tool<DragSpinalInjection>("Injection", 1.16f, 8);
		DragSpinalMarker marker = Tool<DragSpinalMarker>("Marker", 0, -8);
		DragSpinalScalpel scalpel = Tool<DragSpinalScalpel>("Scalpel", 0, -8);
		DragRetractor retractor = Tool<DragRetractor>("Retractor", 0, -8);
		scene.Plucker = picker.gameObject;
		scene.Injection = picker.Injection = injection.gameObject;
		picker.GetComponent<BoxCollider>().enabled = false;
		injection.GetComponent<BoxCollider>().enabled = false;
		picker.Cotton.transform.position = P(3, -1);
		picker.Bottle.transform.position = P(-2, -1);
		injection.CottonEffect = picker.CottonEffect;
		picker.CottonEffect.transform.position = P(0, 1.5f);
		picker.CottonEffect.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		// One child under Pbar is the bar the rub fills to y scale 1.
		Kids(picker.Pbar, 1);
		injection.Bottle.transform.position = P(-2.5f, 0);
		// The filler starts empty. It fills to y scale 1 at the bottle and empties to 0 over the
		// rubbed spot.
		injection.Filler.transform.localScale = P(1, 0, 1);
		injection.InjectionBody = Box("Body", injection.gameObject, 1.16f, 8);
		injection.Marker = marker.gameObject;
		marker.MarkerAfterPick = Box("MarkerTip", marker.gameObject, 0, -8, false);
		// Five marker lines at alpha 0. The sweep from x -2 to 2 along y -0.5 brings every line to
		// alpha 1.
		GameObject[] lines = Kids(marker.MarkerLine, 5, -2, -0.5f, 1);
		foreach (GameObject l in lines) Parts(l).GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
		marker.Scalpel = scalpel.gameObject;
		scalpel.Marker = marker.MarkerLine;
		Kids(scalpel.Wounds, 1, -2, -0.5f);
		scalpel.Retractor = retractor.gameObject;
		// The retractor zooms a tk2dCamera added to its tk2dCam object, above 1.5 and then back to
		// 1.
		retractor.tk2dCam.AddComponent<tk2dCamera>();
		foreach (GameObject o in new[] { picker.PickerWithCotton, picker.PickerWithMedic, picker.Pointer, picker.HandPointer, picker.Pbar,
			injection.InjectionAfterPick, injection.Pointer, marker.pointer, scalpel.ScalpelAfterPick, scalpel.ScalpelinWound,
			scalpel.pointer, retractor.Pointer, retractor.Retracter1, retractor.Retracter2 })
			o.SetActive(false);
		Engine.Frame();
		Assert.Contains("Level_2_9_2", Engine.events);

		// The picker cannot be taken before the bottle's cap is off.
		Engine.Drag(picker.gameObject, picker.Cotton.transform.position);
		Assert.Equal(1.8f, picker.transform.position.x, 2);
		Assert.True(picker.Cotton.activeSelf);
		Click(scene.gameObject, "OnBottleCapClick");
		Assert.False(scene.BottleCap.activeSelf);

		Engine.Drag(picker.gameObject, picker.Cotton.transform.position);
		Assert.False(picker.Cotton.activeSelf);
		Assert.True(picker.PickerWithCotton.activeSelf);
		Engine.Run(0.5f);
		Engine.Drag(picker.gameObject, picker.Bottle.transform.position);
		Engine.Run(4.5f);
		Assert.True(picker.PickerWithMedic.activeSelf);
		Assert.Equal(-9f, picker.Bottle.transform.position.y, 2);
		// The picker is held 110 frames over CottonEffect. 1.5 s later the alpha is above 1, the
		// bar is full, Detol sits at y -2 and the injection has come down to y 2.48.
		Sweep(picker.gameObject, 110, picker.CottonEffect.transform.position);
		Engine.Run(1.5f);
		Assert.True(Alpha(picker.CottonEffect) > 1f);
		Assert.Equal(1f, picker.Pbar.transform.GetChild(0).localScale.y, 1);
		Assert.Equal(-2f, picker.Detol.transform.position.y, 2);
		Assert.Equal(2.48f, injection.transform.position.y, 2);

		// The injection's bottle cap is clicked before filling. 4 s at the bottle fill it and
		// bring it to x 0.
		Click(scene.gameObject, "OnInjectionBottleCapClick");
		Engine.Drag(injection.gameObject, injection.Bottle.transform.position);
		Engine.Run(4f);
		Assert.Equal(1f, injection.Filler.transform.localScale.y);
		Assert.Equal(0f, injection.transform.position.x, 2);
		// Injecting over the rubbed spot empties the filler, fades CottonEffect below 0.1 and
		// turns its collider off. The marker then rises to y -4.
		Engine.Drag(injection.gameObject, picker.CottonEffect.transform.position);
		Engine.Run(3.5f);
		Assert.Equal(0f, injection.Filler.transform.localScale.y, 2);
		Assert.True(Alpha(picker.CottonEffect) < 0.1f);
		Assert.False(picker.CottonEffect.GetComponent<BoxCollider>().enabled);
		Assert.Equal(-4f, marker.transform.position.y, 2);

		// After the sweep all lines reach alpha 1, the marker leaves to x -8 and the scalpel rises
		// to y -4.2.
		Sweep(marker.gameObject, 0, P(-2, -0.5f), P(-1, -0.5f), P(0, -0.5f), P(1, -0.5f), P(2, -0.5f));
		Engine.Run(0.5f);
		Assert.All(lines, l => Assert.Equal(1f, Alpha(l)));
		Assert.Equal(-8f, marker.transform.position.x, 2);
		Assert.Equal(-4.2f, scalpel.transform.position.y, 2);

		// One drop at the first line's start is the cut. 3 s later the scalpel shows in the wound,
		// every line is off and the retractor is at y -4.
		Engine.Drag(scalpel.gameObject, P(-2, -0.5f));
		Engine.Run(3f);
		Assert.True(scalpel.ScalpelinWound.activeSelf);
		Assert.All(lines, l => Assert.False(l.activeSelf));
		Assert.Equal(-4f, retractor.transform.position.y, 2);

		// Two drops at different spots show Retracter1, then Retracter2. The zoom peaks above 1.5,
		// and 8 s later it is back near 1, with Retracter1 at x 1.76 and Next at x 2.47.
		Engine.Drag(retractor.gameObject, P(0.33f, -0.69f));
		Assert.True(retractor.Retracter1.activeSelf);
		Engine.Run(1.2f);
		Engine.Drag(retractor.gameObject, P(-0.42f, -0.66f));
		Assert.True(retractor.Retracter2.activeSelf);
		Engine.Run(2.5f);
		Assert.True(retractor.tk2dCam.GetComponent<tk2dCamera>().ZoomFactor > 1.5f);
		Engine.Run(8f);
		Assert.Equal(1.76f, retractor.Retracter1.transform.position.x, 2);
		Assert.Equal(1f, retractor.tk2dCam.GetComponent<tk2dCamera>().ZoomFactor, 1);
		Assert.False(retractor.Clock.activeSelf);
		Assert.True(retractor.BaloonParticle.activeSelf);
		Assert.Equal(2.47f, retractor.NextButton.transform.position.x, 2);

		// onNextClick is expected to load level 22.
		Click(scene.gameObject, "onNextClick");
		Assert.Equal(22, Application.loadedLevel);
		NoErrors();
	}

	// Surgery: bones to tray -> clamp -> tongs -> fusion bone -> 6 wrench turns -> retractors -> pin -> bandage -> Next -> "Last".
	[Fact]
	public void SurgeryFusesTheBonesStitchesAndNextSavesTheLevel()
	{
		// "Last" is registered before level 22 loads, so the final Next can switch to it by name.
		Engine.AddScene("Last", 30);
		Load("BackBoneSurgery", 22);
		Sound();
		BackBoneSurgery scene = Script<BackBoneSurgery>("Scene", 50, 50);
		DragBonePicker picker = Tool<DragBonePicker>("Picker", 0, -4.02f);
		DragClamp clamp = Tool<DragClamp>("Clamp", 0, -8);
		DragTongs tongs = Tool<DragTongs>("Tongs", 0, -8);
		DragFusionBone fusion = Tool<DragFusionBone>("Fusion", 0, -8);
		DragWrench wrench = Tool<DragWrench>("Wrench", 0, -8);
		DragPin pin = Tool<DragPin>("Pin", 0, -8);
		DragSpinalBandage bandage = Tool<DragSpinalBandage>("Bandage", 0, -8);
		picker.PickerAfterPick = Box("PickerTip", picker.gameObject, 0, -4.02f, false);
		GameObject[] bones = Kids(picker.Bones, 4, -3, 2.5f);
		picker.Retracter = clamp.gameObject;
		// The tongs and the wrench share the picker's tray.
		tongs.Tray = wrench.Tray = picker.Tray;
		picker.Tray.GetComponent<BoxCollider>().enabled = false;
		clamp.Tongs = tongs.gameObject;
		tongs.BoneToExtract = clamp.BoneToEXtract;
		clamp.BoneToEXtract.transform.position = P(0, 1);
		tongs.FusionBone = fusion.gameObject;
		fusion.FusionBone.transform.position = P(0, 1);
		fusion.Clamp = clamp.gameObject;
		fusion.Wrench = wrench.gameObject;
		// Six placed screws and six tightened ones. The wrench must start at the first screw: a
		// drop on screws[1] first is rejected.
		GameObject[] screws = Kids(wrench.ScrewAfterPlacing, 6, -4, 2.5f, 1.6f);
		Kids(wrench.ScrewAfterTightening, 6, -4, 3, 1.6f);
		wrench.Retracter1 = scene.Retracter1;
		// Both retractor buttons start disabled. The sixth turn enables Retracter1, and clicking
		// it enables Retracter2.
		scene.Retracter1.AddComponent<tk2dButton>().enabled = false;
		scene.Retracter2.AddComponent<tk2dButton>().enabled = false;
		Kids(scene.woundanim, 5);
		scene.Pin = pin.gameObject;
		pin.WoundPart.transform.position = P(0, 3);
		pin.Bandage = bandage.gameObject;
		bandage.WoundPart.transform.position = P(1, 3);
		bandage.BandageApply.transform.position = P(0, 0);
		GameObject next = Obj("NextButton");
		next.AddComponent<tk2dButton>();
		foreach (GameObject o in new[] { picker.PickerWithBone, picker.BoneInTray, clamp.Pointer, clamp.ClampAfterPick, tongs.Pointer,
			tongs.TongsAfterPick, tongs.TongsWithBone, fusion.Pointer, fusion.FusionBone, wrench.Pointer, wrench.WrenchAfterPick,
			scene.pointer, scene.Backview2, scene.woundanim, scene.Wound2, pin.Pointer, pin.PinAfterPick, bandage.Pointer, bandage.BandageAfterPick })
			o.SetActive(false);
		// GameLevel is 8 before the first frame. Next then saves 9, sets NextLevel to 1 and
		// switches to "Last".
		PlayerPrefs.SetInt("GameLevel", 8);
		Engine.Frame();
		Assert.Contains("Level_2_9_3", Engine.events);

		// Each drop hides its bone, and 1.9 s lets the picker come back before the next bone.
		foreach (GameObject bone in bones)
		{
			Engine.Drag(picker.gameObject, bone.transform.position);
			Assert.False(bone.activeSelf);
			Engine.Run(1.9f);
		}
		// The clamp arrives at y -4.3. A drop at (0, 1) lifts the upper bone to y -0.6 and brings
		// the tongs to y -4.
		Assert.Equal(-4.3f, clamp.transform.position.y, 2);
		Engine.Drag(clamp.gameObject, P(0, 1));
		Engine.Run(2.2f);
		Assert.Equal(-0.6f, clamp.UpperBone.transform.position.y, 2);
		Assert.Equal(-4f, tongs.transform.position.y, 2);
		// The tongs take the bone to extract. The fusion bone then goes in at (0, 1), and 2 s
		// later the clamp has left to x -8 and the wrench is at y -4.
		Engine.Drag(tongs.gameObject, P(0, 1));
		Assert.False(clamp.BoneToEXtract.activeSelf);
		Assert.True(tongs.TongsWithBone.activeSelf);
		Engine.Run(3f);
		Assert.Equal(-4f, fusion.transform.position.y, 2);
		Engine.Drag(fusion.gameObject, P(0, 1));
		Assert.True(fusion.FusionBone.activeSelf);
		Engine.Run(2f);
		Assert.Equal(-8f, clamp.transform.position.x, 2);
		Assert.Equal(-4f, wrench.transform.position.y, 2);

		// The wrench turned on the wrong screw goes back and nothing advances.
		Engine.Drag(wrench.gameObject, screws[1].transform.position);
		// The rejected wrench returns to y -4.02, not the y -4 it arrived at, and its turning
		// sprite stays off.
		Engine.Run(0.5f);
		Assert.Equal(-4.02f, wrench.transform.position.y, 2);
		Assert.False(wrench.WrenchAfterPick.activeSelf);

		// In order, each screw shows the turning wrench, with 2 s per turn. Afterwards
		// Retracter1's button is enabled and the pointer shows.
		foreach (GameObject screw in screws)
		{
			Engine.Drag(wrench.gameObject, screw.transform.position);
			Assert.True(wrench.WrenchAfterPick.activeSelf);
			Engine.Run(2f);
		}
		Assert.True(scene.Retracter1.GetComponent<tk2dButton>().enabled);
		Assert.True(wrench.Pointer.activeSelf);

		// Retractor clicks in order. 2.5 s after the second, the rods are off, the second wound
		// shows, woundanim's last child is off and the pin is at y -4.
		Click(scene.gameObject, "OnRetracter1Click");
		Engine.Run(1.2f);
		Assert.True(scene.Retracter2.GetComponent<tk2dButton>().enabled);
		Click(scene.gameObject, "OnRetracter2Click");
		Engine.Run(2.5f);
		Assert.False(scene.Rods.activeSelf);
		Assert.True(scene.Wound2.activeSelf);
		Assert.False(scene.woundanim.transform.GetChild(4).gameObject.activeSelf);
		Assert.Equal(-4f, pin.transform.position.y, 2);

		// The pin stitches for 9 s, then the bandage goes to (1, 3). There its apply overlay grows
		// to y scale 1, the clock goes off and Next comes to x 2.47.
		Engine.Drag(pin.gameObject, P(0, 3));
		Engine.Run(9f);
		Assert.True(pin.WoundStitchAnim.activeSelf);
		Assert.Equal(-4f, bandage.transform.position.y, 2);
		Engine.Drag(bandage.gameObject, P(1, 3));
		Engine.Run(4f);
		Assert.Equal(1f, bandage.BandageApply.transform.localScale.y, 2);
		Assert.False(bandage.Clock.activeSelf);
		Assert.Equal(2.47f, bandage.NextButton.transform.position.x, 2);

		Click(scene.gameObject, "onNextClick", next);
		Assert.Equal(9, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal(1, Game.NextLevel);
		Assert.Equal("Last", SceneManager.GetActiveScene().name);
		NoErrors();
	}

	// Fixation: drill 2 holes -> 2 rods -> 6 screws -> 6 turns -> clamp in; rib picker closes the rib -> stapler -> Next in.
	[Fact]
	public void HolesRodsScrewsAndTurnsBringTheClampThenRibStapledShowsNext()
	{
		Sound();
		DragSpinalDrill drill = Tool<DragSpinalDrill>("Drill", 0, -4.13f);
		DragSpinalRod rod = Tool<DragSpinalRod>("Rod", 0, -8);
		DragSpinalScrew screw = Tool<DragSpinalScrew>("Screw", 0, -8);
		DragSpinalScrewDriver driver = Tool<DragSpinalScrewDriver>("Driver", 0, -8);
		DragRibPicker ribPicker = Tool<DragRibPicker>("RibPicker", 6, -4.3f);
		DragSpinalStapler stapler = Tool<DragSpinalStapler>("Stapler", 0, -8);
		Box("Bit", drill.gameObject, 0, -4.13f, false);
		GameObject[] holes = Kids(drill.Holes, 2, -1, 1);
		// Holes start at scale 0, and each drill drop grows its hole to 1 within 2.3 s.
		foreach (GameObject h in holes) h.transform.localScale = P(0, 0, 1);
		drill.Rod = rod.gameObject;
		rod.Hole1 = holes[0];
		rod.Hole2 = holes[1];
		rod.Holes = drill.Holes;
		rod.Screw = screw.gameObject;
		GameObject[] placed = Kids(screw.ScrewAfterPlacing, 6, -2.5f, -1, 1);
		screw.ScrewDriver = driver.gameObject;
		driver.ScrewAfterPlacing = screw.ScrewAfterPlacing;
		driver.ScrewDriverAfterPick = Box("Tip", driver.gameObject, 0, -8, false);
		// The tightened screws start inactive. Each driver turn hides a placed screw and shows the
		// matching tightened one.
		GameObject[] tight = Kids(driver.ScrewAfterTightening, 6, 1000, 500, 2, false);
		driver.Tray.GetComponent<BoxCollider>().enabled = false;
		ribPicker.Rib.transform.position = P(0, 1);
		ribPicker.Stapler = stapler.gameObject;
		stapler.Rib = ribPicker.Rib;
		Kids(stapler.pins, 3, 1000, 510, 2, false);
		foreach (GameObject o in new[] { drill.Pointer, rod.gameObject, rod.Pointer1, rod.Rod1, rod.Rod2, screw.Pointer, screw.ScrewAfterPick,
			driver.Pointer, driver.ScrewDriverAnim, ribPicker.Pointer, ribPicker.RetracterAfterPick, ribPicker.Ribs, stapler.Pointer, stapler.StaplerAnim })
			o.SetActive(false);
		Engine.Frame();

		foreach (GameObject h in holes)
		{
			Engine.Drag(drill.gameObject, h.transform.position);
			Engine.Run(2.3f);
			Assert.Equal(1f, h.transform.localScale.x, 2);
		}
		Engine.Run(0.5f);
		// The drill is destroyed, and the rod, deactivated during setup, is active at y -4.
		Assert.True(drill == null);
		Assert.True(rod.gameObject.activeSelf);
		Assert.Equal(-4f, rod.transform.position.y, 2);

		// A rod drop on each hole shows Rod1, then Rod2. After both, the holes are off and the
		// screw is at y -4.
		Engine.Drag(rod.gameObject, holes[0].transform.position);
		Engine.Run(0.9f);
		Assert.True(rod.Rod1.activeSelf);
		Engine.Drag(rod.gameObject, holes[1].transform.position);
		Engine.Run(0.9f);
		Assert.True(rod.Rod2.activeSelf);
		Assert.All(holes, h => Assert.False(h.activeSelf));
		Assert.Equal(-4f, screw.transform.position.y, 2);

		for (int i = 0; i < 6; i++)
		{
			Engine.Drag(screw.gameObject, placed[i].transform.position);
			Engine.Run(1.2f);
			// count runs one ahead of the drops: after drop i it is i + 2, capped at 6, so it
			// reads 2, 3, 4, 5, 6, 6.
			Assert.Equal(Math.Min(i + 2, 6), Field<int>(screw, "count"));
		}
		Assert.Equal(-4f, driver.transform.position.y, 2);

		for (int i = 0; i < 6; i++)
		{
			Engine.Drag(driver.gameObject, placed[i].transform.position);
			Assert.True(driver.ScrewDriverAnim.activeSelf);
			Engine.Run(3.5f);
			Assert.False(placed[i].activeSelf);
			Assert.True(tight[i].activeSelf);
		}
		Engine.Run(0.5f);
		// After the sixth turn the upper bone is rotated to 2 degrees about z and the clamp has
		// risen to y -4.
		Assert.Equal(2f, driver.UpperBone.transform.rotation.eulerAngles.z, 1);
		Assert.Equal(-4f, driver.Clamp.transform.position.y, 2);

		// The rib picker at (0, 1) shows Ribs and hides Riobs, and the stapler rises to y -4.3.
		// Stapling shows pin child 2 after 1 s, then balloons and Next 3 s later.
		Engine.Drag(ribPicker.gameObject, P(0, 1));
		Engine.Run(1.8f);
		Assert.True(ribPicker.Ribs.activeSelf);
		Assert.False(ribPicker.Riobs.activeSelf);
		Assert.Equal(-4.3f, stapler.transform.position.y, 2);
		Engine.Drag(stapler.gameObject, ribPicker.Rib.transform.position);
		Engine.Run(1f);
		Assert.True(stapler.pins.transform.GetChild(2).gameObject.activeSelf);
		Engine.Run(3f);
		Assert.True(stapler.BaloonParticle.activeSelf);
		Assert.Equal(2.47f, stapler.NextButton.transform.position.x, 2);
		NoErrors();
	}

	// Stitching scene: retractor 1 then 2 -> wound -> pin in; the pin (out of the surgery scene) stitches -> bandage in; Next -> "SmilyFace".
	[Fact]
	public void StitchingSceneRetractorsThenPinAndNextLoadsSmilyFace()
	{
		Engine.AddScene("SmilyFace", 25);
		Load("SpinalStitchingScene", 24);
		Sound();
		SpinalStitchingScene scene = Script<SpinalStitchingScene>("Scene", 50, 50);
		DragPin pin = Tool<DragPin>("Pin", 0, -8);
		scene.Retracter1.AddComponent<tk2dButton>();
		scene.Retracter2.AddComponent<tk2dButton>().enabled = false;
		scene.Pin = pin.gameObject;
		pin.WoundPart.transform.position = P(0, 3);
		foreach (GameObject o in new[] { scene.pointer, scene.woundanim, scene.Wound2, pin.Pointer, pin.PinAfterPick, pin.WoundAnim, pin.WoundStitchAnim })
			o.SetActive(false);
		Engine.Frame();
		// This scene leaves Game.isScene false, and its pointer starts over Retracter1.
		Assert.False(Game.isScene);
		Assert.True(scene.pointer.activeSelf);
		Assert.Equal(scene.Retracter1.transform.position.x, scene.pointer.transform.position.x);

		// After Retracter1's click, Retracter2's button is enabled and the pointer has moved to
		// its x. The second click turns on the wound sound and Wound2 and brings the pin to y -4.
		Click(scene.gameObject, "OnRetracter1Click");
		Engine.Run(1.1f);
		Assert.True(scene.Retracter2.GetComponent<tk2dButton>().enabled);
		Assert.Equal(scene.Retracter2.transform.position.x, scene.pointer.transform.position.x);
		Click(scene.gameObject, "OnRetracter2Click");
		Engine.Run(1f);
		Assert.True(scene.woundanim.GetComponent<AudioSource>().enabled);
		Assert.True(scene.Wound2.activeSelf);
		Assert.Equal(-4f, pin.transform.position.y, 2);

		// 0.6 s after the drop at (0, 3) the pin is above y 4. After 8.5 s more the stitch
		// animation shows and the bandage is at y -4.
		Engine.Drag(pin.gameObject, P(0, 3));
		Engine.Run(0.6f);
		Assert.True(pin.transform.position.y > 4f);
		Engine.Run(8.5f);
		Assert.True(pin.WoundStitchAnim.activeSelf);
		Assert.Equal(-4f, pin.Bandage.transform.position.y, 2);

		// onnextbuttonclick switches to "SmilyFace", registered at index 25.
		Click(scene.gameObject, "onnextbuttonclick");
		Assert.Equal("SmilyFace", SceneManager.GetActiveScene().name);
		NoErrors();
	}

	// Electrodes the other way round: the second one (DragElectrode2) takes the X-ray through its pulsing pointer,
	// which asks again and again for the same 2 s machine move; the move still ends (as in iTween) and brings Next.
	[Fact]
	public void ElectrodeTwoLastStillEndsTheXrayWithNext()
	{
		Sound();
		// No scene script is added here, so isScene is set to true before the first frame, as
		// BackBoneXray leaves it in the preparation test.
		Game.isScene = true;
		DragElectrode1 e1 = Tool<DragElectrode1>("E1", -0.7f, -4.2f);
		DragElectrode2 e2 = Tool<DragElectrode2>("E2", 1.5f, -4.4f);
		e1.ElectrodeAfterPick2 = e2.ElectrodeAfterPick;
		e2.ElectrodeAfterPick2 = e1.ElectrodeAfterPick;
		// The shared objects are copied the other way round, from e2 into e1, because e2 is the
		// electrode that finishes here.
		foreach (string f in new[] { "Clock", "Background", "Machine", "Xray", "XrayPointer", "NextButton", "BaloonParticle" })
			Set(e1, f, Field<GameObject>(e2, f));
		foreach (GameObject o in new[] { e1.Pointer, e1.ElectrodeAfterPick, e2.Pointer, e2.ElectrodeAfterPick, e2.Xray, e2.XrayPointer })
			o.SetActive(false);
		Engine.Frame();

		// e1 goes first; 0.5 s later e2 is dropped, and within 2 s the X-ray and its pointer are
		// showing.
		Engine.Drag(e1.gameObject, P(-0.19f, -0.87f));
		Engine.Run(0.5f);
		Engine.Drag(e2.gameObject, P(0.67f, -0.79f));
		Engine.Run(2f);
		Assert.True(e2.Xray.activeSelf);
		Assert.True(e2.XrayPointer.activeSelf);
		Engine.Run(2.5f);
		Assert.False(e2.Clock.activeSelf);
		Assert.False(e2.Background.activeSelf);
		Assert.True(e2.BaloonParticle.activeSelf);
		Assert.Equal(2.47f, e2.NextButton.transform.position.x, 2);
		Engine.Run(1f);
		// 1 s after Next appears, the electrode has left to x -8, and Game.isXrayDone is still
		// false.
		Assert.Equal(-8f, e2.transform.position.x, 1);
		Assert.False(Game.isXrayDone);
		NoErrors();
	}

	[Fact]
	public void ZoomCameraZoomsInToItsMaximumAndBackOut()
	{
		// ZoomCamera drives the ZoomFactor of the tk2dCamera on its own object.
		ZoomCamera zoom = Script<ZoomCamera>("Camera");
		tk2dCamera camera = zoom.gameObject.AddComponent<tk2dCamera>();
		zoom.maxZoom = 1.5f;
		zoom.zooming_Rate = 0.1f;
		// Three frames with no zoom direction set leave the factor at 1.
		Engine.Frame(3);
		Assert.Equal(1f, camera.ZoomFactor);

		// Ten frames of zoomIn at rate 0.1 must reach maxZoom 1.5; the 1.61 bound allows one 0.1
		// step past it. Ten frames of zoomOut then bring the factor back to 1.
		zoom.Zooming = Zoom.zoomIn;
		Engine.Frame(10);
		Assert.InRange(camera.ZoomFactor, 1.5f, 1.61f);
		zoom.Zooming = Zoom.zoomOut;
		Engine.Frame(10);
		Assert.Equal(1f, camera.ZoomFactor, 3);
		NoErrors();
	}
}
