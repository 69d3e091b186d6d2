/*
 * Drives the neck stitching step. On start it logs an analytics event chosen by character, shows
 * that character and points at the first retractor. Clicking retractor 1 slides it off. When that
 * tween ends, retractor 2's button is enabled and the pointer moves to it. Clicking retractor 2
 * slides it off the other way, brings in the pin and starts the wound animation and sound.
 * onNextClick stores level progress and loads the "Last" scene.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class NeckStitchingScene : MonoBehaviour {
	public GameObject Retracter1;
	public GameObject Retracter2;
	public GameObject Characters;
	public GameObject pointer;
	public GameObject woundanim;
	public GameObject Pin;
	
	// Use this for initialization
	void Start () {
		if(GameManager.Instance.characterID==0)
		{
			Analytics.CustomEvent("Level_2_6_4");
		}
		else
		{
			Analytics.CustomEvent("Level_2_16_4");
		}
		
		pointer.transform.position = Retracter1.transform.position;
		pointer.SetActive(true);
		// characterID is used directly as a child index, so Characters needs one child per
		// character in ID order.
		Characters.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
	}
	
	public void onNextClick(GameObject MyButton)
	{
		// The button is disabled first because each call adds one to NextLevel, and a second click
		// would skip a level.
		MyButton.GetComponent<tk2dButton>().enabled=false;
		if(GameManager.Instance.characterID==0)
		{
			// Stored progress is only raised, never lowered: a stored 3 becomes 6, while a stored
			// 9 stays 9.
			if(PlayerPrefs.GetInt("GameLevel")<6)
			{
				PlayerPrefs.SetInt("GameLevel",6);
			}
		}
		else
		{
			if(PlayerPrefs.GetInt("GameLevel")<16)
			{
				PlayerPrefs.SetInt("GameLevel",16);
			}
		}
		GameManager.Instance.NextLevel = GameManager.Instance.NextLevel+1;
		Application.LoadLevel("Last");
	}
	
	public void onBackClick()
	{
		// Goes back by build index, so this scene must sit directly after the previous step in the
		// build list.
		Application.LoadLevel(Application.loadedLevel-1);
	}
	
	public void OnRetracter1Click()
	{
		// OpenRetracter2Button is called on this scene object once the 1 s slide ends, so
		// retractor 2 cannot be used before retractor 1 is out of the way.
		iTween.MoveTo(Retracter1, iTween.Hash("x",-6f,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","OpenRetracter2Button"));
		pointer.SetActive(false);
	}
	
	public void OpenRetracter2Button()
	{
		Retracter2.GetComponent<tk2dButton>().enabled=true;
		pointer.transform.position = Retracter2.transform.position;
		pointer.SetActive(true);
	}
	
	public void OnRetracter2Click()
	{
		iTween.MoveTo(Retracter2, iTween.Hash("x",6f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(Pin, iTween.Hash("x",0f,"time",1f,"easetype",iTween.EaseType.linear));
		woundanim.GetComponent<Animator>().enabled = true;
		woundanim.GetComponent<AudioSource>().enabled = true;
		pointer.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
