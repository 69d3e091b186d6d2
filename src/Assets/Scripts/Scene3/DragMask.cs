/*
 * Lets the player drag this object until the MaskCollider object overlaps the Pointer, then locks
 * it onto the selected character. After that hit, presses and releases are ignored; before it, a
 * release tweens the object back to rest. The hit swaps the character's child objects, shows Steam
 * and slides the OxyMachine in.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragMask : MonoBehaviour
{
  
    private Vector3 screenPoint;
    private Vector3 offset;
    public GameObject MaskCollider;
    public GameObject OxyMachine;
    public GameObject StarParticle;
    public GameObject Characters;
    public GameObject Pointer;

    public GameObject Steam;

    bool isDrag;
    bool iscollide;


    void Start()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("x", 0f, "time",0.5f, "easetype", iTween.EaseType.linear));
    }
    void OnMouseDown()
    {
        if (!iscollide)
        {
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            gameObject.transform.localScale = new Vector3(1, 1, 1);
            Pointer.SetActive(true);
            this.gameObject.GetComponent<ScaleTo>().enabled = false;
        }
    }


    void OnMouseUp()
    {
        if (!iscollide)
        {
            // Tweens back to rest over 0.2 s, and re-enabling ScaleTo lets it run again.
            iTween.MoveTo(gameObject, new Vector3(-0.1751425f, -4f, 0f), 0.2f);
            this.gameObject.GetComponent<ScaleTo>().enabled = true;
            Pointer.SetActive(false);
        }
    }


    void OnMouseDrag()
    {

        if(isDrag)
        {
            return;
        }
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;


        // The hit test compares MaskCollider's bounds with the Pointer's, not this object's own
        // collider.
        if (MaskCollider.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        {
            isDrag = true;
            iscollide = true;
            Pointer.SetActive(false);
            Debug.Log("collide");

            // GameManager.Instance.characterID picks the character child. On it, child 2's
            // Animator stops and its renderer shows, child 1 hides and child 0 shows, and
            // OxiScript.AfterMask reverses all of this.
            Characters.transform.GetChild(GameManager.Instance.characterID).transform.GetChild(2).GetComponent<Animator>().enabled = false;
            Characters.transform.GetChild(GameManager.Instance.characterID).transform.GetChild(2).GetComponent<MeshRenderer>().enabled = true;

            Characters.transform.GetChild(GameManager.Instance.characterID).transform.GetChild(1).gameObject.SetActive(false);
            Characters.transform.GetChild(GameManager.Instance.characterID).transform.GetChild(0).gameObject.SetActive(true);

            gameObject.transform.localPosition = new Vector3(0.04f, 0.35f, 0);

            gameObject.transform.localScale = new Vector3(1f, 1f,0);

            Steam.SetActive(true);
            onComplete();


        }



    }


    void onComplete()
    {
        // Turning the particles off then on restarts them even if they were already active.
        StarParticle.SetActive(false);
        StarParticle.SetActive(true);
        iTween.MoveTo(OxyMachine, iTween.Hash("x", -1.76f, "time", 1f, "easetype", iTween.EaseType.linear));

    }

}
