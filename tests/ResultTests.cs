/*
 * Covers the result scene, the level banner with its ranks and badges, and the profile with its
 * avatar and name. Each scene's objects are built by a helper passed to AddScene, which assigns
 * the local the test reads, so that local is set only after LoadLevel and a frame. The result
 * scene's Yes sets the Game flags the map reads on its return. The banner keeps LevelAchieved and
 * TargetLevel in PlayerPrefs, and the profile saves Saved_Avatar and Saved_Name and restores them
 * on reload.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

// Result screen, rank, profile.
public class ResultTests : World
{
	/// <summary>
	/// Adds a UI Text on its own object for a script's label field.
	/// </summary>
	static Text Label(string name) => Obj(name, null, 2000, 2000).AddComponent<Text>();
	static GameObject Child(GameObject o, int i) => o.transform.GetChild(i).gameObject;
	static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

	LastScene Last()
	{
		LastScene last = Script<LastScene>("Last");
		// Builds ten patients, each with two hidden variants; the result shows patient
		// LastCharacterId in variant characterID.
		foreach (GameObject patient in Kids(last.characters, 10, 0, 0, 2)) Kids(patient, 2, 0, 0, 1, false);
		last.popup.SetActive(false);
		return last;
	}

	[Fact]
	public void ResultShowsThePatientAndNextPatientGoesBackToTheMapWithTheReward()
	{
		LastScene last = null;
		Engine.AddScene("MainMenu", 0);
		Engine.AddScene("LevelSelection", 2);
		Engine.AddScene("Last", 30, () => last = Last());
		// LastCharacterId 3 and characterID 1 select child 3 of characters, variant 1.
		Game.LastCharacterId = 3;
		Game.characterID = 1;
		Application.LoadLevel("Last");
		Engine.Frame(2);
		Assert.True(Child(Child(last.characters, 3), 1).activeSelf);
		Assert.False(Child(Child(last.characters, 3), 0).activeSelf);
		Assert.Contains("Level_3", Engine.events);
		// RateUs and MoreFun open one URL each.
		Click(last.gameObject, "RateUs");
		Click(last.gameObject, "MoreFun");
		Assert.Equal(2, Engine.urls.Count);

		// Next patient asks first; Escape closes the question and nothing loads.
		Click(last.gameObject, "NextPatient");
		Assert.True(last.popup.activeSelf);
		Engine.KeyDown(KeyCode.Escape);
		Engine.Frame();
		Assert.False(last.popup.activeSelf);
		Assert.Equal("Last", Scene);
		Click(last.gameObject, "NextPatient");
		// Yes loads the map with isFromLast and isFirstTime set, the flags under which the map
		// pays its return reward.
		Click(last.gameObject, "onYesClick");
		Assert.Equal("LevelSelection", Scene);
		Assert.True(Game.isFromLast);
		Assert.True(Game.isFirstTime);

		Application.LoadLevel("Last");
		Engine.Frame();
		// After a reload, Home loads MainMenu.
		Click(last.gameObject, "Home");
		Assert.Equal("MainMenu", Scene);
		NoErrors();
	}

	AvatarandLevelScript Banner()
	{
		AvatarandLevelScript banner = Script<AvatarandLevelScript>("Banner");
		// There are nine badges and nine level badges, hidden, and nine grey backgrounds, shown. A
		// reached rank shows its badge and hides its grey background.
		Kids(banner.Badges, 9, 0, 0, 1, false);
		Kids(banner.LevelBadges, 9, 0, 0, 1, false);
		Kids(banner.GreyBackGrounds, 9, 0, 0, 1);
		banner.LevelUp.SetActive(false);
		banner.PopUp.SetActive(false);
		banner.Profile.SetActive(false);
		banner.TargetLevel = Label("Target");
		banner.LevelAchieved = Label("Achieved");
		banner.Rank = Label("Rank");
		return banner;
	}

	[Fact]
	public void ReachingTheTargetLevelShowsLevelUpBadgeAndRankAndSetsTheNextTarget()
	{
		AvatarandLevelScript banner = null;
		Engine.AddScene("ElbowBoneScene", 10, () => banner = Banner());
		Engine.AddScene("StitchScene", 12, () => banner = Banner());
		Engine.AddScene("Last", 30);
		// LevelAchieved 3 gives TargetLevel 4; the target label shows 32 rather than 4, and only
		// badge 0 is shown.
		PlayerPrefs.SetInt("LevelAchieved", 3);
		Application.LoadLevel(10);
		Engine.Frame(2);
		Assert.False(banner.LevelUp.activeSelf);
		Assert.Equal(4, PlayerPrefs.GetInt("TargetLevel"));
		Assert.Equal("3", banner.LevelAchieved.text);
		Assert.Equal("32", banner.TargetLevel.text);
		for (int i = 0; i < 9; i++)
		{
			Assert.Equal(i == 0, Child(banner.Badges, i).activeSelf);
			Assert.Equal(i > 0, Child(banner.GreyBackGrounds, i).activeSelf);
		}
		Click(banner.gameObject, "ShowRankingPopup");
		Assert.True(banner.PopUp.activeSelf);
		Click(banner.gameObject, "onCrossClick");
		Assert.False(banner.PopUp.activeSelf);

		// The step's Next raises LevelAchieved to the target: level up, the step waits for its Next.
		ElbowOperationScript step = Script<ElbowOperationScript>("Step");
		GameObject next = Box("Next", null, 3, -3);
		next.AddComponent<tk2dButton>();
		// Next takes LevelAchieved from 3 to 4. Level-up shows rank Beginner with level badge 1,
		// badge 1 loses its grey background, and the next target is 6.
		Click(step.gameObject, "onNextClick", next);
		Assert.Equal(4, PlayerPrefs.GetInt("LevelAchieved"));
		Assert.True(banner.LevelUp.activeSelf);
		Assert.Equal("Beginner", banner.Rank.text);
		for (int i = 0; i < 9; i++) Assert.Equal(i == 1, Child(banner.LevelBadges, i).activeSelf);
		Assert.True(Child(banner.Badges, 1).activeSelf);
		Assert.False(Child(banner.GreyBackGrounds, 1).activeSelf);
		Assert.Equal(6, PlayerPrefs.GetInt("TargetLevel"));
		Assert.Equal("4", banner.LevelAchieved.text);
		// The step stays in scene 10 even after 3.2 s, and only the banner's Next moves on to
		// scene 11.
		Engine.Run(3.2f);
		Assert.Equal(10, Application.loadedLevel);

		// The ranking stays shut while the level-up is up; its Next goes on to the next step.
		Click(banner.gameObject, "ShowRankingPopup");
		Assert.False(banner.PopUp.activeSelf);
		Click(banner.gameObject, "onNextClick");
		Assert.Equal(11, Application.loadedLevel);

		// The last rank at a surgery's last step: Master, the game complete, its Next -> "Last".
		PlayerPrefs.SetInt("LevelAchieved", 32);
		PlayerPrefs.SetInt("TargetLevel", 32);
		Application.LoadLevel("StitchScene");
		Engine.Frame(2);
		Assert.True(banner.LevelUp.activeSelf);
		Assert.Equal("Master", banner.Rank.text);
		Assert.True(Child(banner.LevelBadges, 8).activeSelf);
		Assert.True(Child(banner.Badges, 8).activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("GameComplete"));
		Click(banner.gameObject, "onNextClick");
		Assert.Equal("Last", Scene);
		NoErrors();
	}

	AvatarLevelScript Profile()
	{
		AvatarLevelScript profile = Script<AvatarLevelScript>("Profile");
		// DP_inGame's image starts disabled, and the six avatars each get their own sprite so that
		// the chosen one can be matched with Assert.Same.
		profile.DP_inGame.AddComponent<Image>().enabled = false;
		profile.Dp_Preview.AddComponent<Image>();
		foreach (GameObject avatar in Kids(profile.Avatars, 6, 0, 0, 1, false)) avatar.AddComponent<Image>().sprite = new Sprite();
		Kids(profile.PopUp, 1, 2000, 2000);
		Parts(Child(profile.PopUp, 0)).GetComponent<Animator>().enabled = false;
		profile.PopUp.SetActive(false);
		profile.PopUp_Wall.SetActive(false);
		profile.RewardPopUp.SetActive(false);
		profile.LevelUpPopUp.SetActive(false);
		profile.Name_Preview = Label("Preview");
		profile.Name_InGame = Label("InGame");
		profile.Entered_Name = Label("Entered");
		profile.Place_Holder = Label("PlaceHolder");
		return profile;
	}

	[Fact]
	public void ChosenAvatarAndNameAreSavedAndShownAgain()
	{
		AvatarLevelScript profile = null;
		Engine.AddScene("MainMenu", 0, () => profile = Profile());
		Application.LoadLevel(0);
		Engine.Frame(2);
		// With nothing saved, the dummy image shows and the in-game picture stays off.
		Assert.True(profile.Dummy_iMAGE.activeSelf);
		Assert.False(profile.DP_inGame.GetComponent<Image>().enabled);

		// The profile does not open over the reward popup.
		profile.RewardPopUp.SetActive(true);
		Click(profile.gameObject, "ShowPopUp");
		Assert.False(profile.PopUp.activeSelf);
		profile.RewardPopUp.SetActive(false);
		Click(profile.gameObject, "ShowPopUp");
		Assert.True(profile.PopUp.activeSelf);
		Assert.True(profile.PopUp_Wall.activeSelf);
		Assert.True(Child(profile.PopUp, 0).GetComponent<Animator>().enabled);

		Sprite chosen = Child(profile.Avatars, 3).GetComponent<Image>().sprite;
		// The clicked object's name, "3", picks avatar 3 for the preview.
		Click(profile.gameObject, "ChangeDP", Box("3", null, 3000, 3000));
		Assert.Same(chosen, profile.Dp_Preview.GetComponent<Image>().sprite);
		profile.Entered_Name.text = "Ann";
		Click(profile.gameObject, "EditName");
		Assert.Equal("Ann", profile.Name_Preview.text);
		// HidePopUp is the step that applies the choice to the in-game picture and name and saves
		// Saved_Avatar 3 and Saved_Name.
		Click(profile.gameObject, "HidePopUp");
		Assert.False(profile.PopUp.activeSelf);
		Assert.False(profile.PopUp_Wall.activeSelf);
		Assert.Same(chosen, profile.DP_inGame.GetComponent<Image>().sprite);
		Assert.True(profile.DP_inGame.GetComponent<Image>().enabled);
		Assert.False(profile.Dummy_iMAGE.activeSelf);
		Assert.Equal("Ann", profile.Name_InGame.text);
		Assert.Equal(3, PlayerPrefs.GetInt("Saved_Avatar"));
		Assert.Equal("Ann", PlayerPrefs.GetString("Saved_Name"));

		// Reloading scene 0 rebuilds the profile, which restores the name, placeholder, preview
		// and avatar, with the picture at scale 1.2.
		Application.LoadLevel(0);
		Engine.Frame(2);
		Assert.Equal("Ann", profile.Name_InGame.text);
		Assert.Equal("Ann", profile.Place_Holder.text);
		Assert.Equal("Ann", profile.Name_Preview.text);
		Assert.Same(Child(profile.Avatars, 3).GetComponent<Image>().sprite, profile.DP_inGame.GetComponent<Image>().sprite);
		Assert.True(profile.DP_inGame.GetComponent<Image>().enabled);
		Assert.Equal(1.2f, profile.DP_inGame.transform.localScale.x, 3);
		Assert.False(profile.Dummy_iMAGE.activeSelf);
		NoErrors();
	}
}
