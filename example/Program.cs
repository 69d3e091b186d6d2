// Starts the game: the host's part for its first scenes, built in code (the Unity scenes are not in the
// repository). Loads the main menu, presses Play, picks patient "1", taps a level and Intern.
using System;
using UnityEngine;
using UnityHost;

static class Program
{
	/// <summary>
	/// Holds the Intern object that LevelScene builds and also gives to the map as Internbtn, so
	/// Main can pass this same object to onInternClick; it stays null until the LevelSelection
	/// scene has been built.
	/// </summary>
	static GameObject intern;

	/// <summary>
	/// Creates a named object and parents it when a parent is given. The active state is set last,
	/// so an object made with active false still exists in the hierarchy but starts hidden.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject o = new GameObject(name);
		if (parent != null) o.transform.SetParent(parent.transform);
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// Builds a named parent with one child called Text that carries a tk2dTextMesh, and returns
	/// the parent, not the child.
	/// </summary>
	static GameObject Text(string name, GameObject parent)
	{
		GameObject o = Make(name, parent);
		Make("Text", o).AddComponent<tk2dTextMesh>();
		return o;
	}

	/// <summary>
	/// Builder for build index 0. The Music object gets its audio, music and keep-on-load scripts.
	/// ExitMenu and MusicOn start inactive, while Loading and MusicOff start active.
	/// </summary>
	static void MainMenuScene()
	{
		GameObject music = Make("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicControllar>();
		music.AddComponent<DontDestoryObject>();
		MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
		menu.exitMenu = Make("ExitMenu", null, false);
		menu.Loading = Make("Loading");
		menu.MusicOnBtn = Make("MusicOn", null, false);
		menu.MusicOffBtn = Make("MusicOff");
	}

	static void CharacterScene()
	{
		CharacterSelection selection = Make("CharacterSelection").AddComponent<CharacterSelection>();
		selection.MY_Scroller = Make("Scroller");
		selection.loading = Make("Loading", null, false);
		Text("SceneBox", null).AddComponent<Animator>();
		// Makes two items named 0 and 1 under the scroller; Main finds the one named 1 and sends
		// its tk2dUIItem with onCharacterClick.
		for (int i = 0; i < 2; i++) Make(i.ToString(), selection.MY_Scroller).AddComponent<tk2dUIItem>();
	}

	static void LevelScene()
	{
		LevelSelection map = Make("LevelSelection").AddComponent<LevelSelection>();
		map.Levels = Make("Levels");
		map.Blue = Make("Blue");
		map.Locks = Make("Locks");
		for (int i = 0; i < 20; i++)
		{
			// Node 0 is named ShavingScene, the name Main finds and taps later; nodes 1 to 19 are
			// named Level2 to Level20 because the name uses i + 1.
			GameObject node = Make(i == 0 ? "ShavingScene" : "Level" + (i + 1), map.Levels, false);
			// Integer division puts ten nodes in each row: i = 0 gives (-4.5, -1.5) and i = 13
			// gives (-1.5, 1.5).
			node.transform.position = new Vector3(i % 10 - 4.5f, i / 10 * 3 - 1.5f, 0);
			node.AddComponent<tk2dButton>();
			Make("Blue" + i, map.Blue, false).AddComponent<tk2dButton>();
			Make("Lock" + i, map.Locks);
		}
		map.Pointer = Make("Pointer");
		map.Pointer.AddComponent<Animator>();
		map.StarParticle = Make("StarParticle");
		map.Expertbtn = Make("Expert");
		map.Expertbtn.AddComponent<tk2dButton>();
		Make("Lock", map.Expertbtn);
		map.Internbtn = intern = Make("Intern");
		map.My_Scroller = Make("Scroller");
		map.My_Scroller.AddComponent<tk2dUIScrollableArea>();
		Make("Map", map.My_Scroller);
		Make("Content", map.My_Scroller);
		map.PopUp = Make("PopUp", null, false);
		GameObject panel = Make("Panel", map.PopUp);
		for (int i = 0; i < 9; i++) Make("Part" + i, panel);
		// GetChild(2) is Part2 and GetChild(8) is Part8 only because the Part loop above has
		// already run; reordering these loops changes which part receives the titles and which
		// receives the patients.
		for (int i = 0; i < 20; i++) Make("Title" + i, panel.transform.GetChild(2).gameObject, false);
		for (int i = 0; i < 10; i++)
		{
			GameObject patients = Make("Patients" + i, panel.transform.GetChild(8).gameObject);
			Make("Patient0", patients, false);
			Make("Patient1", patients, false);
		}
		map.LifePopUp = Make("LifePopUp", null, false);
		map.LifeCoins = Make("LifeCoins", null, false);
		map.LifeBar = Text("LifeBar", null);
		map.CoinsBar = Text("CoinsBar", null);
		GameObject store = Make("Store");
		for (int i = 0; i < 5; i++)
		{
			// Of the five store parts, only Part0 to Part2 start active.
			GameObject part = Make("Part" + i, store, i < 3);
			Text("Reward", part);
			Make("Extra1", part);
			Make("Extra2", part);
		}
	}

	/// <summary>
	/// Runs engine frames of Engine.Step seconds until the total reaches the given seconds. After
	/// each frame it compares the active scene name with the last one seen and prints a line only
	/// when a load has switched it.
	/// </summary>
	static void Play(float seconds)
	{
		string scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		for (float t = 0; t < seconds; t += Engine.Step)
		{
			Engine.Frame();
			string now = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
			if (now != scene) Console.WriteLine($"[{Engine.time:F2}s] scene loaded: {now} (build index {Application.loadedLevel})");
			scene = now;
		}
	}

	static void Main()
	{
		Engine.Reset();
		// Keeps the main camera across scene loads, so it survives the three loads that follow.
		UnityEngine.Object.DontDestroyOnLoad(Engine.MainCamera().gameObject);
		Engine.AddScene("MainMenu", 0, MainMenuScene);
		Engine.AddScene("CharacterSelection", 1, CharacterScene);
		Engine.AddScene("LevelSelection", 2, LevelScene);
		// ShavingScene is registered at index 5 with no builder, so loading it gives an empty
		// scene.
		Engine.AddScene("ShavingScene", 5);
		// Life and coin values are set before the first load; Main prints them again at the end,
		// so the output shows what the run changed.
		PlayerPrefs.SetInt("UserLife", 3);
		PlayerPrefs.SetInt("TotalCoins", 100);

		Application.LoadLevel(0);
		Play(1f);
		Console.WriteLine("press Play");
		// Each step sends a message by name to an object found in the scene that the previous step
		// loaded. It then runs frames so that delayed loads and tweens can finish before the next
		// Find.
		GameObject.Find("MainMenu").SendMessage("Play");
		Play(1f);
		Console.WriteLine("pick patient 1");
		GameObject.Find("CharacterSelection").SendMessage("onCharacterClick", GameObject.Find("1").GetComponent<tk2dUIItem>());
		Play(4f);
		Console.WriteLine("tap level ShavingScene");
		GameObject.Find("LevelSelection").SendMessage("LevelClick", GameObject.Find("ShavingScene"));
		Play(2f);
		// GameObject.Find returns only active objects, so a non-null result here means the PopUp
		// is being shown.
		Console.WriteLine($"pointer at {GameObject.Find("Pointer").transform.position}, popup shown: {GameObject.Find("PopUp") != null}; press Intern");
		GameObject.Find("LevelSelection").SendMessage("onInternClick", intern);
		Play(0.5f);

		Console.WriteLine("analytics events: " + string.Join(", ", Engine.events));
		Console.WriteLine($"GameManager: characterID {GameManager.Instance.characterID}, CurrentLevel {GameManager.Instance.CurrentLevel}, isExpert {GameManager.Instance.isExpert}");
		foreach (string key in new[] { "UserLife", "TotalCoins", "GameLevel", "isExpert" })
			Console.WriteLine($"PlayerPrefs {key} = {PlayerPrefs.GetInt(key)}");
		Console.WriteLine(Engine.errors.Count == 0 ? "no script errors" : $"{Engine.errors.Count} script errors");
	}
}
