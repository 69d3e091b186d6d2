/*
 * Checks two menu paths: buying a coin pack adds to the TotalCoins preference, moves the EarnCoin
 * popup to x 7.5 and hides its Offer child, and tapping a patient in character selection stores
 * its id and loads LevelSelection, with Back returning to CharacterSelection.
 */
using UnityEngine;
using UnityHost;
using Xunit;

// Patient selection, coins bought.
public class StoreTests : World
{
	[Fact]
	public void BoughtCoinsCreditTotalAndCloseThePopup()
	{
		// Starting from 40 coins, the 100 pack gives 140 and the 500 pack then gives 640.
		PlayerPrefs.SetInt("TotalCoins", 40);
		GameObject earn = Obj("EarnCoin", null, 0, 0);
		GameObject offer = Obj("Offer", earn);

		Game.Bought100Coins();
		Assert.Equal(140, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal(7.5f, earn.transform.position.x);
		Assert.False(offer.activeSelf);

		Game.Bought500Coins();
		Assert.Equal(640, PlayerPrefs.GetInt("TotalCoins"));
	}

	[Fact]
	public void PatientTappedOpensTheNextScene()
	{
		Engine.AddScene("CharacterSelection", 1);
		Engine.AddScene("LevelSelection", 2);
		Application.LoadLevel(1);
		Engine.Frame();
		CharacterSelection selection = Script<CharacterSelection>("Selection");
		GameObject patient = Box("1");
		tk2dUIItem item = patient.AddComponent<tk2dUIItem>();

		// The tapped item sits on an object named "1"; characterID is expected to become 1 and
		// build index 2 to be loaded.
		Click(selection.gameObject, "onCharacterClick", item);
		Assert.Equal(1, Game.characterID);
		Assert.Equal("LevelSelection", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Equal(2, Application.loadedLevel);

		// The script is looked up again after the scene change, before Back is clicked.
		selection = Script<CharacterSelection>("Selection");
		Click(selection.gameObject, "onBackClick");
		Assert.Equal("CharacterSelection", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		NoErrors();
	}
}
