/*
 * Tracks progress through the PlayerPrefs keys LevelAchieved, TargetLevel and GameComplete and
 * shows it as rank badges. Start makes LevelAchieved at least 1, then runs LevelFunction.
 * LevelFunction first compares the achieved level with the target stored earlier, showing the
 * level-up panel and rank badge on a match. It then sets the next target from the band the
 * achieved level falls in and updates the badge strip. The ranking popup reads the same key.
 * onNextClick picks the next scene from the active scene's name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AvatarandLevelScript : MonoBehaviour {

	public GameObject Badges;
	public GameObject PopUp;
	public GameObject LevelUp;
	public GameObject LevelBadges;

	public GameObject GreyBackGrounds;
    public GameObject Profile;
    public GameObject Contents;
    public Text TargetLevel;
	public Text LevelAchieved;
	public Text Rank;

	void Start ()
	{
		// GetInt gives 0 for a missing key, so a first run starts at level 1.
		if(PlayerPrefs.GetInt ("LevelAchieved") == 0)
		{
			PlayerPrefs.SetInt ("LevelAchieved", 1);
		}
		LevelFunction ();
	}
		
	public void LevelFunction()
	{
		// The match test below reads the target written by an earlier call, because the band
		// section later in this method rewrites it. Example: target 4 is stored and the achieved
		// level reaches 4, so Beginner is shown, and then the 4–6 band sets the target to 6.
		if (PlayerPrefs.GetInt ("LevelAchieved") < 2) 
		{
			PlayerPrefs.SetInt ("TargetLevel", 2);
		}
		if (PlayerPrefs.GetInt ("LevelAchieved") == PlayerPrefs.GetInt ("TargetLevel")) 
		{
            
			Debug.Log ("LevelUp");

			// Once GameComplete is 1, later matches still update the rank but no longer open the
			// level-up panel.
			if (PlayerPrefs.GetInt ("GameComplete") != 1) 
			{
				LevelUp.SetActive(true);
			}

			// Clears every rank badge so that at most one of the checks below turns one on.
			for (int i = 0; i < LevelBadges.transform.childCount; i++) 
			{
				LevelBadges.transform.GetChild (i).gameObject.SetActive (false);
			}

			// Targets 2, 4, 6, 8, 10, 12, 18, 24 and 32 map in order to badge children 0 to 8. Any
			// other target shows no badge and leaves the rank text unchanged.
			if (PlayerPrefs.GetInt ("TargetLevel") == 2) 
			{
				Rank.text = "Student";
				LevelBadges.transform.GetChild (0).gameObject.SetActive (true);
			}
			if (PlayerPrefs.GetInt ("TargetLevel") == 4) 
			{
				Rank.text = "Beginner";
				LevelBadges.transform.GetChild (1).gameObject.SetActive (true);
			}
			if (PlayerPrefs.GetInt ("TargetLevel") == 6) 
			{
				Rank.text = "Intern";
				LevelBadges.transform.GetChild (2).gameObject.SetActive (true);
			}
			if (PlayerPrefs.GetInt ("TargetLevel") == 8) 
			{
				Rank.text = "Junior Doctor";
				LevelBadges.transform.GetChild (3).gameObject.SetActive (true);
			}
			if (PlayerPrefs.GetInt ("TargetLevel") == 10) 
			{
				Rank.text = "Doctor";
				LevelBadges.transform.GetChild (4).gameObject.SetActive (true);
			}
			if (PlayerPrefs.GetInt ("TargetLevel") == 12) 
			{
				Rank.text = "Surgeon";
				LevelBadges.transform.GetChild (5).gameObject.SetActive (true);
			}
			if (PlayerPrefs.GetInt ("TargetLevel") == 18) 
			{
				Rank.text = "Sr.Surgeon";
				LevelBadges.transform.GetChild (6).gameObject.SetActive (true);
			}
			if (PlayerPrefs.GetInt ("TargetLevel") == 24) 
			{
				Rank.text = "Specialist";
				LevelBadges.transform.GetChild (7).gameObject.SetActive (true);
			}
			if (PlayerPrefs.GetInt ("TargetLevel") == 32)
			{
				// Reaching target 32 marks the game complete, which stops future level-up panels.
				PlayerPrefs.SetInt ("GameComplete", 1);
				Rank.text = "Master";
				LevelBadges.transform.GetChild (8).gameObject.SetActive (true);
			}
		}

		// Each band from one threshold up to the next stores the upper threshold as the target. It
		// hides the first k grey overlays and shows the rest, and activates only badge k−1, where
		// k is the band's position. Example: level 7 falls in 6–8, so the target becomes 8, greys
		// 0–2 are hidden, and badge 2 is shown. Level 1 matches no band and leaves the strip
		// unchanged.
		if (PlayerPrefs.GetInt ("LevelAchieved") >= 2 && PlayerPrefs.GetInt ("LevelAchieved") < 4) 
		{
			PlayerPrefs.SetInt ("TargetLevel", 4);
			// Indexes GreyBackGrounds by the Badges count, so GreyBackGrounds needs at least as
			// many children as Badges.
			for (int i = 0; i < Badges.transform.childCount; i++) 
			{
				if (i == 0) 
				{
					GreyBackGrounds.transform.GetChild (i).gameObject.SetActive (false);
				} 
				else 
				{
					GreyBackGrounds.transform.GetChild (i).gameObject.SetActive (true);
				}
				Badges.transform.GetChild (i).gameObject.SetActive (false);
			}
			Badges.transform.GetChild (0).gameObject.SetActive (true);
		} 
		else if (PlayerPrefs.GetInt ("LevelAchieved") >= 4 && PlayerPrefs.GetInt ("LevelAchieved") < 6) 
		{
			PlayerPrefs.SetInt ("TargetLevel", 6);
			for (int i = 0; i < Badges.transform.childCount; i++) 
			{
				if (i < 2) 
				{
					GreyBackGrounds.transform.GetChild (i).gameObject.SetActive (false);
				} 
				else 
				{
					GreyBackGrounds.transform.GetChild (i).gameObject.SetActive (true);
				}
				Badges.transform.GetChild (i).gameObject.SetActive (false);
			}
			Badges.transform.GetChild (1).gameObject.SetActive (true);
		} 
		else if (PlayerPrefs.GetInt ("LevelAchieved") >= 6 && PlayerPrefs.GetInt ("LevelAchieved") < 8) 
		{
			PlayerPrefs.SetInt ("TargetLevel", 8);
			for (int i = 0; i < Badges.transform.childCount; i++) 
			{
				if (i < 3) 
				{
					GreyBackGrounds.transform.GetChild (i).gameObject.SetActive (false);
				} 
				else 
				{
					GreyBackGrounds.transform.GetChild (i).gameObject.SetActive (true);
				}
				Badges.transform.GetChild (i).gameObject.SetActive (false);
			}
			Badges.transform.GetChild (2).gameObject.SetActive (true);
		} 
		else if ( PlayerPrefs.GetInt ("LevelAchieved") >= 8 && PlayerPrefs.GetInt ("LevelAchieved") < 10) 
		{
			PlayerPrefs.SetInt ("TargetLevel", 10);
			for (int i = 0; i < Badges.transform.childCount; i++) 
			{
				if (i < 4) 
				{
					GreyBackGrounds.transform.GetChild (i).gameObject.SetActive (false);
				} 
				else 
				{
					GreyBackGrounds.transform.GetChild (i).gameObject.SetActive (true);
				}
				Badges.transform.GetChild (i).gameObject.SetActive (false);
			}
			Badges.transform.GetChild (3).gameObject.SetActive (true);
		} 
		else if (PlayerPrefs.GetInt ("LevelAchieved") >= 10 && PlayerPrefs.GetInt ("LevelAchieved") < 12) 
		{
			PlayerPrefs.SetInt ("TargetLevel", 12);
			for (int i = 0; i < Badges.transform.childCount; i++) 
			{
				if (i < 5) 
				{
					GreyBackGrounds.transform.GetChild (i).gameObject.SetActive (false);
				} 
				else 
				{
					GreyBackGrounds.transform.GetChild (i).gameObject.SetActive (true);
				}
				Badges.transform.GetChild (i).gameObject.SetActive (false);
			}
			Badges.transform.GetChild (4).gameObject.SetActive (true);
		} 
		else if (PlayerPrefs.GetInt ("LevelAchieved") >= 12 &&  PlayerPrefs.GetInt ("LevelAchieved") < 18) 
		{
			PlayerPrefs.SetInt ("TargetLevel", 18);
			for (int i = 0; i < Badges.transform.childCount; i++) 
			{
				if (i < 6) 
				{
					GreyBackGrounds.transform.GetChild (i).gameObject.SetActive (false);
				} 
				else 
				{
					GreyBackGrounds.transform.GetChild (i).gameObject.SetActive (true);
				}
				Badges.transform.GetChild (i).gameObject.SetActive (false);
			}
			Badges.transform.GetChild (5).gameObject.SetActive (true);
		}
		else if (PlayerPrefs.GetInt ("LevelAchieved") >= 18 &&  PlayerPrefs.GetInt ("LevelAchieved") < 24) 
		{
			PlayerPrefs.SetInt ("TargetLevel", 24);
			for (int i = 0; i < Badges.transform.childCount; i++) 
			{
				if (i < 7) 
				{
					GreyBackGrounds.transform.GetChild (i).gameObject.SetActive (false);
				} 
				else 
				{
					GreyBackGrounds.transform.GetChild (i).gameObject.SetActive (true);
				}
				Badges.transform.GetChild (i).gameObject.SetActive (false);
			}
			Badges.transform.GetChild (6).gameObject.SetActive (true);
		} 
		else if (PlayerPrefs.GetInt ("LevelAchieved") >= 24 && PlayerPrefs.GetInt ("LevelAchieved") < 32) 
		{
			PlayerPrefs.SetInt ("TargetLevel", 32);
			for (int i = 0; i < Badges.transform.childCount; i++) 
			{
				if (i < 8) 
				{
					GreyBackGrounds.transform.GetChild (i).gameObject.SetActive (false);
				} 
				else 
				{
					GreyBackGrounds.transform.GetChild (i).gameObject.SetActive (true);
				}
				Badges.transform.GetChild (i).gameObject.SetActive (false);
			}
			Badges.transform.GetChild (7).gameObject.SetActive (true);
		}  
		else if (PlayerPrefs.GetInt ("LevelAchieved") >= 32) 
		{
			for (int i = 0; i < Badges.transform.childCount; i++) {
				if (i < 9) {
					GreyBackGrounds.transform.GetChild (i).gameObject.SetActive (false);
				} else {
					GreyBackGrounds.transform.GetChild (i).gameObject.SetActive (true);
				}
				Badges.transform.GetChild (i).gameObject.SetActive (false);
			}
			Badges.transform.GetChild (8).gameObject.SetActive (true);
		}

		// Shows the final threshold 32, not the stored TargetLevel.
		TargetLevel.text = 32.ToString ();
		LevelAchieved.text = PlayerPrefs.GetInt ("LevelAchieved").ToString ();
	}

	public void ShowRankingPopup()
	{
        // Opens only while neither the level-up panel nor the profile is showing.
        if(!LevelUp.activeSelf)
        {
            if(!Profile.activeSelf)
            {
                PopUp.SetActive(true);
                // Below 24 the list sits at the origin. From 24 it shifts to x 9.26 and then
                // tweens up over 1 second: to y 5.26 for 24–31, or to y 6.36 for 32 and above.
                if(PlayerPrefs.GetInt("LevelAchieved") < 24)
                {
                    Contents.transform.localPosition = new Vector3(0, 0, 0);
                }
                else
                {
                    Contents.transform.localPosition = new Vector3(9.26f, 0, 0);
                }
                if(PlayerPrefs.GetInt("LevelAchieved") >= 24 && PlayerPrefs.GetInt("LevelAchieved") < 32)
                {
                    iTween.MoveTo(Contents, iTween.Hash("y", 5.26f, "time", 1f, "easetype", iTween.EaseType.linear));
                }
                else if (PlayerPrefs.GetInt("LevelAchieved") >= 32)
                {
                    iTween.MoveTo(Contents, iTween.Hash("y", 6.36f, "time", 1f, "easetype", iTween.EaseType.linear));
                }
            }
        }
	}

	public void onCrossClick()
	{
		PopUp.SetActive (false);
	}

	public void onNextClick()
	{
		LevelUp.SetActive (false);
		string sceneName = SceneManager.GetActiveScene().name;

		// After these five scenes the game goes to the scene named Last; any other scene loads the
		// next build index.
		if (sceneName == "StitchScene" || sceneName == "ElbowStitchScene" || sceneName == "LegskinJoiningScene" || sceneName == "AbdominalskinJoiningScene" || sceneName == "ShoulderStitchingScene") 
		{
			Application.LoadLevel ("Last");
		} 
		else
		{
			Application.LoadLevel (Application.loadedLevel + 1);
		}
	}

    void Update() {
    }
}
