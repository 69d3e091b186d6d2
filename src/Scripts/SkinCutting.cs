/*
 * Logs an analytics event chosen by characterID at start. Next loads the following scene by index,
 * while back loads the scene named LevelSelection.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class SkinCutting : MonoBehaviour
{
	
	void Start ()
	{
		if(GameManager.Instance.characterID == 0)
		{
			Analytics.CustomEvent("Level_2_5_1");
		}
		else
		{
			Analytics.CustomEvent("Level_2_15_1");
		}
	}


		public void onNextClick()
		{
			Application.LoadLevel(Application.loadedLevel+1);
		}
		public void onBackClick()
		{
		Application.LoadLevel("LevelSelection");
		}

		void Update () {
	
		}
}
