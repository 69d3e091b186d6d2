/*
 * Plays the ribs-joining step end to end. A missed rib drop returns the tool, while a hit at the
 * pointer (3, 1) places the rib and brings the stapler in. Three stapler drops then show the three
 * pins, and onNextClick loads build index 8.
 */
using UnityEngine;
using UnityHost;
using Xunit;

// Chest 3: ribs joining.
public class ChestRibsTests : World
{
	[Fact]
	public void RibPlacedThenStaplesJoinItAndNextLoadsTheNextStep()
	{
		Engine.AddScene("RibsJoining", 7);
		Application.LoadLevel(7);
		Engine.Frame();
		RibsJoining scene = Script<RibsJoining>("Scene", 50, 50);
		DragRibs rib = Script<DragRibs>("RibTool", 0, -4.15f);
		DragStapler stapler = Script<DragStapler>("Stapler", -9, -4.19f);
		rib.Pointer.transform.position = new Vector3(3, 1, 0);
		rib.Pointer.SetActive(false);
		rib.Rib.SetActive(false);
		rib.Stapler = stapler.gameObject;
		GameObject[] points = Kids(stapler.Pointers, 3, -3, 2, 2, false);
		Kids(stapler.Pins, 3, 0, 0, 1, false);
		Engine.Frame();
		Assert.Contains("Level_2_5_3", Engine.events);

		Engine.Drag(rib.gameObject, new Vector3(-3, 1, 0));
		Engine.Run(0.3f);
		Assert.Equal(-4.15f, rib.transform.position.y, 2);
		Assert.False(rib.Pointer.activeSelf);
		Assert.False(rib.Rib.activeSelf);

		Engine.Drag(rib.gameObject, new Vector3(3, 1, 0));
		Engine.Run(2f);
		// rib == null is Unity's destroyed-object check; the fields stay readable afterwards, so
		// rib.Rib can still be asserted.
		Assert.True(rib == null);
		Assert.True(rib.Rib.activeSelf);
		Assert.Equal(0f, stapler.transform.position.x, 2);

		// Each point returned by Kids gets one drop and 1.6 s, and pin i shows on drop i.
		for (int i = 0; i < 3; i++)
		{
			Engine.Drag(stapler.gameObject, points[i].transform.position);
			Assert.True(stapler.Pins.transform.GetChild(i).gameObject.activeSelf);
			Engine.Run(1.6f);
		}
		Engine.Run(1f);
		Assert.True(stapler == null);
		Assert.True(stapler.Baloons.activeSelf);
		Assert.False(stapler.Clock.activeSelf);
		Assert.Equal(2.44f, stapler.Next.transform.position.x, 2);

		Click(scene.gameObject, "onNextClick");
		Assert.Equal(8, Application.loadedLevel);
		NoErrors();
	}
}
