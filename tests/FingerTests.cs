using UnityEngine;
using UnityHost;
using Xunit;

// J16 finger/bone 1: cleaning game, and J17 finger/bone 3: bone replacement.
public class FingerTests : World
{
	// Press a tool, let the game run, hold it at each point for some frames, let go.
	static void Hold(GameObject tool, int frames, params Vector3[] at)
	{
		Engine.Press(tool.transform.position);
		Engine.Run(0.8f);
		foreach (Vector3 p in at)
		{
			Engine.Move(p);
			Engine.Frame(frames);
		}
		Engine.Release();
		Engine.Frame();
	}

	static Vector3 At(float x, float y) => new Vector3(x, y, 0);

	[Fact]
	public void CleaningGameDirtIceInjectionsLaserAndTubeThenNextLoadsTheNextStep()
	{
		Engine.AddScene("FingerCleaning", 5);
		Application.LoadLevel(5);
		Engine.Frame();
		CleaningMain main = Script<CleaningMain>("Main", 50, 50);
		main.isFinger = true;
		PickerCleaning picker = Script<PickerCleaning>("Picker", 2.48f, -3.25f);
		IceCubeScript ice = Script<IceCubeScript>("Ice", 9, -3.26f, picker.IceCubes);
		InjectionCleaningScript inj = Script<InjectionCleaningScript>("Injection", 9, -3.26f, ice.Injection);
		LazerScript laser = Script<LazerScript>("Laser", 9, -6.592f, inj.Lazer);
		TubeDrag tube = Script<TubeDrag>("Tube", 9, -3.62f, laser.Tube);
		foreach (GameObject o in new[] { ice.gameObject, inj.gameObject, laser.gameObject, tube.gameObject })
		{
			o.transform.position = new Vector3(9, o == laser.gameObject ? -6.592f : -3.5f, 0);
			o.SetActive(false);
		}
		GameObject[] dirt = { picker.PickerStuff1, picker.PickerStuff2, picker.PickerStuff3 };
		GameObject[] points = { inj.InjectionPoint1, inj.InjectionPoint2, inj.InjectionPoint3 };
		GameObject[] wounds = { laser.Wound1, laser.Wound2, laser.Wound3 };
		GameObject[] after = { tube.WoundAfter1, tube.WoundAfter2, tube.WoundAfter3 };
		for (int i = 0; i < 3; i++)
			foreach (GameObject o in new[] { dirt[i], points[i], wounds[i], after[i] })
			{
				o.transform.position = At(-2 + 2 * i, o == dirt[i] ? 2 : 1);
				o.GetComponent<BoxCollider>().enabled = false;
			}
		Kids(picker.gameObject, 2, 2.48f, -3.25f, 0)[1].SetActive(false);
		picker.Tray.transform.position = At(-5, -3);
		Kids(picker.Tray, 3, -5, -3, 0, false);
		ice.D8Effect.transform.position = At(0, 0);
		GameObject iceBar = Kids(ice.Pbar, 1, 1000, 0)[0];
		Kids(inj.gameObject, 3, 9, -3.5f, 0);
		Kids(laser.gameObject, 5, 9, -6.592f, 0, false);
		GameObject laserBar = Kids(laser.Pbar, 1, 1000, 0)[0];
		Kids(tube.gameObject, 1, 9, -3.5f, 0, false);
		foreach (GameObject o in new[] { tube.NextButton, tube.BaloonParticles, ice.Pbar }) o.SetActive(false);
		Engine.Frame();
		Assert.Contains("Level_2_3_1", Engine.events);

		// Dirt taken and dropped short of the tray stays on the picker; nothing is counted.
		Hold(picker.gameObject, 1, dirt[0].transform.position, At(-1.78f, 0));
		Assert.False(dirt[0].activeSelf);
		Assert.Equal(At(2.48f, -3.25f), picker.transform.position);
		Assert.False(picker.Tray.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(dirt[1].GetComponent<BoxCollider>().enabled);

		Hold(picker.gameObject, 1, At(-1.78f, -3));
		for (int i = 1; i < 3; i++) Hold(picker.gameObject, 1, dirt[i].transform.position, At(-1.78f, -3));
		for (int i = 0; i < 3; i++) Assert.True(picker.Tray.transform.GetChild(i).gameObject.activeSelf);
		Assert.False(picker.gameObject.activeSelf);
		Engine.Run(1f);
		Assert.Equal(2.45f, ice.transform.position.x, 2);
		Assert.Equal(-3.26f, ice.transform.position.y, 2);

		// Ice held on the swelling fills the bar; let go early, it comes back and the bar keeps what it had.
		Hold(ice.gameObject, 40, At(0, 0));
		Assert.Equal(At(2.45f, -3.26f), ice.transform.position);
		Assert.InRange(iceBar.transform.localScale.y, 0.35f, 0.45f);
		Hold(ice.gameObject, 70, At(0, 0));
		Assert.False(ice.gameObject.activeSelf);
		Assert.False(ice.D8Effect.activeSelf);
		Engine.Run(0.7f);
		Assert.Equal(2.36f, inj.transform.position.x, 2);

		for (int i = 0; i < 3; i++)
		{
			Hold(inj.gameObject, 1, points[i].transform.position);
			Engine.Run(1.6f);
			Assert.False(points[i].activeSelf);
		}
		Assert.False(inj.gameObject.activeSelf);
		Engine.Run(0.7f);
		Assert.Equal(3.5842f, laser.transform.position.x, 2);

		for (int i = 0; i < 3; i++)
		{
			Hold(laser.gameObject, 110, wounds[i].transform.position);
			Assert.False(wounds[i].activeSelf);
		}
		Assert.False(laser.gameObject.activeSelf);
		Engine.Run(0.7f);
		Assert.Equal(2.1712f, tube.transform.position.x, 2);

		for (int i = 0; i < 3; i++)
		{
			Hold(tube.gameObject, 1, after[i].transform.position);
			Assert.True(after[i].GetComponent<tk2dSprite>().color.a < 1);   // the tube's cream fades the wound
			Engine.Run(1.6f);
			Assert.False(after[i].activeSelf);
		}
		Assert.False(tube.gameObject.activeSelf);
		Assert.False(tube.Clock.activeSelf);
		Assert.True(tube.NextButton.activeSelf);
		Assert.True(tube.BaloonParticles.activeSelf);

		Game.ToolCounter = 3;
		Click(main.gameObject, "NextButton");
		Assert.Equal(6, Application.loadedLevel);
		Assert.Equal(0, Game.ToolCounter);
		NoErrors();
	}

	[Fact]
	public void CottonPickerDipsInDetolAndRubsTheWoundCleanThenTheBottleComesIn()
	{
		PickerDrag picker = Script<PickerDrag>("CottonPicker", 2.59f, -3.13f);
		picker.isCleaning = true;
		Kids(picker.gameObject, 3, 2.59f, -3.13f, 0)[1].SetActive(false);
		picker.transform.GetChild(2).gameObject.SetActive(false);
		picker.Cotton.transform.position = At(-2, -3);
		picker.Bottel.transform.position = At(-2, 2);
		picker.CottonEffect.transform.position = At(0.5f, 0.5f);
		picker.Bottel.GetComponent<BoxCollider>().enabled = false;
		picker.CottonEffect.GetComponent<BoxCollider>().enabled = false;
		GameObject bar = Kids(picker.Pbar, 1, 1000, 0)[0];
		foreach (GameObject o in new[] { picker.Pbar, picker.HandPointer, picker.DetolPoint, picker.PerfumeBottel }) o.SetActive(false);
		Engine.Frame();

		// Rubbing before the cotton is dipped does nothing; the picker goes back.
		Hold(picker.gameObject, 20, At(0.5f, 0.5f));
		Assert.Equal(At(2.59f, -3.13f), picker.transform.position);
		Assert.Equal(1f, picker.CottonEffect.GetComponent<tk2dSprite>().color.a);

		Hold(picker.gameObject, 1, At(-2, -3));
		Assert.False(picker.Cotton.activeSelf);
		Assert.True(picker.transform.GetChild(1).gameObject.activeSelf);
		Assert.True(picker.HandPointer.activeSelf);
		Hold(picker.gameObject, 1, At(-2, 2));
		Assert.False(picker.HandPointer.activeSelf);
		Assert.True(picker.GetComponent<Animator>().enabled);
		Engine.Run(3f);
		Assert.False(picker.Bottel.activeSelf);
		Assert.True(picker.transform.GetChild(2).gameObject.activeSelf);
		Assert.True(picker.Pbar.activeSelf);
		Assert.True(picker.DetolPoint.activeSelf);

		Hold(picker.gameObject, 110, At(0.5f, 0.5f));
		Assert.False(picker.gameObject.activeSelf);
		Assert.False(picker.CottonEffect.activeSelf);
		Assert.InRange(bar.transform.localScale.y, 0.99f, 1.02f);
		Assert.True(picker.StarParticles.activeSelf);
		Engine.Run(0.7f);
		Assert.True(picker.PerfumeBottel.activeSelf);
		Assert.Equal(2.49f, picker.PerfumeBottel.transform.position.x, 2);
		Assert.Equal(-2.89f, picker.PerfumeBottel.transform.position.y, 2);
		NoErrors();
	}
}
