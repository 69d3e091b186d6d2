/*
 * Relays steps of the check-up sequence to the scene controller held in CheckUpScene_Objects: it
 * shows the gel, swaps the picker sprite, sends the gel bottle off screen, fades the gel, plays a
 * tool sound, advances to the next tool and reveals the next button with balloons.
 */
using UnityEngine;

public class BCUAnimationMethods : MonoBehaviour {

	public BoneCheckUpScene CheckUpScene_Objects;
	// Use this for initialization
	void Start () {
	
	}

	public void cottonIsColliding(){
		CheckUpScene_Objects.gel.SetActive (true);
	}
	public void changeCottonImage(){
		CheckUpScene_Objects.picker.GetComponent<tk2dSprite> ().SetSprite ("picker3");
		CheckUpScene_Objects.gelBottle.GetComponent<moveTo> ().enabled = false;
	}
	/// <summary>
	/// Swaps the animated picker for its draggable copy. It then turns the bottle's moveTo back on
	/// with the off-screen flag set, after changeCottonImage had disabled it.
	/// </summary>
	public void PickerIsInTray(){
		CheckUpScene_Objects.picker.SetActive (false);
		CheckUpScene_Objects.pickerDrag.SetActive (true);
		CheckUpScene_Objects.gelBottle.GetComponent<moveTo> ().MoveOutOfScreen = true;
		CheckUpScene_Objects.gelBottle.GetComponent<moveTo> ().enabled = true;


	}
	public void StopRubSound(){
		CheckUpScene_Objects.gel.GetComponent<FadeInOut>().FadingIn = false;
		CheckUpScene_Objects.gel.GetComponent<FadeInOut>().FadingOut = true;
	}
	public void MoveBackTeeth(){
		CheckUpScene_Objects.gpTools [2].GetComponent<AudioSource> ().Play ();

	}
	public void ShowSkinLayerAfterCut(){

	}
	public void ShowDrillHole(){

	}
	public void ShowNextTool(){
		CheckUpScene_Objects.callShowNextTool ();
	}
	public void ShowNextBtn(){
		CheckUpScene_Objects.Balloons.SetActive (true);
		CheckUpScene_Objects.nextButton.SetActive (true);
	
	}
}
