/*
 * Sends an analytics event chosen by characterID on start, swaps the wound sprite for character 1,
 * and slides the skin and needle into place; its buttons reset ToolCounter, update GameManager and
 * PlayerPrefs progress, and load another scene.
 */
using UnityEngine.Analytics;
using UnityEngine;

public class BandageScene : MonoBehaviour {

	public GameObject LegWound;
	public GameObject Skin;
	public GameObject Needle;
	// Use this for initialization

	void Start () {
		// Character 0 gets one event name; every other ID, including 1, gets the second.
		if (GameManager.Instance.characterID == 0) {
			Analytics.CustomEvent("Level_2_10_4");
		}
		else {
			Analytics.CustomEvent("Level_2_20_4");
		}

		if (GameManager.Instance.characterID == 1) {
			LegWound.GetComponent<tk2dSprite>().SetSprite("wound2");
		}
		iTween.MoveTo (Skin, iTween.Hash ("x", 0.46f, "time", 1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Needle, iTween.Hash ("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
	}

	//done on button click
	public void onNextClick(GameObject MyButton)//To load next level
	{
		GameManager.Instance.ToolCounter = 0;
		MyButton.GetComponent<tk2dButton>().enabled = false;
		// GameLevel is raised to 10 and isExpert is set only when GameLevel is below 10, so a
		// replay does not advance NextLevel again.
		if (PlayerPrefs.GetInt ("GameLevel") < 10) {
			PlayerPrefs.SetInt ("isExpert", 1);
			PlayerPrefs.SetInt ("GameLevel", 10);
			GameManager.Instance.NextLevel = GameManager.Instance.NextLevel + 1;
				}

		if(GameManager.Instance.characterID == 1)
		{
			PlayerPrefs.SetInt("isGameComplete",1);
			GameManager.Instance.CurrentLevel=0;
			GameManager.Instance.NextLevel=0;

		}
		Application.LoadLevel ("Last");

	}

	//done on button click
	public void onBackClick()//To Load Previous Level if they want to change
	{GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel(Application.loadedLevel - 1);

	}
	void  Update (){

}
}
