/*
 * Sets up the shaving scene: Start sends one analytics event chosen by whether characterID is 0,
 * and shows that character's hair child; the buttons load the next scene by build index or the
 * LevelSelection scene.
 */
using UnityEngine;

public class ShavingScene : MonoBehaviour {

	public GameObject Hairs;
	public GameObject Clock;

	// Use this for initialization
	void Start () 
	{
		if(GameManager.Instance.characterID==0)
		{
			UnityEngine.Analytics.Analytics.CustomEvent ("Level_2_1_1");
		}
		else
		{
			UnityEngine.Analytics.Analytics.CustomEvent ("Level_2_11_1");
		}
		Hairs.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
	}
	public void onNextClick()
	{
		// Relies on scene build order: the next scene is the one one build index past the current
		// scene.
		Application.LoadLevel(Application.loadedLevel + 1);
	}
	public void onBackClick()
	{
		Application.LoadLevel("LevelSelection");
	}
}
