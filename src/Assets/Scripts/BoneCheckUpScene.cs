/*
 * Runs a check-up scene where tools from gpTools appear one at a time and the patient frowns while
 * each one is in use. A button handler switches the face to sad and shows a pointer or starts a
 * machine. A collision handler plays the step. A coroutine then waits, moves the props away,
 * restores the smile and calls callShowNextTool; the ECG and X-ray steps instead end by showing
 * the next button and balloons. Progress is kept in GameManager.Instance.ToolCounter, so it
 * outlives this scene and is reset before either scene change.
 */
using UnityEngine;
using System.Collections;

public class BoneCheckUpScene : MonoBehaviour {
	public GameObject character;
	/// <summary>
	/// Both fields are replaced in Start by children 0 (sad) and 1 (smile) of the active character,
	/// so any values set in the inspector are overwritten.
	/// </summary>
	public GameObject sad_Lips, smile_Lips;
	/// <summary>
	/// Indexed by GameManager.Instance.ToolCounter. callShowNextTool reaches index 6, so at least
	/// seven entries are needed. Index 2 also supplies the stethoscope sound.
	/// </summary>
	public GameObject[] gpTools;
	public GameObject thermaMeter;
	public GameObject TempGauge;
	public GameObject thermaPointer;
	public GameObject BpMachine;
	public GameObject stethoHeartScan;
	public GameObject StethoHeartMachine;
	public GameObject stethoRightPointer;
	public GameObject picker;
	public GameObject pickerDrag;
	public GameObject cotton;
	public GameObject gelBottle;
	public GameObject cap;
	public GameObject gel;
	public GameObject pointer;
	public GameObject injectionPerform;
	public GameObject injectionBtn;
	public GameObject injectionPointer;
	public GameObject oxyWire;
	public GameObject oxyPointer;
	public GameObject ECG_On_Btn;
	public GameObject ECGMachine;
	public GameObject XrayBtn;
	public GameObject XrayMachine;
	public GameObject XrayPointer;
	public GameObject Balloons;
	public GameObject nextButton;

