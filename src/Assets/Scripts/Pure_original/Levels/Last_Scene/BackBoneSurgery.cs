/*
 * Runs the retractor step of the back surgery scene and then moves the player on. Start logs an
 * analytics event chosen by character and sets the shared isScene flag. Tapping Retracter1 slides
 * it aside, and its tween callback then enables Retracter2's button and moves the pointer there.
 * Tapping Retracter2 swaps the back views and starts two tweens whose callbacks hide the rods and
 * then show the second wound. onNextClick saves level progress in PlayerPrefs, advances NextLevel
 * and loads the "Last" scene.
 */
using UnityEngine;
public class BackBoneSurgery : MonoBehaviour {

	public GameObject Retracter1;
	public GameObject Retracter2;
	public GameObject pointer;
	public GameObject Backview2;
	public GameObject Backview;
	public GameObject woundanim;
	public GameObject Wound2;
	public GameObject Rods;
	public GameObject Pin;
	public GameObject screwAfterTightening;
	// Use this for initialization
	void Start () 
	{
		// characterID 0 logs one event name; every other value logs the other.
		if(GameManager.Instance.characterID==0)
				UnityEngine.Analytics.Analytics.CustomEvent("Level_2_9_3");
		else
			UnityEngine.Analytics.Analytics.CustomEvent("Level_2_19_3");

		// The drag scripts read this flag. DragElectrode1, for example, uses it to choose its
		// pointer depth and how its X-ray sequence ends.
		GameManager.Instance.isScene = true;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onBackClick()
	{
		// Goes back by build index, so this scene must sit directly after the previous step in the
		// build order.
		Application.LoadLevel(Application.loadedLevel - 1);      
	}

	public void onNextClick(GameObject MyButton)
	{
		// Disabling the button first stops a second tap from running the progress update and the
		// NextLevel increment again before the load happens.
		MyButton.GetComponent<tk2dButton>().enabled = false;

          if(GameManager.Instance.characterID==0)
             {
               // GameLevel is only ever raised. A stored 5 becomes 9, while a stored 12 stays 12.
               if(PlayerPrefs.GetInt("GameLevel") < 9)
                PlayerPrefs.SetInt("GameLevel",9);
             }
            else
             {
               if(PlayerPrefs.GetInt("GameLevel") < 19)
                    PlayerPrefs.SetInt("GameLevel",19);
             }

        GameManager.Instance.NextLevel=GameManager.Instance.NextLevel+1;
		Application.LoadLevel("Last");
	}

	public void OnRetracter1Click()
		{
			// When the 1 s linear move to x=6 finishes, iTween calls OpenRetracter2Button by name
			// on this gameObject.
			iTween.MoveTo(Retracter1,iTween.Hash("x",6f,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","OpenRetracter2Button"));
			pointer.SetActive(false);
		}



	public void OpenRetracter2Button()
	{
		Retracter2.GetComponent<tk2dButton>().enabled = true;
		pointer.transform.position=Retracter2.transform.position;
		pointer.SetActive(true);
	}


	public void OnRetracter2Click()
		{
			iTween.MoveTo(Retracter2,iTween.Hash("x",-6f,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","RemoveRods"));

			// Both tweens run at once. Retracter2 finishes after 1 s and calls RemoveRods, and
			// Backview2 finishes after 2 s and calls ShowWound2, so the rods are gone before the
			// second wound appears.
			iTween.MoveTo(Backview2,iTween.Hash("x",0f,"time",2f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","ShowWound2"));
			Backview2.SetActive(true);
			Backview.SetActive(false);
			woundanim.SetActive(true);
			pointer.SetActive(false);
		}

	public void ShowWound2()
		{
			pointer.SetActive(false);
			// This needs woundanim to have at least five children.
			woundanim.transform.GetChild(4).gameObject.SetActiveRecursively(false);
			iTween.MoveTo(Pin,iTween.Hash("y",-4f,"time",0.3f));
			Wound2.SetActive(true);
			// With its Animator disabled, Wound2 is shown as a still image.
			Wound2.GetComponent<Animator>().enabled = false;
		}

	public void RemoveRods()
		{
			Rods.SetActive(false);
			screwAfterTightening.SetActive(false);
		}

}
