/*
 * Runs the knee-cleaning scene as a chain of tool steps. Each step is a public handler that
 * toggles pointers, progress bars, colliders, sprites and helper components, and often prepares
 * the step after it: for example, pickerCollidedWithCotton retargets the picker's DragAndColide so
 * that its next hit, on the gel bottle, calls pickerCollidedWithBottle. The active tool is stored
 * in the shared GameManager.Instance.ToolCounter, which callShowNextTool advances.
 * BonePartsPicker, ThornPicker and CleaningAnimationMethods also call callShowNextTool. Both
 * NextScene and PreviousScene reset the counter to zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class BoneCureScene : MonoBehaviour
{

    /** A game object which play the dirt on the knee */
    public GameObject dirtOnknee;

    public GameObject pickerBar;

    public GameObject towelBar;

    public GameObject BonePicker;

    public GameObject HANDpOINTER;

    public GameObject tray;

    public GameObject Woundpointer;

    public GameObject picker;

    public GameObject pickerDrag;

    public GameObject cotton;

    public GameObject gelBottle;

    public GameObject cap;

    public GameObject gel;

    public GameObject pointer;

    public GameObject Towel;

    public GameObject Xray_Machine;

    public GameObject nextButton;

    public GameObject Balloons;

    public GameObject[] gpTools;

    public tk2dCamera MyCamera;
    
    public GameObject Clock;

    void Start()
    {
        // Character ID 0 reports one analytics event and any other ID reports the other, so starts
        // are counted per character.
        if (GameManager.Instance.characterID == 0)
            Analytics.CustomEvent("Level_2_8_1");
        else
            Analytics.CustomEvent("Level_2_18_1");

    }
    /// <summary>
    /// These button handlers only reveal the shared pointer. It is hidden again by
    /// PickerCollidedWithPointer, MachineBtnPressed or MoveTowelOut.
    /// </summary>
    public void BoneJoinerBtnPressed()
    {
        pointer.SetActive(true);
    }

    public void TowelBtnPressed()
    {
        pointer.SetActive(true);
    }

    public void CapPressed()
    {
        // Removing the cap unlocks the picker: its collider is enabled and ScaleTo starts on both
        // the picker and the cotton.
        cap.SetActive(false);
        picker.GetComponent<BoxCollider>().enabled = true;
        picker.GetComponent<ScaleTo>().enabled = true;
        cotton.GetComponent<ScaleTo>().enabled = true;
    }

    public void PickerBtnPressed()
    {
        pointer.SetActive(true);
    }

    public void MachineBtnPressed()
    {
        pointer.SetActive(false);
        // The machine's first child fades while its moveTo is stopped; MoveXrayOut restarts moveTo
        // later in out-of-screen mode.
        Xray_Machine.transform.GetChild(0).gameObject.GetComponent<FadeOut>().enabled = true;
        Xray_Machine.GetComponent<moveTo>().enabled = false;
        StartCoroutine(MoveXrayOut());
    }

    public void PickerCollidedWithPointer()
    {
        pointer.SetActive(false);
        pickerBar.SetActive(true);
        pickerDrag.GetComponent<Animator>().enabled = true;
        gpTools[1].GetComponent<AudioSource>().Play();

    }

    public void pickerCollidedWithCotton()
    {
        HANDpOINTER.SetActive(true);
        // After isDragging is cleared and collisionObject and targetFunction are retargeted, the
        // same DragAndColide component next reports a gelBottle hit to pickerCollidedWithBottle.
        picker.GetComponent<DragAndColide>().isDragging = false;
        cotton.SetActive(false);
        picker.GetComponent<tk2dSprite>().SetSprite("picker2");
        picker.GetComponent<DragAndColide>().collisionObject = gelBottle;
        picker.GetComponent<DragAndColide>().targetFunction = "pickerCollidedWithBottle";
    }

    public void pickerCollidedWithBottle()
    {
        HANDpOINTER.SetActive(false);
        // The bottle's collider is turned off so a second contact cannot run this again.
        picker.transform.localScale = new Vector3(1f, 1f);
        gelBottle.GetComponent<BoxCollider>().enabled = false;
        picker.GetComponent<Animator>().enabled = true;
    }

	public void TowelCollidedWithPointer()
	{
		gpTools[2].GetComponent<AudioSource>().Play();
		// Disabling the pointer's collider stops a later towel contact from restarting the fades
		// and a second MoveTowelOut.
		pointer.GetComponent<BoxCollider>().enabled = false;
		gel.GetComponent<FadeOut>().FadingOut = true;
		gel.GetComponent<FadeOut>().enabled = true;
		dirtOnknee.GetComponent<FadeOut>().enabled = true;
		towelBar.SetActive(true);
		StartCoroutine(MoveTowelOut());
	}
    private IEnumerator MoveXrayOut()
    {
        // Timeline from the button press: 3 s of fading, then the machine moves off, and 1 s later
        // the clock is hidden and the finish UI appears.
        yield return new WaitForSeconds(3f);
        Xray_Machine.GetComponent<moveTo>().MoveOutOfScreen = true;
        Xray_Machine.GetComponent<moveTo>().enabled = true;
        yield return new WaitForSeconds(1f);
        this.Clock.SetActive(false);
        nextButton.SetActive(true);
        Balloons.SetActive(true);

    }
    private IEnumerator MoveTowelOut()
    {
        // The towel bar shows for 4 s. The towel then moves away with its collider back on, the
        // next tool appears 1 s later, and the pointer returns 1 s after that, 6 s after contact.
        yield return new WaitForSeconds(4f);
        towelBar.SetActive(false);
        pointer.SetActive(false);
        Towel.GetComponent<moveTo>().enabled = true;
        Towel.GetComponent<BoxCollider>().enabled = true;
        yield return new WaitForSeconds(1f);
        callShowNextTool();
        yield return new WaitForSeconds(1f);
        pointer.SetActive(true);
    }

    public void callShowNextTool()
    {
        Debug.Log("show tool number = " + GameManager.Instance.ToolCounter);
        pickerBar.SetActive(false);
        // The increment comes before both indexes, so both use the new value. Example: a counter
        // of 1 becomes 2, which hides gpTools[1] and shows gpTools[2].
        GameManager.Instance.ToolCounter += 1;
        gpTools[GameManager.Instance.ToolCounter - 1].SetActive(false);
        gpTools[GameManager.Instance.ToolCounter].SetActive(true);
    }

    public void NextScene()
    {
        // Resets the shared counter, then loads the scene that follows this one in build order.
        GameManager.Instance.ToolCounter = 0;
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void PreviousScene()
    {
        // Same reset, then returns to the LevelSelection scene by name.
        GameManager.Instance.ToolCounter = 0;
        Application.LoadLevel("LevelSelection");
    }
}
