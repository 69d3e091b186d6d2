/*
 * Exercises the neck steps: the X-ray camera, the stitching scene's two retractors, the drag tools
 * from scalpel through pipe, the collar, the injection with its dropper, and the bandage with its
 * clips. Each test wires the scripts' GameObject fields by hand and hides what must start hidden.
 * It then runs one Engine.Frame so that the scripts start before any drag or tap. A drop away from
 * a tool's pointer sends the tool back, while a drop on it moves the chain on, which the tests
 * read through positions, active flags and destroyed tools. The last test checks how Next raises
 * GameLevel and NextLevel for the second patient.
 */
using UnityEngine;
using UnityHost;
using Xunit;

// Neck 1: X-ray, neck 2-3: surgery, neck 4: stitching.
public class NeckTests : World
{
	/// <summary>
	/// Builds an XrayScene whose Characters hold two hidden patients; the test expects the one at
	/// index Game.characterID to be shown.
	/// </summary>
	XrayScene Xray()
	{
		XrayScene scene = Script<XrayScene>("Scene", 50, 50);
		Kids(scene.Characters, 2, 100, 0, 2, false);
		return scene;
	}

	[Fact]
	public void CameraOntoItsPointerTakesTheXrayAndLoadsTheMiniGame()
	{
		Engine.AddScene("NeckXray", 9);
		Engine.AddScene("MiniGame", 10);
		Engine.AddScene("LevelSelection", 2);
		Application.LoadLevel(9);
		Engine.Frame();
		// characterID is set after the load but before the scene script is made, so patient 1 is
		// the one shown.
		Game.characterID = 1;
		XrayScene scene = Xray();
		// The camera starts at (2.59, -3.59), which is where it must return after a miss, and its
		// pointer is placed at (2, 0).
		DragCamera camera = Script<DragCamera>("XrayCamera", 2.59f, -3.59f);
		Child(camera.gameObject, "Lens");
		camera.Pointer.transform.position = new Vector3(2, 0, 0);
		camera.Pointer.SetActive(false);
		Engine.Frame();
		Assert.Contains("Level_2_16_1", Engine.events);
		Assert.True(scene.Characters.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(scene.Characters.transform.GetChild(0).gameObject.activeSelf);

		// Let go away from the pointer: the camera goes back and no picture is taken.
		Engine.Drag(camera.gameObject, new Vector3(-3, 0, 0));
		Engine.Run(1.2f);
		Assert.Equal(new Vector3(2.59f, -3.59f, 0), camera.transform.position);
		Assert.False(camera.Pointer.activeSelf);
		Assert.Equal(9, Application.loadedLevel);

		// Dropped on the pointer, the camera snaps at once to (2.15, -0.28), but MiniGame loads
		// only after a further 1 s.
		Engine.Drag(camera.gameObject, new Vector3(2, 0, 0));
		Assert.Equal(new Vector3(2.15f, -0.28f, 0), camera.transform.position);
		Assert.Equal(9, Application.loadedLevel);
		Engine.Run(1f);
		Assert.Equal("MiniGame", ActiveScene().name);

		Application.LoadLevel(9);
		Engine.Frame();
		// Xray() is called again after each reload to get a new scene object. Back then leads to
		// the map (2), and Next leads to scene 10.
		Click(Xray().gameObject, "onBackClick");
		Assert.Equal(2, Application.loadedLevel);
		Application.LoadLevel(9);
		Engine.Frame();
		Click(Xray().gameObject, "onNextClick");
		Assert.Equal(10, Application.loadedLevel);
		NoErrors();
	}

	static UnityEngine.SceneManagement.Scene ActiveScene() => UnityEngine.SceneManagement.SceneManager.GetActiveScene();

	[Fact]
	public void RetractorOneThenTwoBringsThePinAndNextRaisesTheLevel()
	{
		Engine.AddScene("NeckStitching", 12);
		Engine.AddScene("Last", 30);
		Application.LoadLevel(12);
		Engine.Frame();
		// GameLevel 3 is below patient 0's value, so Next is expected to raise it to 6.
		PlayerPrefs.SetInt("GameLevel", 3);
		NeckStitchingScene scene = Script<NeckStitchingScene>("Scene", 50, 50);
		// Retractor 1 sits at x -2 and retractor 2 at x 2. The second one's button starts disabled
		// so that the order of taps can be checked.
		scene.Retracter1.transform.position = new Vector3(-2, 1, 0);
		scene.Retracter2.transform.position = new Vector3(2, 1, 0);
		tk2dButton second = scene.Retracter2.AddComponent<tk2dButton>();
		second.enabled = false;
		Kids(scene.Characters, 2, 100, 0, 2, false);
		scene.pointer.SetActive(false);
		scene.woundanim.GetComponent<Animator>().enabled = false;
		Engine.Frame();
		Assert.Contains("Level_2_6_4", Engine.events);
		Assert.True(scene.Characters.transform.GetChild(0).gameObject.activeSelf);
		// On start the pointer marks retractor 1 at x -2.
		Assert.True(scene.pointer.activeSelf);
		Assert.Equal(-2f, scene.pointer.transform.position.x, 2);

		// Tapping retractor 1 hides the pointer. After 1 s it has slid from -2 to -6, and only
		// then is retractor 2's button enabled and the pointer moved to x 2.
		Click(scene.gameObject, "OnRetracter1Click");
		Assert.False(scene.pointer.activeSelf);
		Assert.False(second.enabled);
		Engine.Run(1f);
		Assert.Equal(-6f, scene.Retracter1.transform.position.x, 2);
		Assert.True(second.enabled);
		Assert.True(scene.pointer.activeSelf);
		Assert.Equal(2f, scene.pointer.transform.position.x, 2);

		// Retractor 2 slides from 2 to 6, the pin comes to x 0, the wound animator is switched on
		// and the pointer stays hidden.
		Click(scene.gameObject, "OnRetracter2Click");
		Engine.Run(1f);
		Assert.Equal(6f, scene.Retracter2.transform.position.x, 2);
		Assert.Equal(0f, scene.Pin.transform.position.x, 2);
		Assert.True(scene.woundanim.GetComponent<Animator>().enabled);
		Assert.False(scene.pointer.activeSelf);

		GameObject next = Box("Next");
		tk2dButton button = next.AddComponent<tk2dButton>();
		// Next disables its own button, raises GameLevel from 3 to 6, sets NextLevel 1 and loads
		// scene 30.
		Click(scene.gameObject, "onNextClick", next);
		Assert.False(button.enabled);
		Assert.Equal(6, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal(1, Game.NextLevel);
		Assert.Equal(30, Application.loadedLevel);
		NoErrors();
	}

	[Fact]
	public void ThreeCutsTwoRetractorsThenTubeThenPipeShowNext()
	{
		GameObject tools = Obj("Tools");
		Obj("0", tools); Obj("1", tools);
		DragNeckScalpel scalpel = Script<DragNeckScalpel>("Scalpel", 0, -4.24f);
		DragNeckTube tube = Script<DragNeckTube>("Tube", 9, -4.17f);
		DragNeckPipe pipe = Script<DragNeckPipe>("Pipe", 9, -4.17f);
		DragNeckRetractor retractor = Script<DragNeckRetractor>("Retractor", 9, -4.2f);
		scalpel.transform.SetParent(tools.transform);
		tube.transform.SetParent(tools.transform);
		Child(scalpel.gameObject, "Blade");
		scalpel.ScalCollider = scalpel.transform.GetChild(0).gameObject;
		// The three cuts start at zero x scale, and a finished cut grows to scale 1.
		GameObject[] cuts = Kids(scalpel.Cuts, 3, 0, 1, 0);
		foreach (GameObject c in cuts) c.transform.localScale = new Vector3(0, 0, 1);
		GameObject[] skinRetractors = Kids(scalpel.Retracters, 2, -0.5f, 0.5f, 1);
		// Each of the three skin openings gets a hidden Balls object under its third child; the
		// test checks that this object turns on as each cut's opening appears.
		foreach (GameObject opening in Kids(scalpel.SkinOpening, 3, 100, 0, 2, false))
			Box("Balls", Kids(opening, 3, 100, 0)[2], 100, 0, false);
		// The retractor tool belongs to the first cut and hands back to the scalpel, which is its
		// NextTool.
		scalpel.Retracter = retractor.gameObject;
		scalpel.Tools = tools;
		scalpel.Pointer.SetActive(false);
		retractor.Retracter1.transform.position = new Vector3(-1, 1, 0);
		retractor.Retracter2.transform.position = new Vector3(1, 1, 0);
		retractor.Retracter1.SetActive(false); retractor.Retracter2.SetActive(false);
		retractor.SkinOpening.SetActive(false);
		Box("Balls", Kids(retractor.SkinOpening, 3, 100, 0)[2], 100, 0, false);
		retractor.NextTool = scalpel.gameObject;
		retractor.Cut = cuts[0];
		tube.pointer.transform.position = new Vector3(0, 1, 0);
		tube.pointer.SetActive(false);
		tube.Tube.SetActive(false);
		tube.NextTool = pipe.gameObject;
		pipe.gameObject.SetActive(false);
		pipe.pointer.transform.position = new Vector3(0, 2, 0);
		pipe.Pipe.SetActive(false);
		pipe.Baloons.SetActive(false);
		Engine.Frame();

		// In the first cut, the scalpel dropped at (0, 1) grows cut 0, leaves to x 8 and brings
		// the retractor to x 0, all within 1.6 s.
		Engine.Drag(scalpel.gameObject, new Vector3(0, 1, 0));
		Engine.Run(1.6f);
		Assert.Equal(1f, cuts[0].transform.localScale.x, 2);
		Assert.Equal(new Vector3(8, -4.24f, 0), scalpel.transform.position);
		Assert.Equal(0f, retractor.transform.position.x, 2);

		// Each retractor drop shows its retractor at once. After the second drop, the opening
		// shows with its Balls, retractor 1 rests at x -0.6, cut 0 hides and the retractor tool is
		// destroyed, which Unity's == reports as null.
		Engine.Drag(retractor.gameObject, new Vector3(-1.5f, 1, 0));
		Assert.True(retractor.Retracter1.activeSelf);
		Engine.Run(1.1f);
		Engine.Drag(retractor.gameObject, new Vector3(1.5f, 1, 0));
		Assert.True(retractor.Retracter2.activeSelf);
		Engine.Run(1.2f);
		Assert.True(retractor.SkinOpening.activeSelf);
		Assert.True(retractor.SkinOpening.transform.GetChild(2).GetChild(0).gameObject.activeSelf);
		Assert.Equal(-0.6f, retractor.Retracter1.transform.position.x, 2);
		Assert.False(cuts[0].activeSelf);
		Assert.True(retractor == null);
		Engine.Run(0.6f);
		// The scalpel is back at x 0 0.6 s after the retractor tool is gone.
		Assert.Equal(0f, scalpel.transform.position.x, 2);

		// Cuts 1 and 2 need no retractor drags. Each takes 3.2 s to show its opening's Balls and
		// hide the cut, and the scalpel's first own retractor ends at x -0.5.
		for (int cut = 1; cut < 3; cut++)
		{
			Engine.Drag(scalpel.gameObject, new Vector3(0, 1, 0));
			Engine.Run(3.2f);
			Assert.True(scalpel.SkinOpening.transform.GetChild(cut).GetChild(2).GetChild(0).gameObject.activeSelf);
			Assert.False(cuts[cut].activeSelf);
			Assert.Equal(-0.5f, skinRetractors[0].transform.position.x, 2);
		}
		// After the last cut, the scalpel leaves to x -8 and the tube takes its place at x 0.
		Assert.Equal(-8f, scalpel.transform.position.x, 2);
		Assert.Equal(0f, tube.transform.position.x, 2);

		// The tube let go away from its pointer goes back and the pipe stays out.
		Engine.Drag(tube.gameObject, new Vector3(3, -1, 0));
		Engine.Run(0.3f);
		// The tube returns to (0, -4.17), the slot it arrived in, not to its start at x 9; Tube
		// stays hidden and the pipe stays inactive.
		Assert.Equal(new Vector3(0, -4.17f, 0), tube.transform.position);
		Assert.False(tube.Tube.activeSelf);
		Assert.False(pipe.gameObject.activeSelf);

		// A drop on the pointer at (0, 1) destroys the tube tool at once, shows Tube, and brings
		// the pipe to x 0 0.6 s later. The pipe's drop at (0, 2) ends the chain: balloons show,
		// the clock hides, and Next slides to x 2.44.
		Engine.Drag(tube.gameObject, new Vector3(0, 1, 0));
		Assert.True(tube == null);
		Assert.True(tube.Tube.activeSelf);
		Engine.Run(0.6f);
		Assert.Equal(0f, pipe.transform.position.x, 2);
		Engine.Drag(pipe.gameObject, new Vector3(0, 2, 0));
		Assert.True(pipe == null);
		Assert.True(pipe.Pipe.activeSelf);
		Assert.True(pipe.Baloons.activeSelf);
		Assert.False(pipe.Clock.activeSelf);
		Engine.Run(0.6f);
		Assert.Equal(2.44f, pipe.Next.transform.position.x, 2);
		NoErrors();
	}

	[Fact]
	public void SecondPatientGetsHisOwnCollar()
	{
		// With characterID 1, the collar drop shows collar 1 rather than collar 0, destroys the
		// collar tool and shows the balloons.
		Game.characterID = 1;
		DragCollar collar = Script<DragCollar>("Collar", 0, -4.17f);
		Kids(collar.Collars, 2, 100, 0, 2, false);
		collar.pointer.transform.position = new Vector3(0, 2, 0);
		collar.Baloons.SetActive(false);
		Engine.Frame();
		Engine.Drag(collar.gameObject, new Vector3(0, 2, 0));
		Assert.True(collar == null);
		Assert.True(collar.Collars.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(collar.Collars.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(collar.Baloons.activeSelf);
		Assert.False(collar.Clock.activeSelf);
		NoErrors();
	}

	[Fact]
	public void InjectionOnEachWoundThenDroperThreeTapsOnThreeWoundsShowNext()
	{
		InjectionNeckScript injection = Script<InjectionNeckScript>("Injection", 0, -4.13f);
		DragNeckDroper droper = Script<DragNeckDroper>("Droper", 9, -4, injection.NextTool);
		// There are three swellings. Each drop on one shrinks it to x scale 0 within 1.1 s, and a
		// further 0.6 s passes before the next drop.
		GameObject[] swellings = Kids(injection.Wounds, 3, -3, 1, 3);
		Child(injection.gameObject, "Fluid").transform.localScale = new Vector3(1, 0, 1);
		Child(injection.gameObject, "Plunger");
		injection.InjectionPointer.SetActive(false);
		droper.gameObject.SetActive(false);
		GameObject[] wounds = Wounds(droper.Wounds, 3, -3, 2.5f);
		Kids(droper.Pointers, 3, 100);
		// The dropper's button starts disabled; the test expects it to be on after each drop on a
		// wound.
		Parts(Child(droper.gameObject, "Button")).AddComponent<tk2dButton>().enabled = false;
		Child(droper.gameObject, "Drop"); Child(droper.gameObject, "Mark");
		droper.Baloons.SetActive(false);
		Engine.Frame();

		foreach (GameObject swelling in swellings)
		{
			Engine.Drag(injection.gameObject, swelling.transform.position);
			Engine.Run(1.1f);
			Assert.Equal(0f, swelling.transform.localScale.x, 2);
			Engine.Run(0.6f);
		}
		// After the third swelling, the injection leaves to x -8 and the dropper is shown at x 0.
		Assert.Equal(-8f, injection.transform.position.x, 2);
		Assert.True(droper.gameObject.activeSelf);
		Assert.Equal(0f, droper.transform.position.x, 2);

		// The dropper is dropped on each wound first. Three taps, 0.4 s apart, then fade that
		// wound to alpha 0 or less.
		foreach (GameObject wound in wounds)
		{
			Engine.Drag(droper.gameObject, wound.transform.position);
			Assert.True(droper.transform.GetChild(0).GetComponent<tk2dButton>().enabled);
			for (int tap = 0; tap < 3; tap++) { Click(droper.gameObject, "onDroperClick"); Engine.Run(0.4f); }
			Assert.True(wound.GetComponent<tk2dSprite>().color.a <= 0);
			Engine.Run(0.4f);
		}
		// After the last wound, the balloons show and the clock hides at once. 0.2 s later the
		// dropper tool is destroyed and Next is at x 2.44.
		Assert.True(droper.Baloons.activeSelf);
		Assert.False(droper.Clock.activeSelf);
		Engine.Run(0.2f);
		Assert.True(droper == null);
		Assert.Equal(2.44f, droper.Next.transform.position.x, 2);
		NoErrors();
	}

	[Fact]
	public void BandageBringsTheClipsAndTheClipsTurnedInOrderFixBothVeins()
	{
		DragNeckBandage bandage = Script<DragNeckBandage>("Bandage", 0, -4.09f);
		// The bandage patch sits at (0, 3) with zero height. Dropping the bandage on it grows the
		// y scale to 0.72 within 1.6 s and destroys the bandage.
		bandage.BanApply.transform.position = new Vector3(0, 3, 0);
		bandage.BanApply.transform.localScale = new Vector3(1, 0, 1);
		GameObject clips = Obj("Clips", null, 10, 0);
		bandage.NextTool = clips;
		GameObject[] clip = Kids(clips, 4, 8.5f, 1, 1);
		VeinRotate[] veins = new VeinRotate[4];
		// Four VeinRotate clips with Id 1 to 4 share the first clip's Veins, Pointer, Next and
		// Baloons, so any clip's finish acts on the same objects. Only clip 0's collider starts
		// enabled.
		for (int i = 0; i < 4; i++)
		{
			veins[i] = Script<VeinRotate>("Clip", on: clip[i]);
			veins[i].Id = i + 1;
			veins[i].Clips = clips;
			veins[i].Veins = veins[0].Veins; veins[i].Pointer = veins[0].Pointer;
			veins[i].Next = veins[0].Next; veins[i].Baloons = veins[0].Baloons;
			clip[i].GetComponent<BoxCollider>().enabled = i == 0;
			Obj("Clamp", clip[i]);
		}
		// The two fixed-vein views start hidden. The first is expected after the second clip
		// (index 1), the second after the fourth.
		GameObject[] fixedVeins = Kids(veins[0].Veins, 2, 100, 0, 2, false);
		veins[0].Baloons.SetActive(false);
		veins[0].Pointer.GetComponent<BoxCollider>().enabled = false;
		Engine.Frame();

		Engine.Drag(bandage.gameObject, bandage.BanApply.transform.position);
		Engine.Run(1.6f);
		Assert.Equal(0.72f, bandage.BanApply.transform.localScale.y, 2);
		Assert.True(bandage == null);
		Engine.Run(1f);
		// One second after the bandage is gone, the clips group has moved from x 10 to x 0.
		Assert.Equal(0f, clips.transform.position.x, 2);

		// The second clip tapped first is out of the mouse's reach: nothing turns.
		Engine.Tap(clip[1]);
		Engine.Run(1f);
		Assert.False(fixedVeins[0].activeSelf);

		// Each tap disables the tapped clip's collider and enables the next one's. After the
		// second tap, vein 0 is fixed and clip 0's Clamp is hidden; after the fourth, vein 1 is
		// fixed and clip 3's Clamp is hidden.
		for (int i = 0; i < 4; i++)
		{
			Engine.Tap(clip[i]);
			Assert.False(clip[i].GetComponent<BoxCollider>().enabled);
			if (i < 3) Assert.True(clip[i + 1].GetComponent<BoxCollider>().enabled);
			Engine.Run(0.8f);
			if (i == 1) Assert.True(fixedVeins[0].activeSelf && !clip[0].transform.GetChild(0).gameObject.activeSelf);
		}
		Assert.True(fixedVeins[1].activeSelf);
		Assert.False(clip[3].transform.GetChild(0).gameObject.activeSelf);
		// On finish the pointer hides and the balloons show, and 0.5 s later Next is at x 2.55.
		Assert.False(veins[0].Pointer.activeSelf);
		Assert.True(veins[0].Baloons.activeSelf);
		Engine.Run(0.5f);
		Assert.Equal(2.55f, veins[0].Next.transform.position.x, 2);
		NoErrors();
	}

	// Next raises GameLevel to the patient's step and never lowers it.
	[Fact]
	public void SecondPatientsNextRaisesGameLevelToItsOwnStepAndAHigherLevelIsKept()
	{
		Engine.AddScene("Last", 30);
		Game.characterID = 1;
		// The pairs give GameLevel before Next and after it: 4 rises to patient 1's value 16,
		// while 19, already higher, stays 19.
		foreach ((int before, int after) in new[] { (4, 16), (19, 19) })
		{
			// Loading scene 8 gives a fresh scene on each pass; scene 30 is the one Next loads.
			Application.LoadLevel(8);
			Engine.Frame();
			PlayerPrefs.SetInt("GameLevel", before);
			NeckStitchingScene scene = Script<NeckStitchingScene>("Scene", 50, 50);
			Kids(scene.Characters, 2, 100, 0, 2, false);
			Engine.Frame();
			GameObject next = Box("Next");
			next.AddComponent<tk2dButton>();
			Click(scene.gameObject, "onNextClick", next);
			Assert.Equal(after, PlayerPrefs.GetInt("GameLevel"));
			Assert.Equal(30, Application.loadedLevel);
		}
		Assert.Contains("Level_2_16_4", Engine.events);
		// Patient 1 sets NextLevel 2, where patient 0 sets 1.
		Assert.Equal(2, Game.NextLevel);
		NoErrors();
	}
}
