using UnityEngine;
using UnityEngine.SceneManagement;

public class MainChekUpScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Build indices. Reordering scenes in the build settings changes where these buttons go.
    /// </summary>
    public void NextButton()
    {
        SceneManager.LoadScene(3);
    }

    public void BackButton()
    {
        SceneManager.LoadScene(1);
    }
}
