/*
 * Sends one analytics event on start, chosen by whether the character ID is 0. Next loads the
 * following build index, and back returns to LevelSelection.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class ElbowCleaningScene : MonoBehaviour {

	public GameObject Clock;

	void Start () {
		if(GameManager.Instance.characterID == 0)
		{
			Analytics.CustomEvent("Level_2_2_1");
		}
		else
		{
			Analytics.CustomEvent("Level_2_12_1");
		}
	}
	public void onNextClick()
	{
		Application.LoadLevel (Application.loadedLevel + 1);
	}
	
	public void onBackClick()
	{
		Application.LoadLevel("LevelSelection");
	}

	void Update () {
	}
}
