/*
 * Scene controller for heart cleaning. It holds the tool list and the shared objects that the tool
 * scripts reach, such as Drop, Pointers and the gpTools sound sources. For character 1 it swaps
 * the leg wound sprite. callShowNextTool steps through the tools using GameManager.ToolCounter.
 * The wound cream sequence shows a hint, places the cream and gel, then fades them out and reveals
 * the balloons and the next button.
 */
using UnityEngine;
using System.Collections;

public class SGHeartCleaning : MonoBehaviour
{

	public GameObject[] gpTools;

	public GameObject lazerGun, Pointers, CreamTube,Drop;
	
	public GameObject LegWound,woundCream,woundCreamGel,woundOnStomach;
	
	public GameObject nextButton, Balloons;


	// Use this for initialization
	void Start ()
	{
		if (GameManager.Instance.characterID == 1) {
			LegWound.GetComponent<tk2dSprite>().SetSprite("wound2");
		}
	}

	public void LazerBtnPressed ()
	{
		Pointers.SetActive (true);
	}

	
	
	
	public void CreamBtnPressed ()
	{
		Pointers.SetActive (true);
	}
	
	public void WoundCreamBtnPressed ()
	{

		woundOnStomach.transform.GetChild(0).gameObject.SetActive(true);
	}

	public void WoundCreamCWP()
	{
		// Snaps the cream to a fixed spot relative to its parent and resets its rotation before
		// the gel appears.
		woundCream.transform.localPosition=new Vector3(1.47f, 3.19f,0);
		woundCream.transform.localRotation = Quaternion.Euler (0, 0, 0);
		woundCreamGel.SetActive(true);
		woundOnStomach.transform.GetChild(0).gameObject.SetActive(false);
		StartCoroutine (MoveWoundCreamOut ());
	}
	
	IEnumerator MoveWoundCreamOut ()
	{
		// One second after the cream is placed it moves away and the wound and gel fade. One
		// second later the balloons and the next button appear.
		yield return new WaitForSeconds(1.0f);
		woundCream.GetComponent<moveTo> ().enabled = true;
		woundOnStomach.GetComponent<FadeInOut>().enabled=true;
		woundCreamGel.GetComponent<FadeInOut>().enabled=true;
		woundCream.GetComponent<moveTo> ().enabled = true;
		
		yield return new WaitForSeconds(1.0f);
		Balloons.SetActive(true);
		nextButton.SetActive(true);
		
	}

	public void callShowNextTool ()
	{
		Debug.Log ("show tool number = " + GameManager.Instance.ToolCounter);
		// The counter is raised before indexing. For example, 0 becomes 1, which hides gpTools[0]
		// and shows gpTools[1]; gpTools must have an entry at the new value.
		GameManager.Instance.ToolCounter++;
		gpTools [GameManager.Instance.ToolCounter - 1].SetActive (false);
		gpTools [GameManager.Instance.ToolCounter].SetActive (true);

	}

	public void NextScene ()
	{
		// Reset before leaving so the loaded scene does not start from the old tool count.
		GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel ("SkinScene");
	}

    public void PreviousScene()
    {
        GameManager.Instance.ToolCounter = 0;
        Application.LoadLevel("CheckUpScene");
    }
}
