using UnityEngine;
using UnityHost;
using Xunit;

// J36-J38 skin graft: donor skin, wound cleaning, bandage.
public class SkinGraftTests : World
{
	static GameObject Place(GameObject o, float x, float y, bool active)
	{
		o.transform.position = new Vector3(x, y, 0);
		o.SetActive(active);
		return o;
	}

	static void Alpha(GameObject o, float a) => o.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, a);

	static float Alpha(GameObject o) => o.GetComponent<tk2dSprite>().color.a;

	// J37
	[Fact]
	public void WoundCleaning_LaserOnFourBumpsCreamOnFourWoundsThenWoundCreamShowsNext()
	{
		Engine.AddScene("SkinScene", 29);
		Application.LoadLevel(27);
		Engine.Frame();
		Game.characterID = 1;
		SGHeartCleaning scene = Script<SGHeartCleaning>("Scene", 50, 50);
		// The laser reports to a HeartCleaning of its own (on the scene's object it would also take the Next click).
		HeartCleaning tools = Script<HeartCleaning>("LaserScene", 60, 60);
		GameObject s = scene.gameObject;
		tools.Pointers = scene.Pointers;
		tools.Drop = scene.Drop;
		foreach (GameObject o in new[] { scene.nextButton, scene.Balloons, scene.Drop, scene.woundCreamGel }) o.SetActive(false);
		GameObject[] points = Kids(scene.Pointers, 4, -3, 1, 2);
		scene.Pointers.SetActive(false);
		GameObject[] bumps = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			bumps[i] = Parts(Obj("Bump" + i, null, -3 + 2 * i, 1));
			ScaleUpDown burn = Parts(Obj("Burn", bumps[i])).AddComponent<ScaleUpDown>();
			burn.ScaleToOnceFlag = true;
			burn.time = 0.5f;
			burn.enabled = false;
			Obj("Cream", bumps[i], 0, 0, false);
			ScaleUpDown heal = bumps[i].AddComponent<ScaleUpDown>();
			heal.ScaleToOnceFlag = true;
			heal.time = 0.5f;
			heal.enabled = false;
		}
		LazerDMC laser = Script<LazerDMC>("Laser", -4, -4);
		laser.gameObject.AddComponent<moveTo>().enabled = false;
		laser.HeartCleaning_Objects = tools;
		laser.targetObject = s;
		laser.targetFunctionOnClick = "LazerBtnPressed";
		laser.collisionObjects = points;
		laser.Bumps = bumps;
		laser.XPos_moveOnActive = -4;
		SGCreamDMC cream = Script<SGCreamDMC>("Cream", -4, -4);
		cream.gameObject.AddComponent<moveTo>().enabled = false;
		cream.HeartCleaning_Objects = scene;
		cream.collidingObject = cream.gameObject;
		cream.targetObject = s;
		cream.targetFunctionOnClick = "CreamBtnPressed";
		cream.collisionObjects = points;
		cream.Bumps = bumps;
		cream.XPos_moveOnActive = -4;
		cream.gameObject.SetActive(false);
		GameObject woundPointer = Place(Box("WoundPointer", scene.woundOnStomach), 1, 3, false);
		foreach (GameObject o in new[] { scene.woundOnStomach, scene.woundCreamGel })
		{
			FadeInOut fade = o.AddComponent<FadeInOut>();
			fade.FadingOut = o == scene.woundOnStomach;
			fade.FadingIn = !fade.FadingOut;
			fade.alphaRate = 0.1f;
			fade.enabled = false;
		}
		scene.woundCream = Parts(Box("WoundCream", null, -4, -4, false));
		scene.woundCream.AddComponent<moveTo>().MoveOutOfScreen = true;
		scene.woundCream.GetComponent<moveTo>().enabled = false;
		DragAndColide woundCream = scene.woundCream.AddComponent<DragAndColide>();
		woundCream.XPos_moveOnActive = -4;
		woundCream.targetObject = s;
		woundCream.targetFunctionOnClick = "WoundCreamBtnPressed";
		woundCream.collisionObject = woundPointer;
		woundCream.targetFunction = "WoundCreamCWP";
		scene.gpTools = tools.gpTools = new[] { laser.gameObject, cream.gameObject, scene.woundCream };
		Engine.Frame();
		Assert.Equal("wound2", scene.LegWound.GetComponent<tk2dSprite>().spriteName);

		// The laser dropped away from the bumps goes back and burns none.
		Engine.Drag(laser.gameObject, new Vector3(4, -1, 0));
		Assert.Equal(-4f, laser.transform.position.x, 2);
		Assert.True(scene.Pointers.activeSelf);
		Assert.All(points, p => Assert.True(p.activeSelf));

		foreach (GameObject p in points) Engine.Drag(laser.gameObject, p.transform.position);
		Engine.Run(1f);
		Assert.All(bumps, b => Assert.Equal(0f, b.transform.GetChild(0).localScale.x, 2));
		Engine.Run(3.2f);
		Assert.Equal(-10f, laser.transform.position.x, 2);
		Assert.False(scene.Pointers.activeSelf);
		Assert.Equal(1, Game.ToolCounter);
		Assert.True(cream.gameObject.activeSelf);

		Engine.Run(1f);
		for (int i = 0; i < 4; i++)
		{
			Assert.True(points[i].activeSelf);
			Engine.Drag(cream.gameObject, points[i].transform.position);
			Assert.True(scene.Drop.activeSelf);
			Assert.True(bumps[i].transform.GetChild(1).gameObject.activeSelf);
			Engine.Run(2.3f);
			Assert.False(scene.Drop.activeSelf);
			Engine.Run(0.5f);
			Assert.Equal(0f, bumps[i].transform.localScale.x, 2);
		}
		Engine.Run(2f);
		Assert.Equal(2, Game.ToolCounter);
		Assert.True(scene.woundCream.activeSelf);

		Engine.Run(1f);
		Engine.Drag(scene.woundCream, woundPointer.transform.position);
		Assert.True(scene.woundCreamGel.activeSelf);
		Assert.False(woundPointer.activeSelf);
		Engine.Run(2.1f);
		Assert.True(Alpha(scene.woundOnStomach) <= 0f);
		Assert.True(Alpha(scene.woundCreamGel) >= 1f);
		Assert.Equal(-10f, scene.woundCream.transform.position.x, 2);
		Assert.True(scene.Balloons.activeSelf);
		Assert.True(scene.nextButton.activeSelf);

		Click(s, "NextScene");
		Assert.Equal(29, Application.loadedLevel);
		Assert.Equal(0, Game.ToolCounter);
		NoErrors();
	}

	BandageScene Bandage()
	{
		Engine.AddScene("Last", 30);
		Application.LoadLevel(28);
		Engine.Frame();
		BandageScene scene = Script<BandageScene>("Scene", 50, 50);
		Place(scene.Skin, 8, 1, true);
		Place(scene.Needle, 8, -2, true);
		return scene;
	}

	// J38
	[Fact]
	public void Bandage_OntoTheSkinShowsNextAndNextUnlocksExpert()
	{
		BandageScene scene = Bandage();
		GameObject s = scene.gameObject;
		PlayerPrefs.SetInt("GameLevel", 9);
		Game.NextLevel = 9;
		WoundBandage bandage = Script<WoundBandage>("Bandage", 0, -3.99f);
		bandage.Skin = scene.Skin;
		bandage.Pointer.SetActive(false);
		bandage.BandageApply.SetActive(false);
		bandage.Next.SetActive(false);
		bandage.Baloons.SetActive(false);
		Engine.Run(1.1f);
		Assert.Contains("Level_2_10_4", Engine.events);
		Assert.Equal(0.46f, scene.Skin.transform.position.x, 2);
		Assert.Equal(0f, scene.Needle.transform.position.x, 2);

		// The bandage dropped away from the skin goes back.
		Engine.Drag(bandage.gameObject, new Vector3(4, 3, 0));
		Engine.Run(0.3f);
		Assert.Equal(-3.99f, bandage.transform.position.y, 2);
		Assert.False(bandage.Pointer.activeSelf);
		Assert.False(bandage.BandageApply.activeSelf);

		Engine.Drag(bandage.gameObject, scene.Skin.transform.position);
		Assert.True(bandage.BandageApply.activeSelf);
		Engine.Run(1.1f);
		Assert.True(bandage == null);
		Assert.False(bandage.Clock.activeSelf);
		Assert.False(bandage.Skin.activeSelf);
		Assert.False(bandage.Wound.activeSelf);
		Assert.False(bandage.Stitches.activeSelf);
		Assert.True(bandage.Baloons.activeSelf);
		Assert.True(bandage.Next.activeSelf);

		bandage.Next.AddComponent<tk2dButton>();
		Click(s, "onNextClick", bandage.Next);
		Assert.Equal(10, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("isExpert"));
		Assert.Equal(10, Game.NextLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("isGameComplete"));
		Assert.Equal(30, Application.loadedLevel);
		NoErrors();
	}

	// J38: the second patient's last step completes the game.
	[Fact]
	public void Bandage_NextForTheSecondPatientCompletesTheGame()
	{
		Game.characterID = 1;
		PlayerPrefs.SetInt("GameLevel", 19);
		Game.NextLevel = 20;
		Game.CurrentLevel = 20;
		BandageScene scene = Bandage();
		GameObject button = Parts(Box("Next", null, 3, 3));
		button.AddComponent<tk2dButton>();
		Engine.Frame();
		Assert.Contains("Level_2_20_4", Engine.events);
		Assert.Equal("wound2", scene.LegWound.GetComponent<tk2dSprite>().spriteName);

		Click(scene.gameObject, "onNextClick", button);
		Assert.Equal(1, PlayerPrefs.GetInt("isGameComplete"));
		Assert.Equal(0, Game.NextLevel);
		Assert.Equal(0, Game.CurrentLevel);
		Assert.Equal(19, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal(30, Application.loadedLevel);
		NoErrors();
	}

	// J38: the scissor that trims the placed skin (isSkinCutting) keeps the scene's pointer, removes the skin, shows Next.
	[Fact]
	public void SkinTrim_ScissorOnItsPointerRemovesTheSkinPartsAndShowsNext()
	{
		DragScissor scissor = Script<DragScissor>("Scissor", 0, -4.23f);
		scissor.isSkinCutting = true;
		Place(scissor.pointer, 0.5f, 0.5f, false);
		scissor.ScissorAnim.SetActive(false);
		scissor.Next.SetActive(false);
		scissor.Baloons.SetActive(false);
		Kids(scissor.Skin, 3, 1, 1, 1);

		Engine.Drag(scissor.gameObject, new Vector3(3, 0, 0));
		Engine.Run(0.3f);
		Assert.Equal(-4.23f, scissor.transform.position.y, 2);
		Assert.Equal(0.5f, scissor.pointer.transform.position.x, 2);
		Assert.False(scissor.pointer.activeSelf);
		Assert.False(scissor.ScissorAnim.activeSelf);

		Engine.Drag(scissor.gameObject, new Vector3(0.5f, 0.5f, 0));
		Assert.True(scissor.ScissorAnim.activeSelf);
		Assert.False(scissor.GetComponent<MeshRenderer>().enabled);
		Engine.Run(5f);
		Assert.Equal(7f, scissor.Skin.transform.GetChild(2).position.x, 2);
		Assert.True(scissor.Next.activeSelf == false);
		Engine.Run(5.1f);
		Assert.False(scissor.Clock.activeSelf);
		Assert.True(scissor.Baloons.activeSelf);
		Assert.True(scissor.Next.activeSelf);
		Assert.Equal(-5f, scissor.Skin.transform.GetChild(0).position.x, 2);
		Assert.True(scissor == null);
		Assert.True(scissor.ScissorAnim == null);
		NoErrors();
	}
}
