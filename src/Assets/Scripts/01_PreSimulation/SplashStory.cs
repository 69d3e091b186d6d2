/*
 * Intro sequence: the chosen character is shown and Doctor slides to x -1.86. Its completion calls
 * MoveXrayMachine, whose tween names ShowXray as its completion.
 */
using UnityEngine;
using System.Collections;

public class SplashStory : MonoBehaviour {


	public GameObject Characters;
	public GameObject Doctor;
	public GameObject XrayMachine;
	public GameObject Next;
	bool isFading=false;
	// Use this for initialization
	void Start () {
	
		Characters.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (true);
		iTween.MoveTo (Doctor, iTween.Hash ("x", -1.86f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "MoveXrayMachine"));
	}

	public void MoveXrayMachine()
	{
		iTween.MoveTo (XrayMachine, iTween.Hash ("x", 1.78f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "ShowXray"));
	}
	/// <summary>
	/// Reveals XrayMachine's children 1 and 2, 1.2 s apart, then slides Next in; the machine needs
	/// at least three children.
	/// </summary>
	IEnumerator ShowXray()
	{
		XrayMachine.transform.GetChild (1).gameObject.SetActive (true);
		yield return new WaitForSeconds (1.2f);
		XrayMachine.transform.GetChild (2).gameObject.SetActive (true);
		iTween.MoveTo(Next,iTween.Hash("x",2.44f,"time",0.5f,"easetype",iTween.EaseType.linear));
	}

	public void NextButton()
	{
		// Scenes are loaded by build index, 3 for next and 1 for back, so they depend on the build
		// order.
		UnityEngine.SceneManagement.SceneManager.LoadScene (3);
	}

	public void BackButton()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene (1);
	}
}
