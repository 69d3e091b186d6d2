/*
 * Provides parameterless callbacks that change BoneCureScene objects during the gel and picker
 * steps. They show the gel, swap the picker sprite, hand over from picker to pickerDrag, send the
 * gel bottle off-screen, fade the gel out, play gpTools[2]'s sound, advance the tool sequence and
 * show the finish UI.
 */
using UnityEngine;

public class CleaningAnimationMethods : MonoBehaviour
{
    public BoneCureScene BoneCureScene_Objects;
    // Use this for initialization
    void Start()
    {

    }
    public void cottonIsColliding()
    {
        BoneCureScene_Objects.gel.SetActive(true);
    }
    public void changeCottonImage()
    {
        BoneCureScene_Objects.picker.GetComponent<tk2dSprite>().SetSprite("picker3");
        // Stopping the bottle's moveTo holds it in place while the picker uses it.
        BoneCureScene_Objects.gelBottle.GetComponent<moveTo>().enabled = false;
    }
    public void PickerIsInTray()
    {
        // Swaps the picker for pickerDrag, then restarts the bottle's moveTo in out-of-screen
        // mode.
        BoneCureScene_Objects.picker.SetActive(false);
        BoneCureScene_Objects.pickerDrag.SetActive(true);
        BoneCureScene_Objects.gelBottle.GetComponent<moveTo>().MoveOutOfScreen = true;
        BoneCureScene_Objects.gelBottle.GetComponent<moveTo>().enabled = true;
    }
    public void StopRubSound()
    {
        // Switches the gel's FadeOut from fading in to fading out.
        BoneCureScene_Objects.gel.GetComponent<FadeOut>().FadingIn = false; ;
        BoneCureScene_Objects.gel.GetComponent<FadeOut>().FadingOut = true;
    }
    public void MoveBackTeeth()
    {
        BoneCureScene_Objects.gpTools[2].GetComponent<AudioSource>().Play();
    }
    public void ShowSkinLayerAfterCut()
    {
    }
    public void ShowDrillHole()
    {
    }
    public void ShowNextTool()
    {
        BoneCureScene_Objects.callShowNextTool();
    }
    public void ShowNextBtn()
    {
        // The same balloons and next button that MoveXrayOut shows, but without hiding the Clock.
        BoneCureScene_Objects.Balloons.SetActive(true);
        BoneCureScene_Objects.nextButton.SetActive(true);
    }
}
