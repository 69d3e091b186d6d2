/*
 * Drives a dropper tool that is dragged over a set of wound sprites. The player drags the tool
 * until it overlaps a child of Wounds that is still visible. The tool then locks onto that wound,
 * and its child button becomes clickable. Each click sends DropsParticle down to the wound, and
 * the stopparticle callback fades the wound. When a wound is cleared, the tool goes back to rest
 * for the next one; after the last wound it slides away, hands over to NextTool and destroys
 * itself. isCollide blocks mouse input while the tool is locked on a wound.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(BoxCollider))]
public class DragEyeDroper : MonoBehaviour
{
    public GameObject DropsParticle;
    public GameObject Loading;
    public GameObject Wounds;
    public GameObject StarParticles;
    /// <summary>
    /// The wound the tool is locked onto. It is set in OnMouseDrag and read by onDroperClick and
    /// stopparticle.
    /// </summary>
    private GameObject Wound;

    public GameObject Pointers;

    public GameObject NextTool;

    private Vector3 screenPoint;
    private Vector3 offset;

    bool isDrag;
    bool isCollide;

    bool isDone;

    /// <summary>
    /// Number of wounds already cleared. It is compared with the child count of Wounds to tell the
    /// last wound from the others.
    /// </summary>
    int Wcount;

    void OnMouseDown()
    {
        if (!isCollide)
        {
            isDrag = false;

            Pointers.SetActive(true);

            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            // Distance from the grab point to the object's position, so dragging keeps the same
            // spot under the cursor instead of snapping the object's centre to it.
            offset = gameObject.transform.position -
                Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,0f));

            iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.3f));
            iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.3f));
            // Turned off so that component does not fight the scale tween while the tool is held;
            // OnMouseUp turns it back on.
            gameObject.GetComponent<ScaleTo>().enabled = false;
        }
    }

    void OnMouseUp()
    {
        if (!isCollide)
        {
            Pointers.SetActive(false);

            iTween.RotateTo(gameObject, iTween.Hash("z", -43.3f, "time", 0.3f));
            iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4f, "time", 0.3f));
            gameObject.GetComponent<ScaleTo>().enabled = true;
        }
    }

    public void FadingRedEye()
    {
        isDone = true;
    }
    void OnMouseDrag()
    {
        if (isDrag)
            return;

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;

        // Every wound with alpha above zero is tested, so cleared wounds are skipped. If several
        // visible wounds overlap the tool, the last one in child order ends up as Wound.
        for (int i = 0; i < Wounds.transform.childCount; i++)
        {
            if (Wounds.transform.GetChild(i).GetComponent<tk2dSprite>().color.a > 0)
            {
                if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Wounds.transform.GetChild(i).GetComponent<BoxCollider>().bounds))
                {
                  
                    
                    // isDrag stops later drag frames from moving the tool. isCollide makes mouse
                    // down and up do nothing until stopparticle frees the tool.
                    isDrag = true;
                    isCollide = true;
                    iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.3f));
                    
                    gameObject.transform.position = new Vector3(Wounds.transform.GetChild(i).transform.position.x+0.5f , Wounds.transform.GetChild(i).transform.position.y+1.5f, 0f);

                    gameObject.transform.GetChild(0).GetComponent<tk2dButton>().enabled = true;
                    gameObject.transform.GetChild(1).gameObject.SetActive(true);
                    Wound = Wounds.transform.GetChild(i).gameObject;

                    // The children of Pointers use the same indexes as the children of Wounds, so
                    // this hides the hint for this wound.
                    Pointers.transform.GetChild(i).gameObject.SetActive(false);


                }
            }
        }

    }

    public void onDroperClick()
    {
        gameObject.transform.GetChild(1).gameObject.SetActive(false);
        gameObject.transform.GetChild(0).GetComponent<tk2dButton>().enabled = false;

        DropsParticle.SetActive(true);
        // The particle stops at the wound's y. "stopparticle" is called by name when the move
        // ends, so renaming that method breaks the chain.
        iTween.MoveTo(DropsParticle, iTween.Hash("y", Wound.transform.position.y, "time", 0.3f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "stopparticle"));
    }

    public void stopparticle()
    {
        gameObject.transform.GetChild(1).gameObject.SetActive(true);
        gameObject.transform.GetChild(0).GetComponent<tk2dButton>().enabled = true;
        // Puts the particle back at its start spot under the dropper, so the next click animates
        // from the same place.
        DropsParticle.transform.localPosition = new Vector3(-0.5422881f, -0.6534299f, 0f);
        DropsParticle.SetActive(false);
        if (Wound.GetComponent<tk2dSprite>().color.a > 0)
        {
            // RGB is set to white while alpha drops by 0.34. From 1 it goes 0.66, then 0.32, then
            // -0.02, so three clicks clear a wound.
            Wound.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, Wound.GetComponent<tk2dSprite>().color.a - 0.34f);
           
            if (Wound.GetComponent<tk2dSprite>().color.a <= 0)
            {
                gameObject.transform.GetChild(2).gameObject.SetActive(false);
                // With 3 wounds, Wcount 0 and 1 send the tool back to rest for another wound. At
                // Wcount 2 the test 2 < 2 fails and the level ends.
                if (Wcount < Wounds.transform.childCount - 1)
                {
                    isDone = false;
                    isCollide = false;
                    DropsParticle.SetActive(false);
                    iTween.RotateTo(gameObject, iTween.Hash("z", -43.3f, "time", 0.3f));
                    iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4f, "time", 0.3f));
                    gameObject.GetComponent<ScaleTo>().enabled = true;
                    gameObject.transform.GetChild(0).GetComponent<tk2dButton>().enabled = false;
                    Wcount++;

                }
                else 
                {
                    // Turning it off and then on restarts the particle effect even if it has
                    // played before.
                    StarParticles.SetActive(false);
                    StarParticles.SetActive(true);
                    iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));

                    onComplete();
                 }
               
            }
        }
       


    }

    public void ShowAd()
    {
        Loading.SetActive(true);
        // onComplete runs after 3 seconds, with Loading shown in the meantime.
        Invoke("onComplete", 3f);
    }
    public void DestroyObect()
    {
        Destroy(gameObject);
    }

    void onComplete()
    {
        NextTool.SetActive(true);
        // When NextTool reaches x 0, DestroyObect removes this tool.
        iTween.MoveTo(NextTool, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear,"oncompletetarget", gameObject, "oncomplete", "DestroyObect"));

    }
}
