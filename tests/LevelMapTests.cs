/*
 * Drives the level map scene through the coin reward paid on return from the result screen, taps
 * on map nodes, the Intern and Expert entries, and the lives store. Map() builds the object tree
 * the map script reads. The first test calls it after the load frame; the others pass it to
 * AddScene as the scene's builder. State passes between steps through the PlayerPrefs keys
 * GameLevel, UserLife and TotalCoins and the static Game flags, so each test sets these before
 * loading scene 2. Engine.Frame and Engine.Run advance simulated time, and some assertions sit
 * between runs to catch an animation midway.
 */
using UnityEngine;
using UnityHost;
using Xunit;

// Level map and lives store.
public class LevelMapTests : World
{
	LevelSelection map;
	/// <summary>
	/// earnCoin's single child is the offer that the coins buttons show, and buyCoins carries the
	/// EarnCoins script, whose own buttons the expert test clicks directly.
	/// </summary>
	GameObject store, earnCoin, buyCoins;

	// The map scene: 20 nodes (finished ones have a blue twin of the same name), locks, the level popup,
	// the lives popup, the store's reward (3) and life-bought (4) banners, and the coins store.
	void Map()
	{
		store = Obj("Store", null, 0, -50);
		Kids(store, 5, 0, -50, 1);
		// Only banners 3 and 4 get a text mesh under their first child, because the tests read
		// "+25", "+50" and "+1" from there; they start hidden so that their activation can be
		// asserted.
		for (int i = 3; i <= 4; i++)
		{
			GameObject banner = store.transform.GetChild(i).gameObject;
			Kids(banner, 3, 0, -50, 1);
			Obj("Text", banner.transform.GetChild(0).gameObject).AddComponent<tk2dTextMesh>();
			banner.SetActive(false);
		}
		earnCoin = Obj("EarnCoin", null, 0, 50);
		Obj("Offer", earnCoin, 0, 50, false);
		buyCoins = Obj("BuyCoins", null, 0, 60);
		buyCoins.AddComponent<EarnCoins>();

		map = Script<LevelSelection>("Map", 50, 50);
		GameObject[] nodes = Kids(map.Levels, 20, 0, 0, 2);
		GameObject[] blue = Kids(map.Blue, 20, 0, 0, 2, false);
		Kids(map.Locks, 20, 0, 0, 2);
		for (int i = 0; i < 20; i++)
		{
			// A node and its blue twin share the name Level<i>; clicking the blue Level1 below
			// yields CurrentLevel 1.
			nodes[i].name = blue[i].name = "Level" + i;
			nodes[i].AddComponent<tk2dButton>();
			blue[i].AddComponent<tk2dButton>();
		}
		// The Expert button starts disabled with a Lock child; the expert test expects the map to
		// enable it and hide the lock when the isExpert pref is 1.
		map.Expertbtn.AddComponent<tk2dButton>().enabled = false;
		Obj("Lock", map.Expertbtn);
		// The scroller starts disabled; the first test expects it to be enabled once the pointer's
		// walk ends.
		map.My_Scroller.AddComponent<tk2dUIScrollableArea>().enabled = false;
		Kids(map.My_Scroller, 2, 500, 500);
		GameObject panel = Obj("Panel", map.PopUp);
		// The popup panel starts at zero scale. Its child 2 holds 20 hidden entries, one per
		// level, and its child 8 holds 10 patients with two hidden parts each; the first test
		// expects entries 2/1 and 8/1/0 to be shown for level 1 and patient 0.
		panel.transform.localScale = new Vector3(0, 0, 0);
		Kids(panel, 9, 500, 500);
		Kids(panel.transform.GetChild(2).gameObject, 20, 500, 500, 1, false);
		foreach (GameObject patient in Kids(panel.transform.GetChild(8).gameObject, 10, 500, 500))
			Kids(patient, 2, 500, 500, 1, false);
		map.PopUp.SetActive(false);
		map.LifePopUp.SetActive(false);
		map.LifeCoins.SetActive(false);
		Obj("Text", map.LifeBar).AddComponent<tk2dTextMesh>();
		Obj("Text", map.CoinsBar).AddComponent<tk2dTextMesh>();
	}

