/*
 * Logs one of two analytics events on start, unless isFinger is set, choosing by GameManager's
 * characterID. Its button handlers reset the shared tool counter and then load the neighbouring
 * scene by build index.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

public class BoneScene : MonoBehaviour
{
    public bool isFinger;

    void Start()
    {
        if (!isFinger)
        {
            if (GameManager.Instance.characterID == 0)
            {
                Analytics.CustomEvent("Level_2_7_3");
            }
            else
            {
                Analytics.CustomEvent("Level_2_17_4");
            }
        }

    }

    public void NextButton()
    {
        // The counter is zeroed before either scene load, so the next scene starts from 0.
        GameManager.Instance.ToolCounter = 0;
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void BackButton()
    {
        GameManager.Instance.ToolCounter = 0;
        Application.LoadLevel(Application.loadedLevel - 1);
    }

    void Update()
    {

    }
}
