/*
 * Handles the next and back buttons of an operation step and advances the saved level progress
 * before leaving.
 */
using UnityEngine;

public class ElbowOperationScript : MonoBehaviour {

	void Start () {
	}
	public void onNextClick(GameObject MyButton)
	{
		// Disabling the button stops a second click from raising the level twice.
		MyButton.GetComponent<tk2dButton>().enabled = false;
		// Caps LevelAchieved at 32: from 31 it becomes 32, and from 32 it stays.
		if(PlayerPrefs.GetInt("LevelAchieved") < 32)
		{
			PlayerPrefs.SetInt("LevelAchieved",PlayerPrefs.GetInt("LevelAchieved") + 1);
		}
		if(PlayerPrefs.GetInt("LevelAchieved") == PlayerPrefs.GetInt("TargetLevel") && PlayerPrefs.GetInt("GameComplete") != 1)
		{
			Invoke("GoToNextLevel",3.1f);
		}
		else 
		{
			Application.LoadLevel("ElbowStitchingScene");
		}
		GameObject.Find("Banner").GetComponent<AvatarandLevelScript>().LevelFunction();
	}
	public void GoToNextLevel()
	{
	}
	public void onBackClick()
	{
		Application.LoadLevel("ElbowSkinCutting");
	}	

	void Update () {
	}
}
