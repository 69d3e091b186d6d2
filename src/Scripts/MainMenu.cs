/*
 * Main menu handlers. Play loads the next scene in build order, two buttons open store pages, and
 * the music buttons start or stop the AudioSource on the MusicControllar object. Escape toggles an
 * exit dialog and freezes game time while it is open.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class MainMenu : MonoBehaviour 
{
	public GameObject exitMenu,Loading;
	public GameObject MusicOnBtn,MusicOffBtn;
	void Start()
	{
		Analytics.CustomEvent("Level_1");
	}

	void Update () {
	// Setting Time.timeScale to 0 pauses anything driven by scaled time while the dialog is up.
	// Closing it, by Escape or NoExit, restores 1.
	if (Input.GetKeyDown (KeyCode.Escape))
		{
			
				if(!exitMenu.activeSelf)
				{
					
					Time.timeScale = 0.0f;
					exitMenu.SetActive(true);
				}
				else
				{
				   Time.timeScale = 1.0f;
				   exitMenu.SetActive(false);
				}

		}
	}

	public	void Play()
	{
		Application.LoadLevel (Application.loadedLevel+1);
	}
	public void RateUs()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.dranozo.multiple.surgery.hospital.Docotor2018");
	}
	public void MoreFun()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=AM+Games");
	}
	public void MusicOn()
	{
		Debug.Log("MusicOn MusicOn MusicOn");
		// The buttons swap, so only the one for the opposite action is visible.
		MusicOffBtn.SetActive(true);
		MusicOnBtn.SetActive(false);
		// FindObjectOfType returns null when no active MusicControllar exists, and this line would
		// then throw.
		FindObjectOfType<MusicControllar>().gameObject.GetComponent<AudioSource>().Play();
	}
	public void MusicOff()
	{
		Debug.Log("MusicOff MusicOff MusicOff");
		MusicOffBtn.SetActive(false);
		MusicOnBtn.SetActive(true);
		FindObjectOfType<MusicControllar>().gameObject.GetComponent<AudioSource>().Stop();
	}
	public void OpenFB()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.dranozo.multiple.surgery.hospital.Docotor2018");
	}
	public void YesExit()
	{
		Application.Quit();
	}
	public void NoExit()
	{
		Time.timeScale = 1.0f;
		exitMenu.SetActive(false);
	}
}
