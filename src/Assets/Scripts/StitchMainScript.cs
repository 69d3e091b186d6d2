/*
 * Logs a start event by character. On next, it records progress in GameLevel, raising it to 1 or
 * 11 depending on the character but never lowering it, then loads the Last scene.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class StitchMainScript : MonoBehaviour
{
	public GameObject Clock;

	private void Start()
	{
		if (GameManager.Instance.characterID == 0)
		{
			Analytics.CustomEvent("Level_2_1_4");
		}
		else
		{
			Analytics.CustomEvent("Level_2_11_4");
		}
	}

	private void Update()
	{
	}

	public void onNextClick(GameObject MyButton)
	{
		// Disables the button so repeated clicks cannot advance twice.
		MyButton.GetComponent<tk2dButton>().enabled = false;
		if (GameManager.Instance.characterID == 0)
		{
			if (PlayerPrefs.GetInt("GameLevel") < 1)
			{
				PlayerPrefs.SetInt("GameLevel", 1);
			}
		}
		else if (PlayerPrefs.GetInt("GameLevel") < 11)
		{
			PlayerPrefs.SetInt("GameLevel", 11);
		}
		GameManager.Instance.NextLevel++;
		Application.LoadLevel("Last");
	}

	public void onBackClick()
	{
		Application.LoadLevel(Application.loadedLevel - 1);
	}
}