	// Use this for initialization
	void Start () {
		// characterID picks which child of character is shown. That child must itself hold the sad
		// lips at index 0 and the smile lips at index 1.
		character.transform.GetChild (GameManager.Instance.characterID).gameObject.SetActive (true);
		sad_Lips = character.transform.GetChild (GameManager.Instance.characterID).gameObject.transform.GetChild (0).gameObject;
		smile_Lips = character.transform.GetChild (GameManager.Instance.characterID).gameObject.transform.GetChild (1).gameObject;
		// Character 1 gets a different blood-pressure meter sprite and a different target x for
		// its moveTo.
		if (GameManager.Instance.characterID == 1) {
			BpMachine.GetComponent<tk2dSprite> ().SetSprite ("meter2");
			BpMachine.GetComponent<moveTo> ().xPos = 2.09f;

		}
	}
	/// <summary>
	/// Each button handler starts with the sad face; the step's coroutine or callShowNextTool later
	/// restores the smile.
	/// </summary>
	public void ThermaBtnPressed(){
		thermaPointer.SetActive (true);
		smile_Lips.SetActive (false);
		sad_Lips.SetActive (true);
	}
	public void stethoHeartBtnPressed(){
		
		stethoRightPointer.SetActive (true);
		smile_Lips.SetActive (false);
		sad_Lips.SetActive (true);
	}
	/// <summary>
	/// Child 1 loses its collider so it can't be pressed again. Child 0's animator and sound start,
	/// child 1 pulses and child 2 is hidden. MoveBPOut ends the step about 5 s later (2 + 2 + 1).
	/// </summary>
	public void BpBtnPressed(){
		smile_Lips.SetActive (false);
		sad_Lips.SetActive (true);
		BpMachine.transform.GetChild (1).gameObject.GetComponent<BoxCollider>().enabled = false;
		BpMachine.transform.GetChild (0).gameObject.GetComponent<Animator> ().enabled = true;
		BpMachine.transform.GetChild (0).gameObject.GetComponent<AudioSource> ().Play ();
		BpMachine.transform.GetChild (1).gameObject.GetComponent<ScaleUpDown> ().enabled = true;
		BpMachine.transform.GetChild (2).gameObject.SetActive (false);
		StartCoroutine (MoveBPOut());
	}
	public void PickerBtnPressed(){
		smile_Lips.SetActive (false);
		sad_Lips.SetActive (true);
		pointer.SetActive (true);
	}
	/// <summary>
	/// Opening the cap is the precondition for the picker: only now does the picker get a collider,
	/// and both picker and cotton start pulsing.
	/// </summary>
	public void CapPressed(){
		cap.SetActive (false);
		picker.GetComponent<BoxCollider> ().enabled = true;
		picker.GetComponent<ScaleUpDown> ().enabled = true;
		cotton.GetComponent<ScaleUpDown> ().enabled = true;
	}
	public void injectionBtnPressed(){
		smile_Lips.SetActive (false);
		sad_Lips.SetActive (true);
		injectionPointer.SetActive (true);
		
	}
	public void OxyBtnPressed(){
		smile_Lips.SetActive (false);
		sad_Lips.SetActive (true);
		oxyPointer.SetActive (true);
	}
	/// <summary>
	/// Shows child 0 of the ECG machine, hides child 1 and sets the button sprite to "on";
	/// MoveECGOut finishes the step.
	/// </summary>
	public void ECGbtnPressed(){
		smile_Lips.SetActive (false);
		sad_Lips.SetActive (true);
		ECGMachine.transform.GetChild (0).gameObject.SetActive (true);
		ECGMachine.transform.GetChild (1).gameObject.SetActive (false);
		ECG_On_Btn.GetComponent<tk2dSprite> ().SetSprite ("on");
		StartCoroutine (MoveECGOut ());

	}
	public void XraybtnPressed(){
		smile_Lips.SetActive (false);
		sad_Lips.SetActive (true);
		XrayMachine.transform.GetChild (1).gameObject.SetActive (false);
		XrayMachine.transform.GetChild (0).gameObject.SetActive (true);
		StartCoroutine (MoveXrayOut ());
	}
	/// <summary>
	/// Shrinks the thermometer to 0.8 and pins it at a fixed local spot before the gauge appears;
	/// ActivateTempAni handles the rest of the step.
	/// </summary>
	public void ThermaCollidedWithPointer(){
		thermaPointer.SetActive (false);
		thermaMeter.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		thermaMeter.transform.localPosition = new Vector3(0.26f,0.72f,0);
		TempGauge.SetActive(true);
		StartCoroutine (ActivateTempAni ());

	}
	public void StethoHeartCollidedWithPointer(){
		gpTools [2].GetComponent<AudioSource> ().Play ();
		stethoHeartScan.GetComponent<BoxCollider> ().enabled = false;
		// The pointer's world position is used as the scan's local position, lowered by 0.5 on y,
		// so where the scan lands depends on its parent's transform.
		stethoHeartScan.transform.localPosition = new Vector3(stethoRightPointer.transform.position.x,stethoRightPointer.transform.position.y-0.5f,stethoRightPointer.transform.position.z);
		stethoRightPointer.SetActive (false);

		StethoHeartMachine.SetActive (true);
		StartCoroutine (ActivateHeartInMachine ());
	}

