/*
 * Closing scene: on load it shows the character chosen by the last and current character ids and
 * logs an analytics event. It then offers buttons to open store pages, go home, or show a popup
 * whose Yes handler returns to level selection with GameManager flags set.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class LastScene : MonoBehaviour {
	
	public GameObject characters;
	public GameObject Loading;
	public GameObject popup;
	int id;
	// Use this for initialization
	void Start () {
		// Takes the child of characters at LastCharacterId, then that child's child at
		// characterID; ids 1 and 0 give characters.GetChild(1).GetChild(0). An index out of range
		// throws.
		characters.transform.GetChild(GameManager.Instance.LastCharacterId).transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
        Analytics.CustomEvent("Level_3");
    }
	public void MoreFun()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	public void RateUs()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.multiple.surgery.hospital.Docotor2018");	
	}
	
	public void onYesClick()
	{
		GameManager.Instance.isFirstTime = true;	
        GameManager.Instance.isFromLast = true;	
		Application.LoadLevel("LevelSelection");
	}
	public void NextPatient()
	{
		popup.SetActive(true);
	}
	public void Home()
	{
		Application.LoadLevel("MainMenu");	
	}
	// Update is called once per frame
	void Update () {
		// Escape, which Android's back button also raises, only closes the popup.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			popup.SetActive(false);	
		}	
	}
}