	/// <summary>
	/// Reads the text mesh that Map() adds as the bar's first child.
	/// </summary>
	static string Text(GameObject bar) => bar.transform.GetChild(0).GetComponent<tk2dTextMesh>().text;
	/// <summary>
	/// Follows the child indices in order, so Child(store, 3, 0) is the first child of store's
	/// child 3.
	/// </summary>
	static GameObject Child(GameObject o, params int[] path)
	{
		foreach (int i in path) o = o.transform.GetChild(i).gameObject;
		return o;
	}
	/// <summary>
	/// This is a world position, because the pointer and the star are compared by world x.
	/// </summary>
	static Vector3 Node(GameObject levels, int i) => levels.transform.GetChild(i).position;

	[Fact]
	public void BackFromLastTheMapRewardsCoinsWalksToTheNextNodeAndInternLoadsIt()
	{
		// The scene indices match the LoadLevel numbers: 2 is the map and 5 is the level that
		// Intern opens.
		Engine.AddScene("LevelSelection", 2);
		Engine.AddScene("Level1", 5);
		PlayerPrefs.SetInt("GameLevel", 3);
		PlayerPrefs.SetInt("UserLife", 3);
		PlayerPrefs.SetInt("TotalCoins", 40);
		// isFromLast together with isFirstTime marks a return from the result screen; the test
		// expects a coin reward and a walk from CurrentLevel 2 to NextLevel 3.
		Game.isFirstTime = Game.isFromLast = true;
		Game.CurrentLevel = 2;
		Game.NextLevel = 3;
		Application.LoadLevel(2);
		Engine.Frame();
		Map();
		Engine.Frame();
		// After one frame the bars show the stored values from before the reward: 3 lives and 40
		// coins.
		Assert.Equal("3", Text(map.LifeBar));
		Assert.Equal("40", Text(map.CoinsBar));

		Engine.Frame();
		Assert.Contains("Level_2", Engine.events);
		// One more frame pays the reward. The pref goes from 40 to 40 + 25 = 65, banner 3 shows
		// +25 and isFromLast is cleared.
		Assert.Equal(65, PlayerPrefs.GetInt("TotalCoins"));
		Assert.True(Child(store, 3).activeSelf);
		Assert.Equal("+25", Text(Child(store, 3, 0)));
		Assert.False(Game.isFromLast);
		// With GameLevel 3, nodes 0 to 2 show as finished (blue), nodes from 3 on stay plain, and
		// locks cover only the nodes after 3.
		for (int i = 0; i < 20; i++)
		{
			Assert.Equal(i < 3, Child(map.Blue, i).activeSelf);
			Assert.Equal(i >= 3, Child(map.Levels, i).activeSelf);
			Assert.Equal(i > 3, Child(map.Locks, i).activeSelf);
		}
		// The pointer stands 0.05 to the left of its node and starts at node 2, while the star
		// marks node 3.
		Assert.Equal(Node(map.Levels, 2).x - 0.05f, map.Pointer.transform.position.x, 3);
		Assert.Equal(Node(map.Levels, 3).x, map.StarParticle.transform.position.x, 3);

		// The map scrolls, then the pointer walks to the next node and the map can be scrolled.
		Engine.Run(1.6f);
		// After 1.6 s the scroller's second child has scrolled to y 0 and the pointer has reached
		// node 3.
		Assert.Equal(0f, Child(map.My_Scroller, 1).transform.position.y, 3);
		Assert.Equal(Node(map.Levels, 3).x - 0.05f, map.Pointer.transform.position.x, 3);
		Assert.True(map.My_Scroller.GetComponent<tk2dUIScrollableArea>().enabled);
		Engine.Run(1f);
		// The coins bar catches up with the pref only after the banner time: 2.6 s in, it shows 65
		// and banner 3 is hidden.
		Assert.Equal("65", Text(map.CoinsBar));
		Assert.False(Child(store, 3).activeSelf);

		// A finished node tapped: the pointer walks back to it, node by node, and its popup opens.
		Click(map.gameObject, "LevelClick", Child(map.Blue, 1));
		// The popup waits for the pointer's walk back from node 3 to node 1, so it is still hidden
		// right after the click.
		Assert.False(map.PopUp.activeSelf);
		Engine.Run(1.6f);
		Assert.Equal(Node(map.Levels, 1).x - 0.05f, map.Pointer.transform.position.x, 3);
		Assert.True(map.PopUp.activeSelf);
		// The popup entries for level 1 and patient 0 are shown, and CurrentLevel follows the
		// tapped node.
		Assert.True(Child(map.PopUp, 0, 2, 1).activeSelf);
		Assert.True(Child(map.PopUp, 0, 8, 1, 0).activeSelf);
		Assert.Equal(1, Game.CurrentLevel);
		Assert.Equal(0, Game.characterID);

		// Intern opens scene 5 without touching lives: isExpert stays false and UserLife stays 3.
		Click(map.gameObject, "onInternClick", map.Internbtn);
		Assert.Equal("Level1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.False(Game.isExpert);
		Assert.Equal(3, PlayerPrefs.GetInt("UserLife"));
		NoErrors();
	}

	[Fact]
	public void ExpertNeedsTwoLivesAndLivesAreBoughtWithCoins()
	{
		Engine.AddScene("MainMenu", 0);
		Engine.AddScene("CharacterSelection", 1);
		// Here Map is the builder for scene 2, so the map's objects exist as soon as the scene
		// loads.
		Engine.AddScene("LevelSelection", 2, Map);
		Engine.AddScene("Level1", 5);
		PlayerPrefs.SetInt("GameLevel", 1);
		// An isExpert pref of 1 unlocks the Expert button, but with UserLife 1 the Expert entry
		// cannot start the level.
		PlayerPrefs.SetInt("isExpert", 1);
		PlayerPrefs.SetInt("UserLife", 1);
		Game.isFirstTime = Game.isFromLast = Game.isExpert = true;
		Game.CurrentLevel = Game.NextLevel = 1;
		Application.LoadLevel(2);
		Engine.Frame();
		// The reward here is +50, which brings TotalCoins from nothing stored to 50.
		Engine.Run(1.2f);
		Assert.Equal("+50", Text(Child(store, 3, 0)));
		Assert.Equal(50, PlayerPrefs.GetInt("TotalCoins"));
		Assert.True(map.Expertbtn.GetComponent<tk2dButton>().enabled);
		Assert.False(Child(map.Expertbtn, 0).activeSelf);

		// Expert with one life: the level popup closes and the lives popup opens.
		Click(map.gameObject, "LevelClick", Child(map.Levels, 1));
		Assert.True(map.PopUp.activeSelf);
		// Expert needs two lives. With one life the scene stays loaded, the level popup closes,
		// the lives popup opens and no life is taken.
		Click(map.gameObject, "onExpertClick", map.Expertbtn);
		Assert.Equal("LevelSelection", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.False(map.PopUp.activeSelf);
		Assert.True(map.LifePopUp.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("UserLife"));

		// A life for 25 coins: +1 at once, the coins count down one by one.
		Click(map.gameObject, "onLifeClick", Box("25", null, 500, 500));
		Assert.False(map.LifePopUp.activeSelf);
		Assert.True(Child(store, 4).activeSelf);
		Assert.Equal("+1", Text(Child(store, 4, 0)));
		Assert.Equal(2, PlayerPrefs.GetInt("UserLife"));
		// The coins run down over time. At 2.6 s the pref lies between 26 and 49, and 0.6 s later
		// it is 50 − 25 = 25, with banner 4 hidden.
		Engine.Run(2.6f);
		Assert.Equal("2", Text(map.LifeBar));
		Assert.InRange(PlayerPrefs.GetInt("TotalCoins"), 26, 49);
		Engine.Run(0.6f);
		Assert.Equal(25, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal("25", Text(map.CoinsBar));
		Assert.False(Child(store, 4).activeSelf);

		// Too few coins for 2 lives: the coins popup instead; from it, the coins store.
		Click(map.gameObject, "onLifeClick", Box("50", null, 500, 500));
		Assert.True(map.LifeCoins.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("UserLife"));
		Assert.Equal(25, PlayerPrefs.GetInt("TotalCoins"));
		Click(map.gameObject, "onCoinsClick");
		Assert.False(map.LifeCoins.activeSelf);
		// onCoinsClick brings the earn-coins panel to (0, 0, -2.99) and shows its offer. The offer
		// is hidden again so that the EarnCoins click can be seen to show it once more.
		Assert.Equal(new Vector3(0, 0, -2.99f), earnCoin.transform.position);
		Assert.True(Child(earnCoin, 0).activeSelf);
		Child(earnCoin, 0).SetActive(false);
		// EarnCoins.onCoinsClick hides its own object and shows the offer; onCrossClick, run on
		// the reactivated object, hides it as well.
		Click(buyCoins, "onCoinsClick");
		Assert.False(buyCoins.activeSelf);
		Assert.True(Child(earnCoin, 0).activeSelf);
		buyCoins.SetActive(true);
		Click(buyCoins, "onCrossClick");
		Assert.False(buyCoins.activeSelf);

		// Two lives now: Expert takes them and opens the level.
		Click(map.gameObject, "LevelClick", Child(map.Levels, 1));
		// With two lives, Expert spends both (2 → 0), sets isExpert and loads Level1.
		Click(map.gameObject, "onExpertClick", map.Expertbtn);
		Assert.Equal("Level1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Equal(0, PlayerPrefs.GetInt("UserLife"));
		Assert.True(Game.isExpert);

		// Back -> patient selection; Home (no level popup up) -> scene 0.
		Application.LoadLevel(2);
		Engine.Frame();
		// Back from the map leads to scene 1, and Home leads to scene 0.
		Click(map.gameObject, "onBackClick");
		Assert.Equal("CharacterSelection", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Application.LoadLevel(2);
		Engine.Frame();
		Click(map.gameObject, "onHomeClick");
		Assert.Equal(0, Application.loadedLevel);
		NoErrors();
	}

	[Fact]
	public void ASecondLifePackBoughtWhileTheFirstIsCountedTakesItsOwnCoins()
	{
		Engine.AddScene("LevelSelection", 2, Map);
		// 100 coins cover both packs, and the 1.2 s run lets the map settle before buying.
		PlayerPrefs.SetInt("TotalCoins", 100);
		Application.LoadLevel(2);
		Engine.Run(1.2f);

		// 25 and then 50 coins: the second count starts while the first still runs.
		Click(map.gameObject, "onLifeClick", Box("25", null, 500, 500));
		Engine.Run(0.1f);
		// The second purchase comes 0.1 s into the first count, after onLifeButtonClick reopens
		// the lives popup. Each count must take only its own price: 100 − 25 − 50 = 25. The packs
		// give 1 and 2 lives, and the test expects UserLife 3 in total.
		Click(map.gameObject, "onLifeButtonClick");
		Click(map.gameObject, "onLifeClick", Box("50", null, 500, 500));
		Engine.Run(4f);
		Assert.Equal(25, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal("25", Text(map.CoinsBar));
		Assert.Equal(3, PlayerPrefs.GetInt("UserLife"));
		NoErrors();
	}
}
