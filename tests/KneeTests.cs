using UnityEngine;
using UnityHost;
using Xunit;

// J29-J32 knee: cleaning, skin cutting, bone fixing, skin joining.
public class KneeTests : World
{
	// A DragAndColide tool as the scene sets it: slides to its own x, calls the scene on press and on meeting its pointer.
	static DragAndColide Tool(string name, float x, float y, GameObject scene, string onClick, GameObject pointer, string onHit, bool active = true)
	{
		GameObject o = Parts(Box(name, null, x, y));
		o.AddComponent<moveTo>();
		DragAndColide d = o.AddComponent<DragAndColide>();
		d.XPos_moveOnActive = x;
		d.targetObject = scene;
		d.targetFunctionOnClick = onClick;
		d.collisionObject = pointer;
		d.targetFunction = onHit;
		o.SetActive(active);
		return d;
	}

	static GameObject Place(GameObject o, float x, float y, bool active)
	{
		o.transform.position = new Vector3(x, y, 0);
		o.SetActive(active);
		return o;
	}

	// J30
	[Fact]
	public void SkinCutting_MarkerThenFourScalpelCutsThenOpenersOpenTheKnee()
	{
		Application.LoadLevel(23);
		Engine.Frame();
		KneeSkinCuttingScene scene = Script<KneeSkinCuttingScene>("Scene", 50, 50);
		GameObject s = scene.gameObject;
		Place(scene.markerPointer, 0, 2, false);
		Place(scene.leftOpenerPointer, -2, 2, false);
		Place(scene.rightOpenerPointer, 2, 2, false);
		scene.markerLine.SetActive(false);
		scene.OpenChest.SetActive(false);
		scene.nextButton.SetActive(false);
		scene.Balloons.SetActive(false);
		scene.cutComplete.SetActive(false);
		DragAndColide marker = Tool("Marker", -4, -4, s, "MarkerBtnPressed", scene.markerPointer, "MarkerCollidedWithPointer");
		scene.marker = marker.gameObject;
		GameObject[] cuts = Kids(scene.scalpelPointers, 4, -3, 1, 2);
		foreach (GameObject cut in cuts) Parts(cut).GetComponent<MeshRenderer>().enabled = false;
		scene.scalpelPointers.SetActive(false);
		KneeScalpelDMC scalpel = Script<KneeScalpelDMC>("Scalpel", -4, -4);
		scalpel.gameObject.AddComponent<moveTo>();
		scalpel.skinCutting_Objects = scene;
		scalpel.collidingObject = scalpel.gameObject;
		scalpel.targetObject = s;
		scalpel.targetFunctionOnClick = "ScalpelBtnPressed";
		scalpel.collisionObjects = cuts;
		scalpel.XPos_moveOnActive = -4;
		scalpel.gameObject.SetActive(false);
		scene.leftOpener = Tool("LeftOpener", -4, -4, s, "LeftOpenerBtnPressed", scene.leftOpenerPointer, "leftOpennerCollidedWithPointer", false).gameObject;
		scene.rightOpener = Tool("RightOpener", -4, -4, s, "RightOpenerBtnPressed", scene.rightOpenerPointer, "RightOpennerCollidedWithPointer", false).gameObject;
		scene.gpTools = new[] { marker.gameObject, scalpel.gameObject, scene.leftOpener };
		Engine.Frame();
		Assert.Contains("Level_2_8_2", Engine.events);

		// The marker dropped away from its pointer goes back; no line, no next tool.
		Engine.Drag(marker.gameObject, new Vector3(4, -1, 0));
		Assert.Equal(-4f, marker.transform.position.x, 2);
		Assert.True(scene.markerPointer.activeSelf);
		Assert.False(scene.markerLine.activeSelf);
		Engine.Run(6f);
		Assert.Equal(0, Game.ToolCounter);

		Engine.Drag(marker.gameObject, new Vector3(0, 2, 0));
		Assert.True(scene.markerLine.activeSelf);
		Assert.False(scene.markerPointer.activeSelf);
		Engine.Run(5.5f);
		Assert.Equal(1, Game.ToolCounter);
		Assert.True(scalpel.gameObject.activeSelf);
		Assert.Equal(-10f, marker.transform.position.x, 2);

		foreach (GameObject cut in cuts)
		{
			Engine.Drag(scalpel.gameObject, cut.transform.position);
			Assert.True(cut.GetComponent<MeshRenderer>().enabled);
		}
		Engine.Run(2.5f);
		Assert.True(scene.cutComplete.activeSelf);
		Assert.False(scene.scalpelPointers.activeSelf);
		Assert.Equal(2, Game.ToolCounter);
		Assert.True(scene.leftOpener.activeSelf);

		Engine.Drag(scene.leftOpener, new Vector3(-2, 2, 0));
		Assert.True(scene.rightOpener.activeSelf);
		Engine.Drag(scene.rightOpener, new Vector3(2, 2, 0));
		Engine.Run(2.5f);
		Assert.True(scene.OpenChest.activeSelf);
		Assert.False(scene.cutComplete.activeSelf);
		Assert.True(scene.nextButton.activeSelf);
		Assert.True(scene.Balloons.activeSelf);
		Assert.False(scene.Clock.activeSelf);

		Click(s, "NextScene");
		Assert.Equal(24, Application.loadedLevel);
		Assert.Equal(0, Game.ToolCounter);
		NoErrors();
	}
}
