/*
 * Runs the wound closing step. Start logs analytics and takes the active character's children 0
 * and 1 as OpenChest and cutComplete. The left opener button starts its moveTo and enables the
 * right opener. The right opener button starts CloseChestWithAni, which shows the open chest for 2
 * s, starts the stitching animation and advances the shared ToolCounter. Stitch visibility steps
 * through Stiches by stich_Number, and the bandage sequence ends by showing the balloons and next
 * button. onNextClick records progress in PlayerPrefs and loads the Last scene.
 */
using UnityEngine;
using System.Collections;
using Prime31;

public class LegSkinJoiningScene : MonoBehaviour {

    public GameObject needle;
    public GameObject woundStichingAni;
    public GameObject NeedlePointer;
    public GameObject BandagePointer;
    public GameObject Clock;
    public GameObject bandageRoll;
    public GameObject bandage;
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
    public GameObject[] Stiches;

    /// <summary>
    /// Index of the stitch in progress; starts at 1 and never goes above 6.
    /// </summary>
    int stich_Number = 1;

    void Start()
    {
        if (GameManager.Instance.characterID == 0)
        {
            UnityEngine.Analytics.Analytics.CustomEvent("Level_2_4_4");
        }
        else 
        {
            UnityEngine.Analytics.Analytics.CustomEvent("Level_2_14_4");
        }
        OpenChest = character.transform.GetChild(GameManager.Instance.characterID).gameObject.transform.GetChild(0).gameObject;
        cutComplete = character.transform.GetChild(GameManager.Instance.characterID).gameObject.transform.GetChild(1).gameObject;
        character.transform.GetChild(GameManager.Instance.characterID).gameObject.SetActive(true);
    }

    /// <summary>
    /// The right opener's pointer and collider are turned on only here, after the left opener
    /// starts moving.
    /// </summary>
    public void LeftOpenerBtnPressed()
    {
        leftOpener.GetComponent<moveTo>().enabled = true;
        leftOpenerPointer.SetActive(false);
        rightOpenerPointer.SetActive(true);
        rightOpener.GetComponent<BoxCollider>().enabled = true;
    }
    public void RightOpenerBtnPressed()
    {
        rightOpenerPointer.SetActive(false);
        rightOpener.GetComponent<moveTo>().enabled = true;
        StartCoroutine(CloseChestWithAni());
    }
    public void NeedleBtnPressed()
    {
        Stiches[stich_Number].SetActive(true);
    }
    public void BandageBtnPressed()
    {
        BandagePointer.SetActive(true);
    }
    /// <summary>
    /// With stich_Number 1, this hides Stiches[0], advances to 2 and shows the marker child of
    /// Stiches[2]; at 6 it only hides Stiches[5]. Either way the needle goes back to its fixed
    /// start point.
    /// </summary>
    public void Needle_Reposition()
    {
        Stiches[stich_Number - 1].SetActive(false);
        if (stich_Number < 6)
        {
            stich_Number++;
            Stiches[stich_Number].transform.GetChild(0).gameObject.SetActive(true);
        }
        needle.transform.localPosition = new Vector3(0, -4.22f, 0f);
    }

    public void BandageCollidedWithPointer()
    {
        BandagePointer.SetActive(false);
        // The roll first moves to a fixed point over 0.5 s; MoveBandageOut then starts its own
        // moveTo 1 s after this call.
        iTween.MoveTo(bandageRoll, iTween.Hash("x", 0.1126704f, "y", 2.65f, "time", 0.5f, "easeType", iTween.EaseType.linear));
        StartCoroutine(MoveBandageOut());
    }

    public void PlayStichingSound() 
    {
        woundStichingAni.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Timeline: at 1 s the roll's moveTo starts and the bandage appears, at 5 s the roll stops,
    /// and at 5.5 s the stars restart and the roll leaves. At 6.5 s the clock hides and the
    /// balloons and next button show.
    /// </summary>
    IEnumerator MoveBandageOut()
    {
        yield return new WaitForSeconds(1f);
        bandageRoll.GetComponent<moveTo>().enabled = true;
        bandage.SetActive(true);
        yield return new WaitForSeconds(4f);
        bandageRoll.GetComponent<moveTo>().enabled = false;
        yield return new WaitForSeconds(0.5f);        
        StarParticles.SetActive(false);
        StarParticles.SetActive(true);
        bandageRoll.GetComponent<moveTo>().MoveOutOfScreen = true;
        bandageRoll.GetComponent<moveTo>().enabled = true;
        yield return new WaitForSeconds(1f);
        Clock.SetActive(false);
        Balloons.SetActive(true);
        nextButton.SetActive(true);
    }

    /// <summary>
    /// Shows the open chest instead of the cut view for 2 s, then hides it, starts the wound
    /// stitching object and moves to the next tool.
    /// </summary>
    IEnumerator CloseChestWithAni()
    {
        cutComplete.SetActive(false);
        OpenChest.SetActive(true);
        yield return new WaitForSeconds(2f);
        OpenChest.SetActive(false);
        woundStichingAni.SetActive(true);
        callShowNextTool();
    }

    /// <summary>
    /// Same swap as in the cutting scene: the increment hides gpTools[n-1] and shows gpTools[n], so
    /// gpTools must be longer than the new count.
    /// </summary>
    public void callShowNextTool()
    {
        Debug.Log("show tool number = " + GameManager.Instance.ToolCounter);
        GameManager.Instance.ToolCounter++;
        gpTools[GameManager.Instance.ToolCounter - 1].SetActive(false);
        gpTools[GameManager.Instance.ToolCounter].SetActive(true);
    }

    /// <summary>
    /// Disabling the button blocks repeated clicks. GameLevel is only ever raised, to at least 4
    /// for character 0 and at least 14 otherwise, so replaying an earlier level keeps saved
    /// progress.
    /// </summary>
    public void onNextClick(GameObject MyButton)
    {
        GameManager.Instance.ToolCounter = 0;
        MyButton.GetComponent<tk2dButton>().enabled = false;
        if (GameManager.Instance.characterID == 0)
        {
            if (PlayerPrefs.GetInt("GameLevel") < 4)
            {
                PlayerPrefs.SetInt("GameLevel", 4);
            }
        }
        else 
        {
            if (PlayerPrefs.GetInt("GameLevel") < 14)
            {
                PlayerPrefs.SetInt("GameLevel", 14);
            }
        }
        GameManager.Instance.NextLevel = GameManager.Instance.NextLevel + 1;
        Application.LoadLevel("Last");
    } 
    public void onBackClick() 
    {
        GameManager.Instance.ToolCounter = 0;
        Application.LoadLevel(Application.loadedLevel-1);
    }
}
