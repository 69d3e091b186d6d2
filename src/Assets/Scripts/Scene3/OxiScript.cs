/*
 * A single click on this object runs a timed sequence. It hides itself and its collider and shows
 * OxiScreen children 2 and 0. Three seconds later, AfterMask restores the character's pose, shows
 * the balloons and next button, and slides OxiScreen and OxiMask to x -8. Both are destroyed one
 * second after that slide starts.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class OxiScript : MonoBehaviour
{
    public GameObject OxiScreen;
    public GameObject OxiMask;
    public GameObject Baloons;
    public GameObject NextButton;
    public GameObject Characters;

    public GameObject Steam;

    Vector3 screenPoint;
    public GameObject StarParticles;

    Vector3 offset;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    void OnMouseDown()
    {
        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
        OnMask();
      
    }


    public void OnMask()
    {
        this.gameObject.GetComponent<MeshRenderer>().enabled = false;
        // Disabling the collider stops further clicks, so the sequence runs once.
        this.gameObject.GetComponent<BoxCollider>().enabled = false;
        OxiScreen.transform.GetChild(2).gameObject.SetActive(true);
        OxiScreen.transform.GetChild(0).gameObject.SetActive(true);
        Invoke("AfterMask", 3);
    }

    public void DestroyObject()
    {
        Object.Destroy(OxiMask);
        Object.Destroy(OxiScreen);
    }

    public void AfterMask()
    {
        // Reverses the character change DragMask makes: animator back on, child 1 shown, child 0
        // hidden.
        Characters.transform.GetChild(GameManager.Instance.characterID).transform.GetChild(2).GetComponent<Animator>().enabled = true;
        Characters.transform.GetChild(GameManager.Instance.characterID).transform.GetChild(1).gameObject.SetActive(true);
        Characters.transform.GetChild(GameManager.Instance.characterID).transform.GetChild(0).gameObject.SetActive(false);

        Baloons.SetActive(true);

        Steam.SetActive(false);

        StarParticles.SetActive(false);
        StarParticles.SetActive(true);

        OxiScreen.transform.GetChild(0).gameObject.SetActive(false);

        NextButton.SetActive(true);

        iTween.MoveTo(OxiScreen, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(OxiMask, iTween.Hash("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));

        // The 1 s delay matches the 1 s slide, so the objects leave the screen before removal.
        Invoke("DestroyObject", 1f);
    }

}
