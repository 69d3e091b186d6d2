/*
 * Sets up the scene in one of two modes chosen by isBumpRemove. Only bump-removal mode slides in
 * the picker, bottle and cotton. The next and back buttons update saved progress in PlayerPrefs
 * and load scenes.
 */
using UnityEngine;

public class SwellingRemove : MonoBehaviour {
	public GameObject picker;
	public GameObject Loading;
	public GameObject DetolBottel;
	public GameObject Cotton;
	public bool isBumpRemove;
	// Use this for initialization
	void Start () 
	{
		if (isBumpRemove) 
		{
			// Each mode logs its own analytics event name.
			UnityEngine.Analytics.Analytics.CustomEvent("Level4/1/2");
			picker.SetActive(true);
			iTween.MoveTo (picker, iTween.Hash ("x", 2.48f, "time", 0.7f, "easetype", iTween.EaseType.linear));

			DetolBottel.SetActive(true);
			iTween.MoveTo (DetolBottel, iTween.Hash ("x", -2.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			
			Cotton.SetActive(true);
			iTween.MoveTo (Cotton, iTween.Hash ("x", 2.02f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		}
		else
			UnityEngine.Analytics.Analytics.CustomEvent("Level4/1/4");
		Loading.SetActive (true);
	}
	public void NextButton(GameObject MyButton)

	{
		if(!(isBumpRemove))
		{
			if(PlayerPrefs.GetInt("GameLevel")<4)
				PlayerPrefs.SetInt("GameLevel",4);
		}
		// Disabling the button stops a second press from counting progress twice.
		MyButton.GetComponent<tk2dButton>().enabled=false;
		// LevelAchieved rises by one per press, capped at 32: 31 becomes 32, and 32 stays 32.
		if(PlayerPrefs.GetInt("LevelAchieved")<32)
		{
			PlayerPrefs.SetInt("LevelAchieved",PlayerPrefs.GetInt("LevelAchieved")+1);
		}
		// The Banner call below runs after both the delayed invoke and the scene load request.
		if(PlayerPrefs.GetInt("LevelAchieved")==PlayerPrefs.GetInt("TargetLevel")  && PlayerPrefs.GetInt("GameComplete")!=1)
		{
			Invoke("GoToNextLevel",3.1f);
		}
		else
		{
			Application.LoadLevel ("OperationScene");
		}
		GameObject.Find ("Banner").GetComponent<AvatarandLevelScript>().LevelFunction();
		
	}
	public void GoToNextLevel()
	{
	}
	public void BackButton()
	{
		if (!isBumpRemove) 
		{
			Application.LoadLevel("BumpRemoving");
		}
		else
			Application.LoadLevel("CleaningScene");
	}
	// Update is called once per frame
	void Update () {
	
	}
}
