/*
 * Runs the knee closing scene: the openers are moved away, the wound is stitched, and the final
 * controls appear. When the scene is finished, the player's level progress is saved and the "Last"
 * scene loads. The left opener button moves that opener and shows the right pointer. The right
 * opener button starts CloseChestWithAni, which shows the stitching animation and advances
 * ToolCounter through gpTools. Stitches come from the Stiches array, indexed here by stich_Number.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Analytics;

public class KneeSkinJoiningScene : MonoBehaviour {


		public GameObject needle ;
		public GameObject woundStichingAni ;

		public GameObject Clock ;

		//tool5
		public GameObject bandageRoll ;
		public GameObject bandage ;

	
		public GameObject cutComplete;

		public GameObject leftOpener ;
		public GameObject rightOpener ;
		public GameObject leftOpenerPointer ;
		public GameObject rightOpenerPointer ;
		public GameObject OpenChest ;
		public GameObject nextButton ;
		public GameObject Balloons ;

		public  GameObject[] gpTools ;
		public GameObject[] Stiches ;
		/// <summary>
		/// Starting at 1 lets Needle_Reposition hide entry stich_Number - 1, which is entry 0 on
		/// the first stitch.
		/// </summary>
		int stich_Number = 1;

		void Start () {

				if (GameManager.Instance.characterID == 0)
						Analytics.CustomEvent ("Level_2_8_4");
				else
						Analytics.CustomEvent ("Level_2_18_4");
		}

		public void LeftOpenerBtnPressed()
		{
				leftOpener.GetComponent<moveTo> ().enabled = true;
				leftOpenerPointer.SetActive (false);
				rightOpenerPointer.SetActive (true);
		}
	
		public void RightOpenerBtnPressed()
		{
				rightOpenerPointer.SetActive (false);
				rightOpener.GetComponent<moveTo> ().enabled = true;
				StartCoroutine (CloseChestWithAni ());
		}

		public void NeedleBtnPressed()
		{	
				Stiches [stich_Number].SetActive (true);
		}

		public void NeedleCollidedWithPointer ()
		{
				Stiches [stich_Number].transform.GetChild (0).gameObject.SetActive (false);
				// The needle moves by (-2.38, +1.6) over 0.5 s. When the tween ends, iTween calls
				// Needle_Reposition on this object.
				iTween.MoveTo (needle, iTween.Hash ("x", needle.transform.position.x - 2.38f, "y", needle.transform.position.y + 1.6f, "time", 0.5f, "easeType", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "Needle_Reposition"));
				Stiches [stich_Number].GetComponent<FadeOut> ().enabled = true;
	
		}

		public void Needle_Reposition ()
		{
				Stiches [stich_Number - 1].SetActive (false);		
				// Example: at 6, entry 5 is hidden and no further stitch hint appears. Below 6,
				// the counter steps forward and that stitch's hint child is shown, so Stiches
				// needs at least seven entries.
				if (stich_Number < 6) {
						stich_Number = stich_Number + 1;
						Stiches [stich_Number].transform.GetChild (0).gameObject.SetActive (true);
				
				}	
				needle.transform.localPosition = new Vector3 (0.0F, -4.22f, 0);
		}

		IEnumerator MoveBandageOut ()
		{
				// Timeline: after 1 s the roll moves and the bandage shows. After 4 s the roll
				// stops, after another 0.5 s it leaves the screen, and 1 s later the finish
				// controls appear.
				yield return new WaitForSeconds (1f);
				bandageRoll.GetComponent<moveTo> ().enabled = true;
				bandage.SetActive (true);
				yield return new WaitForSeconds (4f);		
				bandageRoll.GetComponent<moveTo> ().enabled = false;
				yield return new WaitForSeconds (0.5f);		
				bandageRoll.GetComponent<moveTo> ().MoveOutOfScreen = true;
				bandageRoll.GetComponent<moveTo> ().enabled = true;
				yield return new WaitForSeconds (1f);		
				Clock.SetActive (false);
				Balloons.SetActive (true);
				nextButton.SetActive (true);
		}

		IEnumerator MoveNeedleOut ()
		{
				yield return new WaitForSeconds (1f);
		needle.GetComponent<Animator> ().enabled = true;
		yield return new WaitForSeconds (1f);
				// The stitching sound plays every second, starting after one second. CancelInvoke
				// seven seconds later stops it, and also stops any other pending Invoke on this
				// behaviour.
				InvokeRepeating ("PlayStichingSound",1f,1f);
				needle.GetComponent<moveTo> ().enabled = true;
				woundStichingAni.SetActive (true);
				OpenChest.SetActive (false);
		yield return new WaitForSeconds (7f);
				CancelInvoke ();
				needle.GetComponent<Animator> ().enabled = false;
				needle.GetComponent<moveTo> ().enabled = false;
				yield return new WaitForSeconds (1f);
				needle.GetComponent<moveTo> ().MoveOutOfScreen = true;
				needle.GetComponent<moveTo> ().enabled = true;
		
				yield return new WaitForSeconds (1f);
				callShowNextTool();
				
		}

		IEnumerator CloseChestWithAni ()
		{
				cutComplete.SetActive (false);
				OpenChest.SetActive (true);
				yield return new WaitForSeconds (2f);
				woundStichingAni.SetActive (true);
				OpenChest.SetActive (false);
			
				// The tool advances right after the chest hides, with no extra wait.
				callShowNextTool();
		}

		public void PlayStichingSound ()
		{
				woundStichingAni.GetComponent<AudioSource> ().Play ();
		}
		public void callShowNextTool ()
		{
				Debug.Log ("show tool number = " + GameManager.Instance.ToolCounter);
				GameManager.Instance.ToolCounter = GameManager.Instance.ToolCounter + 1;
				gpTools [GameManager.Instance.ToolCounter - 1].SetActive (false);
				gpTools [GameManager.Instance.ToolCounter].SetActive (true);

		}

		public void onNextClick(GameObject MyButton)

		{
				GameManager.Instance.ToolCounter = 0;
				// Disabling the button means a second click cannot raise NextLevel twice.
				MyButton.GetComponent<tk2dButton>().enabled = false;

				if (GameManager.Instance.characterID == 0) {
						// PlayerPrefs.GetInt returns 0 when the key is missing. The saved level is
						// only raised, to 8 or 18 depending on the character, and never lowered.
						if (PlayerPrefs.GetInt ("GameLevel") < 8) {
							PlayerPrefs.SetInt ("GameLevel", 8);
						}
				}
				else
				{
						if (PlayerPrefs.GetInt ("GameLevel") < 18) {
							PlayerPrefs.SetInt ("GameLevel", 18);
						}
				}
				GameManager.Instance.NextLevel = GameManager.Instance.NextLevel + 1;

				// The "Last" scene is loaded by name, not by build index as the back button does.
				Application.LoadLevel ("Last");
		}


		public void onBackClick()
		{
				GameManager.Instance.ToolCounter = 0;
				Application.LoadLevel(Application.loadedLevel - 1);
	
		}
}
