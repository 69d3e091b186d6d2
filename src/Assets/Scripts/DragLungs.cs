/*
 * Drags one of two pieces, chosen by id (1 or otherwise), onto a target marker placed on the left
 * or right. A hit snaps the piece into place, grows it, and then hides its mesh and shows the
 * matching child of Lungs. If Lung2 is active when a piece finishes, that piece runs the exit: the
 * next tool comes in, pump and tray go out, and DestroyObject runs a second later. isDone makes
 * each piece a one-time drop.
 */
using UnityEngine;
 
[RequireComponent(typeof(BoxCollider))]
public class DragLungs : MonoBehaviour
{
    Vector3 screenPoint;
    Vector3 offset;
    public int id;
    public GameObject pointer,NextTool, Pump,Tray,Lungs,Lung2,StarParticles;
    bool isDone;
    void OnMouseDown()
    {
        if (!isDone)
        {
            screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
            if (id == 1)
            {
                // Both pieces share one pointer, so each grab moves it to this piece's side before
                // showing it.
                pointer.transform.position = new Vector3(-1.18f, 1.57f, 0f); 
            }
            else
            {
                pointer.transform.position = new Vector3(1.18f, 1.57f, 0f); 
            }
            pointer.SetActive(true);
            gameObject.GetComponent<ScaleTo>().enabled = false;
            gameObject.transform.localScale = new Vector3(0.2f,0.2f,0.2f);
        }
    } 
 
    void OnMouseUp()
    {
        if (!isDone)
        {
            if (id==1)
            {
                // The rest spot depends on id, so two instances can sit side by side.
                iTween.MoveTo(gameObject, new Vector3(-2.3f,-3.8f,0f), 0.2f);
            }
            else
            {
                iTween.MoveTo(gameObject, new Vector3(-1.2f,-3.8f,0f), 0.2f);
            }
            gameObject.GetComponent<ScaleTo>().enabled = true;
            pointer.SetActive(false);
        }
    }  

    void OnMouseDrag()
    {
        if (isDone)
            return;
        Vector3 cursorScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
        Vector3 currentPos = Camera.main.ScreenToWorldPoint(cursorScreenPoint) + offset;
        transform.position = currentPos;
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(pointer.GetComponent<BoxCollider>().bounds))
        {
            pointer.SetActive(false);
            isDone = true;
            gameObject.GetComponent<tk2dSprite>().SortingOrder = 2;
            if (id == 1)
            {
                // The piece snaps to a fixed spot, so the grow tween always starts from the same
                // place.
                gameObject.transform.position = new Vector3(-1.6f,1f, 0f);
                iTween.ScaleTo(gameObject,iTween.Hash("x",0.9f,"y",0.9f,"time",1.0f,"easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "onComplete"));
            }
            else
            {
                gameObject.transform.position = new Vector3(1.6f,1f, 0f);
                iTween.ScaleTo(gameObject,iTween.Hash("x",0.9f,"y",0.9f,"time",1.0f,"easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "onComplete"));
            }
        }
    }
    public void DestroyObject()
    {
        Destroy(Pump);
        Destroy(Tray);
    }

    void onComplete()
    {
        gameObject.GetComponent<MeshRenderer>().enabled=false;
        // id must be 1 or more: id 1 shows child 0 and id 2 shows child 1.
        Lungs.transform.GetChild(id-1).gameObject.SetActive(true);
        // The exit depends only on Lung2 being active at this moment, which the line above may
        // have just caused.
        if(Lung2.activeSelf == true) 
        {
            iTween.MoveTo(NextTool, iTween.Hash("y",0f,"time",1.0f,"easetype", iTween.EaseType.linear));
            iTween.MoveTo(Pump, iTween.Hash("y",-8f,"time",1.0f,"easetype", iTween.EaseType.linear));
            iTween.MoveTo(Tray, iTween.Hash("x",-8f,"time",0.5f,"easetype", iTween.EaseType.linear));
            StarParticles.SetActive ( false);
            StarParticles.SetActive (true);
            // The one-second delay lets the pump and tray tweens (1 and 0.5 seconds) finish before
            // both are destroyed.
            Invoke ("DestroyObject", 1f);
        }
    }
}
