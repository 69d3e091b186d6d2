/*
 * Runs the knee scene's cleaning, bone-straightening and screw steps as a chain of public entry
 * points. Button handlers show the pointer for a tool, and the "collided" methods lock the tool,
 * play its animation or sound, and time the next step with Invoke or a coroutine. The screw step
 * runs in order: UpScrewBtnPressed, USCollidedWithPointer, showUperSmallScrew after one second,
 * then the same for the lower screw. The shared GameManager.Instance.ToolCounter picks which entry
 * of gpTools is visible, and callShowNextTool moves it forward by one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Analytics;

public class KneeHeartCleaning : MonoBehaviour {

	public GameObject[] gpTools ;
	//tool1
	public GameObject Cleaner ;
	public GameObject CleanerPointers ;
	//tool2
	public GameObject BoneStraightner ;
	public GameObject BSPointer ;
	public GameObject LegBone ;
	public GameObject CreamTube ;
	public GameObject Drop ;
	public GameObject Pointers ;
	public GameObject BonePicker ;
	public GameObject tray ;
	//tool3
	public GameObject Drill ;
	public GameObject DrillPointers ;
	public GameObject screwDriver ;
	public GameObject Up_Screw ;
	public GameObject Dn_Screw ;
	//tool4
	public GameObject nextButton;
	public GameObject Balloons;
	public GameObject lodingImage;
	public GameObject Clock;

	// Use this for initialization
	void Start () {

				// A characterID of 0 sends one analytics event, and every other value sends the
				// second one.
				if (GameManager.Instance.characterID == 0)
						Analytics.CustomEvent ("Level_2_8_3");
				else
						Analytics.CustomEvent ("Level_2_18_3");

		}

		public void CleanerBtnPressed ()
		{
				CleanerPointers.SetActive (true);
		}

		public void CreamBtnPressed ()
		{
				Pointers.SetActive (true);
		}

		public void BSBtnPressed ()
		{
				BSPointer.SetActive (true);
		}

		public void DrillBtnPressed ()
		{
				DrillPointers.SetActive (true);
		}

		public void UpScrewBtnPressed ()
		{
				// Children 0 and 1 of DrillPointers are the upper and lower screw pointers.
				// Children 2 and 3 serve as screw target positions and are revealed once each
				// screw is placed.
				DrillPointers.transform.GetChild (0).gameObject.SetActive (true);
		}

		public void DnScrewBtnPressed ()
		{
				DrillPointers.transform.GetChild (1).gameObject.SetActive (true);
		}

		public void USCollidedWithPointer ()
		{
				DrillPointers.transform.GetChild (0).gameObject.SetActive (false);
				// The world x and y of child 2 are written into the screw's localPosition, with z
				// fixed at 1.
				Up_Screw.transform.localPosition = new Vector3 (DrillPointers.transform.GetChild (2).gameObject.transform.position.x, DrillPointers.transform.GetChild (2).gameObject.transform.position.y, 1);
				Up_Screw.GetComponent<Animator> ().enabled = true;
				// After one second showUperSmallScrew hides this screw and brings out the lower
				// one.
				Invoke ("showUperSmallScrew", 1);
		}

		public void DSCollidedWithPointer ()
		{
				DrillPointers.transform.GetChild (1).gameObject.SetActive (false);
				Dn_Screw.transform.localPosition = new Vector3 (DrillPointers.transform.GetChild (3).gameObject.transform.position.x, DrillPointers.transform.GetChild (3).gameObject.transform.position.y, 1);
				Dn_Screw.GetComponent<Animator> ().enabled = true;
				Invoke ("showLowerSmallScrew", 1);
		}

		public void ChangeSDImage ()
		{
				// The method schedules itself again every 0.5 s, so the screwdriver keeps
				// switching between its own mesh and the mesh of its first child until
				// CancelInvokeScrewDriver runs.
				Invoke ("ChangeSDImage", 0.5F);
				if (screwDriver.GetComponent<MeshRenderer> ().enabled == true) {
						screwDriver.GetComponent<MeshRenderer> ().enabled = false;
						screwDriver.transform.GetChild (0).gameObject.GetComponent<MeshRenderer> ().enabled = true;
				} else {
						screwDriver.GetComponent<MeshRenderer> ().enabled = true;
						screwDriver.transform.GetChild (0).gameObject.GetComponent<MeshRenderer> ().enabled = false;
				}
		}

		public void CancelInvokeScrewDriver ()
		{
				// CancelInvoke with no arguments stops every pending Invoke on this behaviour, not
				// only the screwdriver flicker. A pending showUperSmallScrew or
				// showLowerSmallScrew is stopped as well.
				CancelInvoke ();
		}

		public void RepositionScrewDriver ()
		{
				screwDriver.transform.localPosition = new Vector3 (5.5F, -2.87f, 0);
		}

		public void showUperSmallScrew ()
		{
				Dn_Screw.SetActive (true);
				Up_Screw.SetActive (false);
				DrillPointers.transform.GetChild (2).gameObject.SetActive (true);
		}

		public void showLowerSmallScrew ()
		{
				Dn_Screw.SetActive (false);
				DrillPointers.transform.GetChild (3).gameObject.SetActive (true);
				// Once the lower screw is in, the screwdriver appears and both screw pointers are
				// shown again for the next step.
				screwDriver.SetActive (true);
				DrillPointers.transform.GetChild (0).gameObject.SetActive (true);
				DrillPointers.transform.GetChild (1).gameObject.SetActive (true);
		}

		public void BSCollidedWithCotton ()
		{
				// The collider and the drag script are turned off so the straightener cannot be
				// picked up or dragged again during its animation.
				BoneStraightner.GetComponent<BoxCollider> ().enabled = false;
				BoneStraightner.GetComponent<DragAndColide> ().enabled = false;
				BoneStraightner.GetComponent<DragAndColide> ().isDragging = false;
				BSPointer.SetActive (false);
				BoneStraightner.transform.localPosition = new Vector3 (0.17F, 1.35f, 0);
				BoneStraightner.GetComponent<Animator> ().enabled = true;
				LegBone.GetComponent<AudioSource> ().Play ();
				// Over one second the leg bone's z rotation goes to 0, and x and y keep their
				// current values.
				iTween.RotateTo (LegBone, iTween.Hash ("x", LegBone.transform.rotation.eulerAngles.x, "y", LegBone.transform.rotation.eulerAngles.y, "z", 0f, "time", 1f, "easeType", iTween.EaseType.linear));
				StartCoroutine (MoveBSOut ());
		}

		IEnumerator MoveBSOut ()
		{
				yield return new WaitForSeconds (2f);	
				callShowNextTool ();

		}

		public void callShowNextTool ()
		{
				Debug.Log ("show tool number = " + GameManager.Instance.ToolCounter);
				// Example: a counter of 1 becomes 2, then gpTools[1] is hidden and gpTools[2] is
				// shown. The new counter must stay below gpTools.Length.
				GameManager.Instance.ToolCounter = GameManager.Instance.ToolCounter + 1;
				gpTools [GameManager.Instance.ToolCounter - 1].SetActive (false);
				gpTools [GameManager.Instance.ToolCounter].SetActive (true);

		}

		public void NextScene ()
		{
				// The counter is reset before loading so the scene at the next build index starts
				// at its first tool.
				GameManager.Instance.ToolCounter = 0;
				Application.LoadLevel (Application.loadedLevel + 1);
		}

		public void PreviousScene ()
		{
				GameManager.Instance.ToolCounter = 0;
				Application.LoadLevel (Application.loadedLevel - 1);
		}
}