	/// <summary>
	/// Shows the injection object in place of its button and pointer. Nothing here advances the
	/// tool counter.
	/// </summary>
	public void InjectionCollidedWithPointer(){
		injectionBtn.SetActive (false);
		injectionPointer.SetActive (false);
		injectionPerform.SetActive (true);
	}
	public void PickerCollidedWithPointer(){
		pointer.SetActive (false);
		pickerDrag.GetComponent<Animator> ().enabled = true;

	}
	/// <summary>
	/// Retargets the picker's DragAndColide from the cotton to the gel bottle. The string is the
	/// name of the method below, so the two must be kept identical.
	/// </summary>
	public void pickerCollidedWithCotton(){
		picker.GetComponent<DragAndColide> ().isDragging = false;
		cotton.SetActive (false);
		picker.GetComponent<tk2dSprite> ().SetSprite ("picker2");
		picker.GetComponent<DragAndColide> ().collisionObject = gelBottle;
		picker.GetComponent<DragAndColide> ().targetFunction = "pickerCollidedWithBottle";
	}
	public void pickerCollidedWithBottle(){
		// The picker is reset to scale 1 and the bottle's collider is disabled so it can't be hit
		// twice; then the picker's Animator plays.
		picker.transform.localScale = new Vector3 (1f,1f);
		gelBottle.GetComponent<BoxCollider>().enabled = false;
		picker.GetComponent<Animator> ().enabled = true;
	}
	public void OxyWireCollidedWithPointer(){
		oxyPointer.SetActive (false);
		oxyWire.transform.localScale = new Vector3 (1f, 1f);
		oxyWire.GetComponent<moveTo>().enabled = true;
		StartCoroutine (MoveOxyOut ());

	}
	/// <summary>
	/// Hides the pointer and the X-ray button and shows the machine whose children XraybtnPressed
	/// works on.
	/// </summary>
	public void XrayMachineCWP(){
		XrayPointer.SetActive (false);
		XrayBtn.SetActive (false);
		XrayMachine.SetActive (true);
	}
	/// <summary>
	/// Timeline: at 1.2 s the gauge stops and its first child pulses with sound. At 4.2 s the gauge
	/// exits right and the thermometer exits. At 5.2 s the smile returns and the next tool appears.
	/// </summary>
	IEnumerator ActivateTempAni(){
		yield return new WaitForSeconds(1.2f);
		TempGauge.GetComponent<moveTo> ().enabled = false;
		TempGauge.transform.GetChild (0).gameObject.GetComponent<ScaleUpDown> ().enabled = true;
		TempGauge.transform.GetChild (0).gameObject.GetComponent<AudioSource> ().Play ();
		yield return new WaitForSeconds(3);
		TempGauge.GetComponent<moveTo> ().MoveOutOfScreenRight = true;
		TempGauge.GetComponent<moveTo> ().enabled = true;
		TempGauge.GetComponent<AudioSource> ().Play ();
		thermaMeter.GetComponent<moveTo> ().MoveOutOfScreen = true;
		thermaMeter.GetComponent<moveTo> ().enabled = true;
		yield return new WaitForSeconds(1);
		smile_Lips.SetActive (true);
		sad_Lips.SetActive (false);
		callShowNextTool ();
	}
	IEnumerator MoveBPOut(){
		yield return new WaitForSeconds(2);
		BpMachine.transform.GetChild (0).gameObject.GetComponent<Animator> ().enabled = false;
		yield return new WaitForSeconds(2);
		BpMachine.transform.GetChild (1).gameObject.GetComponent<ScaleUpDown> ().enabled = false;
		// Pauses any iTween scale running on the machine before moveTo sends it off screen.
		iTween.Pause (BpMachine, "ScaleTo");
		BpMachine.GetComponent<moveTo> ().enabled = false;
		BpMachine.GetComponent<moveTo> ().MoveOutOfScreen = true;
		BpMachine.GetComponent<moveTo> ().enabled = true;
		yield return new WaitForSeconds(1);
		smile_Lips.SetActive (true);
		sad_Lips.SetActive (false);
		callShowNextTool ();
	}
	/// <summary>
	/// At 1 s the machine stops and shows its heart child for 5 s. At 6 s the machine and the scan
	/// both leave. At 7 s the next tool appears.
	/// </summary>
	IEnumerator ActivateHeartInMachine(){
		yield return new WaitForSeconds(1);
		StethoHeartMachine.GetComponent<moveTo> ().enabled = false;
		StethoHeartMachine.transform.GetChild (0).gameObject.SetActive (true);
		yield return new WaitForSeconds(5);
		StethoHeartMachine.transform.GetChild (0).gameObject.SetActive (false);

		StethoHeartMachine.GetComponent<moveTo> ().MoveOutOfScreenRight = true;
		StethoHeartMachine.GetComponent<moveTo> ().enabled = true;
		stethoHeartScan.GetComponent<moveTo> ().MoveOutOfScreen = true;
		stethoHeartScan.GetComponent<moveTo> ().enabled = true;
		yield return new WaitForSeconds(1);
		smile_Lips.SetActive (true);
		sad_Lips.SetActive (false);
		callShowNextTool ();
	}
	/// <summary>
	/// The wire stays on screen with its child fading; MoveECGOut is what hides that child and
	/// moves the wire away.
	/// </summary>
	IEnumerator MoveOxyOut(){
		yield return new WaitForSeconds(1.1f);
		oxyWire.transform.GetChild (0).gameObject.GetComponent<FadeInOutNew> ().enabled = true;
		oxyWire.transform.GetChild (0).gameObject.GetComponent<AudioSource> ().Play ();
		oxyWire.GetComponent<moveTo> ().enabled = false;
		yield return new WaitForSeconds(1);
		smile_Lips.SetActive (true);
		sad_Lips.SetActive (false);
		callShowNextTool ();
	}
	/// <summary>
	/// Besides pulsing the ECG machine, this clears the oximeter wire left by MoveOxyOut. It ends
	/// on the next button and balloons instead of callShowNextTool.
	/// </summary>
	IEnumerator MoveECGOut(){
		yield return new WaitForSeconds(2);
		ECGMachine.GetComponent<ScaleUpDown> ().enabled = true;
		oxyWire.transform.GetChild (0).gameObject.SetActive (false);
		oxyWire.transform.GetChild (0).gameObject.GetComponent<FadeInOutNew> ().enabled = false;
		oxyWire.GetComponent<moveTo> ().MoveOutOfScreen = true;
		oxyWire.GetComponent<moveTo> ().enabled = true;
		yield return new WaitForSeconds(1);
		smile_Lips.SetActive (true);
		sad_Lips.SetActive (false);
		nextButton.SetActive (true);
		Balloons.SetActive (true);
	}
	/// <summary>
	/// Same ending as MoveECGOut: after 2 s the machine pulses and its child 0 hides, and after 3 s
	/// the smile, next button and balloons appear.
	/// </summary>
	IEnumerator MoveXrayOut(){
		yield return new WaitForSeconds(2);
		XrayMachine.GetComponent<ScaleUpDown> ().enabled = true;
		XrayMachine.transform.GetChild (0).gameObject.SetActive (false);
		Debug.Log ("aa rha");
		yield return new WaitForSeconds(1);
		smile_Lips.SetActive (true);
		sad_Lips.SetActive (false);
		Debug.Log ("next par aa rha");
		nextButton.SetActive (true);
		Balloons.SetActive (true);
	}
	/// <summary>
	/// Advances ToolCounter and swaps the visible tools. Example: when the counter goes from 2 to
	/// 3, gpTools[2] is hidden and gpTools[3] is shown. When it reaches 6 the hide is skipped, so
	/// gpTools[5] stays visible alongside gpTools[6].
	/// </summary>
	public void callShowNextTool(){
		Debug.Log ("show tool number = "+GameManager.Instance.ToolCounter);
		smile_Lips.SetActive (true);
		sad_Lips.SetActive (false);
		GameManager.Instance.ToolCounter++;
		if (GameManager.Instance.ToolCounter != 6) {
			gpTools [GameManager.Instance.ToolCounter - 1].SetActive (false);
		}
		gpTools [GameManager.Instance.ToolCounter].SetActive (true);
	}
	/// <summary>
	/// ToolCounter lives on the GameManager singleton, so it is zeroed here or the next visit would
	/// start mid-sequence. The scene loaded is the next one in build order.
	/// </summary>
	public void NextScene(){
		GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel(Application.loadedLevel+1);
	}
	/// <summary>
	/// Same reset, then loads the scene before this one in build order.
	/// </summary>
	public void PreviousScene(){
		GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel(Application.loadedLevel-1);

	}
}
