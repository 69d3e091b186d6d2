/*
 * Runs the skin cutting step. Start logs analytics and shows the character's child indexed by
 * characterID, taking that child's first child as OpenChest. Tool buttons only reveal pointers;
 * the collision callbacks move each tool on. The marker draws its line and then leaves, after
 * which callShowNextTool advances GameManager's shared ToolCounter to swap the visible gpTools
 * entry. The left opener snaps into place and reveals the right one, which starts OpenChestWithAni
 * to spread both openers and show the balloons and next button.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class LegSkinCuttingScene : MonoBehaviour 
{
	public GameObject marker;
	public GameObject markerLine;
	public GameObject markerPointer;
    public GameObject Clock;
    public GameObject scalpel;
    public GameObject scalpelPointers;
    public GameObject cutComplete;
    public GameObject leftOpener;
    public GameObject rightOpener;
    public GameObject leftOpenerPointer;
    public GameObject rightOpenerPointer;
    // Chest which is open
    public GameObject OpenChest;
    public GameObject nextButton;
    public GameObject character;
    public GameObject Balloons;
    public GameObject StarParticles;

    public GameObject[] gpTools;
    public tk2dCamera MyCamera;

	void Start()
	{
        if (GameManager.Instance.characterID == 0)
        {
            UnityEngine.Analytics.Analytics.CustomEvent("Level_2_4_2");
        }
        else
        {
            UnityEngine.Analytics.Analytics.CustomEvent("Level_2_14_2");
        }
        // Overwrites any OpenChest set in the inspector with the first child of the active
        // character.
        OpenChest = character.transform.GetChild(GameManager.Instance.characterID).gameObject.transform.GetChild(0).gameObject;
        character.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
	}

	
	public void MarkerBtnPressed()
	{
        markerPointer.SetActive(true);
	}
    public void ScalpelBtnPressed() 
    {
        scalpelPointers.SetActive(true);
    }
    public void LeftOpenerBtnPressed()
    {
        leftOpenerPointer.SetActive(true);
    }
    public void RightOpenerBtnPressed()
    {
        rightOpenerPointer.SetActive(true);
    }

	public void MarkerCollidedWithPointer()
	{
		markerPointer.SetActive(false);
		markerLine.SetActive(true);
        marker.GetComponent<moveTo>().enabled = true;
		markerLine.SetActive(true);
		StartCoroutine(MoveMarkerOut());
	}

    public void leftOpennerCollidedWithPointer()
    {
        gpTools[2].GetComponent<AudioSource>().Play();
        leftOpener.GetComponent<BoxCollider>().enabled = false;
        leftOpenerPointer.SetActive(false);
        leftOpener.transform.localScale = new Vector3(1f, 1f);
        // The opener is locked in place: its collider is turned off, its scale, rotation and local
        // position are fixed, and only then is the right opener shown.
        leftOpener.transform.rotation = Quaternion.Euler(0, 0, 0);
        leftOpener.transform.localPosition = new Vector3(-1.2f, 0.71f, 0f);
        rightOpener.SetActive(true);
    }
    public void RightOpennerCollidedWithPointer() 
    {
        gpTools[2].GetComponent<AudioSource>().Play();
        rightOpener.GetComponent<BoxCollider>().enabled = false;
        rightOpenerPointer.SetActive(false);
        rightOpener.transform.localScale = new Vector3(1f, 1f);
        rightOpener.transform.rotation = Quaternion.Euler(0, 0, 0);
        rightOpener.transform.localPosition = new Vector3(1.41f, 0.68f, 0f);
        StartCoroutine(OpenChestWithAni());
    }

	/// <summary>
	/// After 2 s the marker's moveTo is turned off and its line sound stopped; it is flagged
	/// MoveOutOfScreen and turned on again, and one second later the next tool is shown.
	/// </summary>
	IEnumerator MoveMarkerOut()
	{
		yield return new WaitForSeconds(2f);
        marker.GetComponent<moveTo>().enabled = false;
        markerLine.GetComponent<AudioSource>().Stop();
        marker.GetComponent<moveTo>().MoveOutOfScreen = true;
        marker.GetComponent<moveTo>().enabled = true;
		yield return new WaitForSeconds(1f);
        callShowNextTool();
	}

    /// <summary>
    /// Swaps the cut view for the open chest, spreads the openers to x = -1.85 and 2.02 over 1 s,
    /// and after 2 s hides the clock and shows the balloons and next button.
    /// </summary>
    IEnumerator OpenChestWithAni()
    {
        cutComplete.SetActive(false);
        OpenChest.SetActive(true);
        iTween.MoveTo(leftOpener, iTween.Hash("x", -1.85f, "time", 1f, "easeType", iTween.EaseType.linear));
        iTween.MoveTo(rightOpener,iTween.Hash("x", 2.02f, "time", 1f, "easeType", iTween.EaseType.linear));
        yield return new WaitForSeconds(2f);
        Clock.SetActive(false);
        Balloons.SetActive(true);
        nextButton.SetActive(true);
    }

    /// <summary>
    /// StarParticles is turned off and on so it is activated again even when already active.
    /// ToolCounter 0 becomes 1, which hides gpTools[0] and shows gpTools[1], so gpTools must be
    /// longer than the new count.
    /// </summary>
    public void callShowNextTool()
    {
        StarParticles.SetActive(false);
        StarParticles.SetActive(true);
        Debug.Log("show tool number = " + GameManager.Instance.ToolCounter);
        GameManager.Instance.ToolCounter++;
        gpTools[GameManager.Instance.ToolCounter-1].SetActive(false);
        gpTools[GameManager.Instance.ToolCounter].SetActive(true);
    }

    /// <summary>
    /// ToolCounter lives on GameManager and outlives the scene, so both navigation methods zero it
    /// before loading.
    /// </summary>
    public void NextScene() 
    {
        GameManager.Instance.ToolCounter = 0;
        Application.LoadLevel(Application.loadedLevel + 1);
    } 
    public void PreviousScene() 
    {
        GameManager.Instance.ToolCounter = 0;
        Application.LoadLevel(Application.loadedLevel - 1);
    }
}
