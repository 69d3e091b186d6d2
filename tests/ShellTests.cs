/*
 * Covers the start flow: the main menu's music, links and exit menu, the objects kept across
 * loads, the loading bars, and the two intro scenes. Persistent() builds the music and popup
 * objects the way a scene would. When a later scene builds them again, the new copies are
 * destroyed and the first ones survive. The exit menu sets Time.timeScale to 0, No or a second
 * Escape sets it back to 1, and Yes sets Engine.quit.
 */
using UnityEngine;
using UnityHost;
using Xunit;

// Start, main menu, intro.
public class ShellTests : World
{
	// The background music and the popup layer, as the first scene holds them (kept across loads).
	static (AudioSource music, GameObject popups) Persistent()
	{
		// Both locals are assigned inside the Build callback and returned after it.
		AudioSource music = null;
		GameObject popups = null;
		Engine.Build(() =>
		{
			GameObject m = Obj("Music");
			music = m.AddComponent<AudioSource>();
			m.AddComponent<MusicControllar>();
			m.AddComponent<DontDestoryObject>();
			popups = Obj("PopUps");
			popups.AddComponent<DontDestoryObjectPopUp>();
		});
		return (music, popups);
	}

	[Fact]
	public void MenuPlaysMusicOpensLinksAndTheExitMenuPausesTheGame()
	{
		Engine.AddScene("MainMenu", 0);
		Application.LoadLevel(0);
		Engine.Frame();
		AudioSource music = Persistent().music;
		MainMenu menu = Script<MainMenu>("Menu");
		menu.exitMenu.SetActive(false);
		menu.MusicOnBtn.SetActive(false);
		// By the next frame after MainMenu is built, the music is playing.
		Engine.Frame();
		Assert.Contains("Level_1", Engine.events);
		Assert.True(music.playing);

		// MusicOff stops the music and swaps which button shows, and MusicOn reverses both.
		Click(menu.gameObject, "MusicOff");
		Assert.False(music.playing);
		Assert.True(menu.MusicOnBtn.activeSelf);
		Assert.False(menu.MusicOffBtn.activeSelf);
		Click(menu.gameObject, "MusicOn");
		Assert.True(music.playing);
		Assert.False(menu.MusicOnBtn.activeSelf);
		Assert.True(menu.MusicOffBtn.activeSelf);

		// Each link button opens one URL, three in all.
		Click(menu.gameObject, "RateUs");
		Click(menu.gameObject, "MoreFun");
		Click(menu.gameObject, "OpenFB");
		Assert.Equal(3, Engine.urls.Count);
		Assert.Contains("https://play.google.com/store/apps/developer?id=AM+Games", Engine.urls);

		// Escape opens the exit menu and pauses; No closes it and the game runs again.
		Engine.KeyDown(KeyCode.Escape);
		Engine.Frame();
		Assert.True(menu.exitMenu.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Click(menu.gameObject, "NoExit");
		Assert.False(menu.exitMenu.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Engine.quit);

		// Escape twice only opens and closes it; Yes quits.
		Engine.KeyDown(KeyCode.Escape);
		Engine.Frame();
		Engine.KeyDown(KeyCode.Escape);
		Engine.Frame();
		Assert.False(menu.exitMenu.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Engine.KeyDown(KeyCode.Escape);
		Engine.Frame();
		Click(menu.gameObject, "YesExit");
		Assert.True(Engine.quit);
		NoErrors();
	}

	[Fact]
	public void PlayKeepsMusicAndPopupsLoadingBarsHideAndTheIntroLeadsToCheckUp()
	{
		Engine.AddScene("MainMenu", 0);
		Engine.AddScene("CharacterSelection", 1);
		Engine.AddScene("Splash", 2);
		Engine.AddScene("CheckUpScene", 3);
		Application.LoadLevel(0);
		Engine.Frame();
		(AudioSource music, GameObject popups) = Persistent();
		MainMenu menu = Script<MainMenu>("Menu");
		// Play loads scene 1 and destroys the menu, while the music keeps playing.
		Click(menu.gameObject, "Play");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(menu == null);
		Assert.True(music != null && popups != null && music.playing);

		// The next scene holds its own copies: they go, the first ones stay.
		(AudioSource music2, GameObject popups2) = Persistent();
		// One frame later the second copies are gone, and FindObjectOfType finds the first music
		// source.
		Engine.Frame();
		Assert.True(music2 == null && popups2 == null);
		Assert.True(music != null && popups != null);
		Assert.Same(music, Object.FindObjectOfType<MusicControllar>().GetComponent<AudioSource>());

		// Loading bars fill for 3 s, then hide themselves.
		GameObject loading = Obj("Loading");
		GameObject bar = Obj("Bar", loading);
		bar.transform.localScale = new Vector3(0, 1, 1);
		loading.AddComponent<LoadingScreen>();
		GameObject ads = Obj("AdsLoading");
		GameObject adsBar = Obj("Bar", ads);
		adsBar.transform.localScale = new Vector3(0, 1, 1);
		ads.AddComponent<AdsLoadingBar>();
		// At 2.5 s both bars still show; by 3.1 s they are hidden, with both fills at x scale 1.
		Engine.Run(2.5f);
		Assert.True(loading.activeSelf && ads.activeSelf);
		Engine.Run(0.6f);
		Assert.False(loading.activeSelf);
		Assert.False(ads.activeSelf);
		Assert.Equal(1f, bar.transform.localScale.x, 3);
		Assert.Equal(1f, adsBar.transform.localScale.x, 3);

		// The intro for patient 1: doctor and X-ray machine come in, the X-ray shows, Next slides in.
		Game.characterID = 1;
		Application.LoadLevel(2);
		Engine.Frame();
		SplashStory story = Script<SplashStory>("Story");
		Kids(story.Characters, 2, 0, 0, 2, false);
		Kids(story.XrayMachine, 3, 1000, 1000, 1, false);
		// After 1.1 s, patient 1 shows, the doctor is at x -1.86 and the machine is at x 1.78 with
		// its second part on. At 2.9 s its third part shows and Next is at x 2.44.
		Engine.Run(1.1f);
		Assert.True(story.Characters.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(story.Characters.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(-1.86f, story.Doctor.transform.position.x, 2);
		Assert.Equal(1.78f, story.XrayMachine.transform.position.x, 2);
		Assert.True(story.XrayMachine.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(story.XrayMachine.transform.GetChild(2).gameObject.activeSelf);
		Engine.Run(1.8f);
		Assert.True(story.XrayMachine.transform.GetChild(2).gameObject.activeSelf);
		Assert.Equal(2.44f, story.Next.transform.position.x, 2);
		Click(story.gameObject, "NextButton");
		Assert.Equal(3, Application.loadedLevel);

		// The other intro: Next -> "CheckUpScene" with the tool count reset; Back -> the scene before.
		Application.LoadLevel(2);
		Engine.Frame();
		SplashScene splash = Script<SplashScene>("Splash");
		Kids(splash.Characters, 2, 0, 0, 2, false);
		Engine.Frame();
		Assert.True(splash.Characters.transform.GetChild(1).gameObject.activeSelf);
		// NextScene resets ToolCounter from 4 to 0 and loads CheckUpScene, scene 3, while the
		// first music source keeps playing.
		Game.ToolCounter = 4;
		Click(splash.gameObject, "NextScene");
		Assert.Equal("CheckUpScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(0, Game.ToolCounter);
		Assert.True(music != null && music.playing);
		NoErrors();
	}
}
