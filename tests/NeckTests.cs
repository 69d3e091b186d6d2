using UnityEngine;
using UnityHost;
using Xunit;

// J26 neck 1: X-ray, J27 neck 2-3: surgery, J28 neck 4: stitching.
public class NeckTests : World
{
	static GameObject Child(GameObject parent, string name) =>
		Box(name, parent, parent.transform.position.x, parent.transform.position.y);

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
		Game.characterID = 1;
		XrayScene scene = Xray();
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

		Engine.Drag(camera.gameObject, new Vector3(2, 0, 0));
		Assert.Equal(new Vector3(2.15f, -0.28f, 0), camera.transform.position);
		Assert.Equal(9, Application.loadedLevel);
		Engine.Run(1f);
		Assert.Equal("MiniGame", SceneManager().name);

		Application.LoadLevel(9);
		Engine.Frame();
		Click(Xray().gameObject, "onBackClick");
		Assert.Equal(2, Application.loadedLevel);
		Application.LoadLevel(9);
		Engine.Frame();
		Click(Xray().gameObject, "onNextClick");
		Assert.Equal(10, Application.loadedLevel);
		NoErrors();
	}

	static UnityEngine.SceneManagement.Scene SceneManager() => UnityEngine.SceneManagement.SceneManager.GetActiveScene();

	[Fact]
	public void RetractorOneThenTwoBringsThePinAndNextRaisesTheLevel()
	{
		Engine.AddScene("NeckStitching", 12);
		Engine.AddScene("Last", 30);
		Application.LoadLevel(12);
		Engine.Frame();
		PlayerPrefs.SetInt("GameLevel", 3);
		NeckStitchingScene scene = Script<NeckStitchingScene>("Scene", 50, 50);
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
		Assert.True(scene.pointer.activeSelf);
		Assert.Equal(-2f, scene.pointer.transform.position.x, 2);

		Click(scene.gameObject, "OnRetracter1Click");
		Assert.False(scene.pointer.activeSelf);
		Assert.False(second.enabled);
		Engine.Run(1f);
		Assert.Equal(-6f, scene.Retracter1.transform.position.x, 2);
		Assert.True(second.enabled);
		Assert.True(scene.pointer.activeSelf);
		Assert.Equal(2f, scene.pointer.transform.position.x, 2);

		Click(scene.gameObject, "OnRetracter2Click");
		Engine.Run(1f);
		Assert.Equal(6f, scene.Retracter2.transform.position.x, 2);
		Assert.Equal(0f, scene.Pin.transform.position.x, 2);
		Assert.True(scene.woundanim.GetComponent<Animator>().enabled);
		Assert.False(scene.pointer.activeSelf);

		GameObject next = Box("Next");
		tk2dButton button = next.AddComponent<tk2dButton>();
		Click(scene.gameObject, "onNextClick", next);
		Assert.False(button.enabled);
		Assert.Equal(6, PlayerPrefs.GetInt("GameLevel"));
		Assert.Equal(1, Game.NextLevel);
		Assert.Equal(30, Application.loadedLevel);
		NoErrors();
	}
}
