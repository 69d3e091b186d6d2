using UnityEngine;
using UnityHost;
using Xunit;

// J18-J21 leg: cleaning, skin cutting, operation, skin joining.
public class LegTests : World
{
	// Holds the pressed tool over a point for a number of frames (wiping, icing), then lets go.
	static void Hold(GameObject tool, Vector3 to, int frames)
	{
		Engine.Press(tool.transform.position);
		Engine.Move(to);
		Engine.Frame(frames);
		Engine.Release();
		Engine.Frame();
	}

	static void At(float x, float y, GameObject o)
	{
		Assert.Equal(x, o.transform.position.x, 2);
		Assert.Equal(y, o.transform.position.y, 2);
	}

	static GameObject[] PartsKids(GameObject parent, int count, float x, float y, float dx = 2f, bool active = true)
	{
		GameObject[] kids = Kids(parent, count, x, y, dx, active);
		foreach (GameObject k in kids) Parts(k);
		return kids;
	}

	[Fact]
	public void LegCleaningToolsWipeIceAndBandageThenNextLoadsTheNextStep()
	{
		Engine.AddScene("LegCleaning", 20);
		Application.LoadLevel(20);
		Engine.Frame();
		LegCleaning scene = Script<LegCleaning>("Scene", 50, 50);
		Kids(scene.Characters, 2, 0, 0, 1, false);

		// tissue (a child of its box) wipes 2 blood spots -> bandage in
		DragTissue tissue = Script<DragTissue>("Tissue", 0, -4);
		tissue.TissueBox.transform.position = new Vector3(0.09f, -4.74f, 0);
		tissue.transform.SetParent(tissue.TissueBox.transform);
		GameObject[] blood = PartsKids(tissue.Blood, 2, -2, 1, 4);
		PartsKids(tissue.DustPointers, 2, -2, 1, 4);
		tissue.DustPointers.SetActive(false);
		Kids(tissue.DustBar, 1);
		tissue.DustBar.SetActive(false);
		DragLegBandage bandage = Script<DragLegBandage>("Bandage", on: tissue.Bandage);
		bandage.transform.position = new Vector3(-9, -3.91f, 0);
		bandage.Pointer.transform.position = new Vector3(0, 1, 0);
		bandage.Pointer.SetActive(false);
		bandage.SmallBandage.SetActive(false);
		bandage.BandageApply.SetActive(false);
		tissue.Bandage.SetActive(false);
		Engine.Frame();
		Assert.True(scene.Characters.transform.GetChild(0).gameObject.activeSelf);
		Assert.Contains("Level_2_4_1", Engine.events);

		// a short wipe fades the spot but leaves it; the tissue goes back to its box
		Hold(tissue.gameObject, blood[0].transform.position, 10);
		At(0, -4, tissue.gameObject);
		Assert.True(blood[0].activeSelf);
		Assert.InRange(blood[0].GetComponent<tk2dSprite>().color.a, 0.8f, 0.95f);
		Assert.False(tissue.DustPointers.activeSelf);

		Hold(tissue.gameObject, blood[0].transform.position, 80);
		Assert.False(blood[0].activeSelf);
		Assert.False(tissue.Bandage.activeSelf);
		Hold(tissue.gameObject, blood[1].transform.position, 80);
		Assert.False(blood[1].activeSelf);
		Assert.True(tissue.Bandage.activeSelf);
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
		Assert.True(bandage == null);
		Assert.True(bandage.BandageApply.activeSelf);
		Assert.Equal(0f, bandage.SmallBandage.transform.position.x, 2);

		// blood cleaner wipes the wound -> picker in
		DragBloodCleaner cleaner = Script<DragBloodCleaner>("Cleaner", 0, -3.91f);
		PartsKids(cleaner.gameObject, 1, 0, -3.91f);
		Kids(cleaner.DustBar, 1);
		cleaner.Wound.transform.position = new Vector3(1, 1, 0);
		cleaner.Picker.transform.position = new Vector3(-9, 4, 0);
		cleaner.Picker.SetActive(false);
		Hold(cleaner.gameObject, cleaner.Wound.transform.position, 80);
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
		Hold(ice.gameObject, bumps[1].transform.position, 100);
		Engine.Run(0.3f);
		Assert.Equal(1f, bumps[1].transform.localScale.x);
		At(0, -4.14f, ice.gameObject);
		for (int i = 0; i < 3; i++)
		{
			Hold(ice.gameObject, bumps[i].transform.position, 80);
			Assert.False(bumps[i].activeSelf);
			Engine.Run(0.3f);
		}
		Assert.True(ice.Lazer.activeSelf);
		Engine.Run(1f);
		Assert.True(ice == null);
		Assert.Equal(0f, ice.Lazer.transform.position.x, 2);

		Click(scene.gameObject, "NextScene");
		Assert.Equal(21, Application.loadedLevel);
		NoErrors();
	}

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
		foreach (GameObject c in Kids(scene.character, 2, 0, 0, 1, false)) Kids(c, 1, 0, 0, 0, false);
		GameObject openers = Parts(Obj("Openers", null, 50, -50, false));
		scene.gpTools = new[] { scene.marker, scene.scalpel, openers };
		foreach (GameObject o in new[] { scene.markerLine, scene.markerPointer, scene.scalpel, scene.scalpelPointers, scene.leftOpenerPointer, scene.rightOpenerPointer, scene.Balloons, scene.nextButton })
			o.SetActive(false);
		scene.markerPointer.transform.position = new Vector3(3, 1, 0);
		scene.scalpelPointers.transform.position = new Vector3(2, 1, 0);
		scene.leftOpenerPointer.transform.position = new Vector3(-2, 1, 0);
		scene.rightOpenerPointer.transform.position = new Vector3(2, 1, 0);
		scene.marker.transform.position = new Vector3(0, -4, 0);
		scene.marker.AddComponent<moveTo>().enabled = false;
		Tool(scene.marker, scene, scene.markerPointer, "MarkerBtnPressed", "MarkerCollidedWithPointer");
		scene.leftOpener.transform.position = new Vector3(-1, -4, 0);
		scene.rightOpener.transform.position = new Vector3(1, -4, 0);
		scene.leftOpener.transform.SetParent(openers.transform);
		scene.rightOpener.transform.SetParent(openers.transform);
		scene.rightOpener.SetActive(false);
		Tool(scene.leftOpener, scene, scene.leftOpenerPointer, "LeftOpenerBtnPressed", "leftOpennerCollidedWithPointer");
		Tool(scene.rightOpener, scene, scene.rightOpenerPointer, "RightOpenerBtnPressed", "RightOpennerCollidedWithPointer");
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
		Engine.Frame();
		Engine.Drag(scene.rightOpener, scene.rightOpenerPointer.transform.position);
		Assert.False(scene.cutComplete.activeSelf);
		Assert.True(scene.OpenChest.activeSelf);
		Assert.Same(scene.character.transform.GetChild(0).GetChild(0).gameObject, scene.OpenChest);
		Engine.Run(2.1f);
		Assert.Equal(-1.85f, scene.leftOpener.transform.position.x, 2);
		Assert.Equal(2.02f, scene.rightOpener.transform.position.x, 2);
		Assert.False(scene.Clock.activeSelf);
		Assert.True(scene.Balloons.activeSelf);
		Assert.True(scene.nextButton.activeSelf);

		Click(scene.gameObject, "NextScene");
		Assert.Equal(22, Application.loadedLevel);
		Assert.Equal(0, Game.ToolCounter);
		NoErrors();
	}
}
