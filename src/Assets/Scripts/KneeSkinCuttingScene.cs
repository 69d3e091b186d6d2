/*
 * Runs the knee skin-cutting scene: marker, then scalpel, then the left and right openers. Tool
 * buttons show pointer objects, and the "collided" methods hide the pointer and continue. The
 * marker draws its line and leaves. Placing the left opener reveals the right one, and placing the
 * right one opens the wound and shows the finish controls. ToolCounter in GameManager indexes
 * gpTools, and callShowNextTool advances it, including when KneeScalpelDMC calls it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Analytics;

public class KneeSkinCuttingScene : MonoBehaviour {

		public GameObject marker ;
		public GameObject markerLine ;
		public GameObject markerPointer ;

		public GameObject scalpel ;
		public GameObject scalpelPointers ;
	
		public GameObject cutComplete;

		public GameObject leftOpener ;
		public GameObject rightOpener ;
		public GameObject leftOpenerPointer ;
		public GameObject rightOpenerPointer ;
		public GameObject OpenChest ;
		public GameObject nextButton ;
		public GameObject Balloons ;
		public GameObject Clock ;

		public  GameObject[] gpTools ;

	void Start () {

		if (GameManager.Instance.characterID == 0)
			Analytics.CustomEvent("Level_2_8_2");
		else
			Analytics.CustomEvent("Level_2_18_2");
	}
	
	public void MarkerBtnPressed()
	{
				markerPointer.SetActive (true);
		}

		public void ScalpelBtnPressed()
		{		
				scalpelPointers.SetActive (true);
		}

		public void LeftOpenerBtnPressed()
		{
				leftOpenerPointer.SetActive (true);
		}

		public void RightOpenerBtnPressed()
		{
				rightOpenerPointer.SetActive (true);
		}

		public void MarkerCollidedWithPointer()
		{
				markerPointer.SetActive (false);
				markerLine.SetActive (true);
				// Turning on moveTo starts the marker's motion, and MoveMarkerOut later stops it
				// and sends it away.
				marker.GetComponent<moveTo> ().enabled = true;
				StartCoroutine (MoveMarkerOut ());
		}


		public void leftOpennerCollidedWithPointer()
		{
				// The audio on gpTools[2] is the placement sound, so gpTools needs at least three
				// entries.
				gpTools [2].GetComponent<AudioSource> ().Play ();
				leftOpener.GetComponent<BoxCollider> ().enabled = false;
				leftOpenerPointer.SetActive (false);
				leftOpener.transform.localScale = new Vector3 (1f, 1f);
				leftOpener.transform.rotation = Quaternion.Euler (0f, 0f, 0f);
				// The opener snaps to a fixed pose: unit scale, no rotation and a set local
				// position.
				leftOpener.transform.localPosition = new Vector3 (-0.59F, 1.39F, 0f);

				// The right opener only appears after the left one is placed.
				rightOpener.SetActive (true);
		}

		public void RightOpennerCollidedWithPointer()
		{
				gpTools [2].GetComponent<AudioSource> ().Play ();
				rightOpener.GetComponent<BoxCollider> ().enabled = false;
				rightOpenerPointer.SetActive (false);
				rightOpener.transform.localScale = new Vector3 (1f, 1f);
				rightOpener.transform.rotation = Quaternion.Euler (0f, 0f, 0f);
				rightOpener.transform.localPosition = new Vector3 (1.11F, 0.68f, 0f);
				StartCoroutine (OpenChestWithAni ());
		}

		IEnumerator MoveMarkerOut ()
		{
				// Timeline: the marker moves for 1.1 s, stops, and 3 s later the line sound stops.
				// The marker then leaves, and the next tool appears one second after that.
				yield return new WaitForSeconds (1.1f);
				marker.GetComponent<moveTo> ().enabled = false;
				yield return new WaitForSeconds (3f);
				markerLine.GetComponent<AudioSource> ().Stop ();
				marker.GetComponent<moveTo> ().MoveOutOfScreen = true;
				marker.GetComponent<moveTo> ().enabled = true;
				Invoke ("callShowNextTool", 1f);
		}

		IEnumerator OpenChestWithAni ()
		{
				cutComplete.SetActive (false);
				OpenChest.SetActive (true);
				// Both openers spread apart over one second. At the two-second mark the clock
				// hides and the balloons and next button appear.
				iTween.MoveTo (leftOpener, iTween.Hash ("x", -1.33f, "y", 1.9f, "time", 1f, "easeType", iTween.EaseType.linear));
				iTween.MoveTo (rightOpener, iTween.Hash ("x", 1.77f, "y", 0.26f, "time", 1f, "easeType", iTween.EaseType.linear));
				yield return new WaitForSeconds (2f);
				Clock.SetActive (false);
				Balloons.SetActive (true);
				nextButton.SetActive (true);
		}

		public void callShowNextTool ()
		{
				Debug.Log ("show tool number = " + GameManager.Instance.ToolCounter);
				// Example: a counter of 0 becomes 1, then gpTools[0] is hidden and gpTools[1] is
				// shown.
				GameManager.Instance.ToolCounter = GameManager.Instance.ToolCounter + 1;
				gpTools [GameManager.Instance.ToolCounter - 1].SetActive (false);
				gpTools [GameManager.Instance.ToolCounter].SetActive (true);
					
		}

		public void NextScene ()
		{
				// The counter is reset before the next build index loads.
				GameManager.Instance.ToolCounter = 0;
				Application.LoadLevel (Application.loadedLevel + 1);
		}

		public void PreviousScene ()
		{
				GameManager.Instance.ToolCounter = 0;
				Application.LoadLevel (Application.loadedLevel - 1);
		}
}
