using UnityEngine;
using UnityHost;
using Xunit;

// J22 chest 1: skin cutting, J23 chest 2: operation, J25 chest 4: stitching.
public class ChestTests : World
{
	static GameObject Child(GameObject parent, string name)
	{
		GameObject o = Box(name, parent, parent.transform.position.x, parent.transform.position.y);
		return o;
	}

	[Fact]
	public void MarkerThenScalpelThenFourOpenersOpenTheSkinAndNextLoadsTheNextStep()
	{
		Engine.AddScene("LungsSkinCutting", 5);
		Application.LoadLevel(5);
		Engine.Frame();
		SkinCutting scene = Script<SkinCutting>("Scene", 50, 50);
		DragLungsMarker marker = Script<DragLungsMarker>("Marker", 0, -4.08f);
		DragLungsScalpel scalpel = Script<DragLungsScalpel>("Scalpel", -9, -4.08f);
		DragOpener opener = Script<DragOpener>("Opener", 9, -4.08f);
		Child(marker.gameObject, "Tip");
		marker.NextTool = scalpel.gameObject;
		marker.Lines.transform.position = new Vector3(3, 1, 0);
		marker.Lines.transform.localScale = new Vector3(0, 1, 1);
		marker.Pointer.SetActive(false);
		scalpel.ScalCollider.transform.SetParent(scalpel.transform);
		scalpel.ScalCollider.transform.localPosition = new Vector3();
		scalpel.Lines = marker.Lines;
		scalpel.Cut.transform.position = new Vector3(3, 1, 0);
		scalpel.Cut.transform.localScale = new Vector3(0, 1, 1);
		scalpel.Blood.transform.localScale = new Vector3(0, 1, 1);
		scalpel.Pointer.SetActive(false);
		scalpel.NextTool = opener.gameObject;
		opener.Cut = scalpel.Cut;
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
		Assert.Equal(-9f, scalpel.transform.position.x, 2);

		Engine.Drag(marker.gameObject, new Vector3(3, 1, 0));
		Engine.Run(3.6f);
		Assert.Equal(1f, marker.Lines.transform.localScale.x, 2);
		Assert.Equal(-8f, marker.transform.position.x, 2);
		Assert.Equal(0f, scalpel.transform.position.x, 2);

		Engine.Drag(scalpel.gameObject, new Vector3(3, 1, 0));
		Engine.Run(4.2f);
		Assert.Equal(1f, scalpel.Cut.transform.localScale.x, 2);
		Assert.False(marker.Lines.activeSelf);
		Assert.Equal(1f, scalpel.Blood.transform.localScale.x, 2);
		Assert.Equal(0f, opener.transform.position.x, 2);

		for (int i = 0; i < 4; i++)
		{
			Assert.False(places[i].activeSelf);
			Engine.Drag(opener.gameObject, places[i].transform.position);
			Assert.True(places[i].activeSelf);
			Engine.Run(1.3f);
		}
		Assert.True(opener.SkinOpening.activeSelf);
		Assert.False(opener.Cut.activeSelf);
		Assert.True(opener == null);
		Assert.True(opener.Baloons.activeSelf);
		Assert.False(opener.Clock.activeSelf);
		Engine.Run(0.6f);
		Assert.Equal(2.44f, opener.Next.transform.position.x, 2);

		Click(scene.gameObject, "onNextClick");
		Assert.Equal(6, Application.loadedLevel);
		NoErrors();
	}
}
