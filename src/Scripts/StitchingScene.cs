/*
 * At start it logs a characterID-based event and shows the pointer. The pointer then walks through
 * the children of Retracters in order, and next saves level progress and loads the scene named
 * Last.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class StitchingScene : MonoBehaviour
{
    public GameObject Retracters, pointer, woundanim,Loading,Pin;
	void Start ()
	{
		if (GameManager.Instance.characterID == 0) {			
			Analytics.CustomEvent ("Level_2_5_4");	
		} else {			
			Analytics.CustomEvent ("Level_2_15_4");	
		}
        pointer.SetActive (true);
	}

	public void onNextClick(GameObject MyButton)
	{
		// Disabling the button stops a second click from raising NextLevel twice.
		MyButton.GetComponent<tk2dButton>().enabled = false;
		if(GameManager.Instance.characterID == 0)
		{
			// GameLevel only rises: character 0 records 5 and any other records 15, and a higher
			// saved value is kept. A missing key reads as 0.
			if (PlayerPrefs.GetInt ("GameLevel") < 5) {
				PlayerPrefs.SetInt ("GameLevel", 5);
			}
		}
		else
		{
			if (PlayerPrefs.GetInt ("GameLevel") < 15) {
				PlayerPrefs.SetInt ("GameLevel", 15);
			}
		}

		GameManager.Instance.NextLevel = GameManager.Instance.NextLevel + 1;

		Application.LoadLevel("Last");

	}
	public void onBackClick()
	{
		Application.LoadLevel(Application.loadedLevel-1);
	}
    public void OnRetracterClick(GameObject Ret)
    {
        // Children are named by index. Clicking 0 or 2 sends it right and enables the next child.
        // Clicking 3 ends with the pin and wound animation. Any other name, such as 1, enables
        // child 2. Every branch except 0 and 2 sends the clicked child left.
        if (Ret.name == "0" || Ret.name == "2")
        {
            iTween.MoveTo(Ret, iTween.Hash("x", 9f, "time", 1.0f, "easetype", iTween.EaseType.linear));
            // Only names 0 and 2 reach this parse, so the next index is 1 or 3.
            int i = int.Parse(Ret.name);
            pointer.transform.position = Retracters.transform.GetChild(i + 1).transform.position;
            Retracters.transform.GetChild(i + 1).GetComponent<tk2dButton>().enabled = true;
        }
        else
        {
			if(Ret.name == "3")
			{
				      pointer.SetActive (false);
				      iTween.MoveTo (Pin, iTween.Hash ("x", 0f, "time", 1.0f, "easetype", iTween.EaseType.linear));
				      woundanim.GetComponent<Animator> ().enabled = true;
				      woundanim.GetComponent<AudioSource> ().enabled = true;
			}
			else 
			{
				pointer.transform.position = Retracters.transform.GetChild (2).transform.position;
				Retracters.transform.GetChild (2).GetComponent<tk2dButton> ().enabled = true;
			}
            iTween.MoveTo(Ret, iTween.Hash("x", -9f, "time", 1.0f, "easetype", iTween.EaseType.linear));
        }
    }

	void Update ()
	{
	
	}
}
