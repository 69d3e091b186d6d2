/*
 * Lets the player drag a cutting tool across a set of target markers. Each marker it touches is
 * hidden and its matching line is shown, and once every marker is hit the tool and tray slide away
 * through a chain of iTween callbacks. Pointers and Lines are paired by child index, so they must
 * share child order, and Lines needs at least as many children as Pointers. The chain runs from
 * OnMouseDrag to onComplete when the tool's move ends, then to RemoveTray when the Rib shrink
 * ends, then to DestroyObject when the tray leaves. isDone stops all mouse handling once the chain
 * starts.
 */
using UnityEngine;
 
[RequireComponent(typeof(BoxCollider))]
public class DragCutter : MonoBehaviour
{
    Vector3 screenPoint;
    Vector3 offset;
    public GameObject Pointers, Lines, Rib, Tray, NextTool, Droper, Creame, StarParticles;
    int count;
    bool isDone;
    void OnMouseDown()
    {
        if (!isDone)
        {
            screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
            // The drag adds offset back to the cursor's world position, so the grab point stays
            // under the cursor and the tool does not jump to centre on it.
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
            gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, -90f);
            gameObject.transform.localScale = new Vector3(1.2f,1.2f,1.2f);
            // ScaleTo stays off while the tool is held and is turned back on in OnMouseUp, so the
            // fixed 1.2 scale set here holds during the drag.
            gameObject.GetComponent<ScaleTo>().enabled = false;
            gameObject.transform.GetChild(0).GetComponent<Animator>().enabled = true;
            gameObject.transform.GetChild(0).GetComponent<AudioSource>().enabled = true;
            Pointers.SetActive (true);
            Lines.SetActive (true);
        }
    } 
 
    void OnMouseUp()
    {
        if (!isDone)
        {
            // On release the tool returns to its rest spot over 0.2 seconds. Markers already hit
            // stay hidden and count keeps its value, so a later drag resumes the progress.
            iTween.MoveTo(gameObject, new Vector3(0f,-4.11f,0f), 0.2f);
            gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            gameObject.transform.localScale = new Vector3(1f,1f,1f);
            gameObject.GetComponent<ScaleTo>().enabled = true;
            gameObject.transform.GetChild(0).GetComponent<Animator>().enabled = false;
            gameObject.transform.GetChild(0).GetComponent<AudioSource>().enabled = false;
        }
    }  
 
    void OnMouseDrag()
    {
        if (!isDone)
        {
            Vector3 cursorScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
            Vector3 currentPos = Camera.main.ScreenToWorldPoint(cursorScreenPoint) + offset;
            transform.position = currentPos;
            for(int i =  0; i < Pointers.transform.childCount; i++)
            {
                // The hit test uses the first child's collider, not the tool's own. The activeSelf
                // check counts each marker only once, so count cannot pass the child count.
                if(gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(Pointers.transform.GetChild(i).GetComponent<BoxCollider>().bounds))
                {
                    if(Pointers.transform.GetChild(i).gameObject.activeSelf == true)
                    {
                        Pointers.transform.GetChild(i).gameObject.SetActive(false);
                        Lines.transform.GetChild(i).gameObject.SetActive(true);
                        count++;
                    }
                }
            }

            // This is checked on every drag frame. With 3 markers, the third hit makes count 3 and
            // starts the exit, and isDone then keeps this block from running again. With no
            // markers, the first drag frame finishes at once.
            if(count == Pointers.transform.childCount)
            {
                gameObject.transform.GetChild(0).GetComponent<AudioSource>().enabled = false;
                gameObject.transform.GetChild(0).GetComponent<Animator>().enabled = false;
                isDone = true;
                // The callback is named by string, so it must match onComplete exactly, including
                // the lower-case first letter.
                iTween.MoveTo(gameObject, iTween.Hash("x",-8f,"time",1.0f,"easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "onComplete"));
                iTween.MoveTo(Tray, iTween.Hash("x",-1.69f,"time",1.0f,"easetype", iTween.EaseType.linear));
            }
        }
    }

    public void RemoveTray()
    {
        Destroy(Rib);
        // Turning the particles off and then on restarts them even if they were already active.
        StarParticles.SetActive ( false);
        StarParticles.SetActive (true);
        Tray.transform.GetChild(0).gameObject.SetActive(true);
        // When the tray reaches x = -5, DestroyObject removes this tool.
        iTween.MoveTo(Tray, iTween.Hash("x",-5f,"time",1.0f,"easetype", iTween.EaseType.linear,  "oncompletetarget", this.gameObject, "oncomplete", "DestroyObject"));
        // characterID picks what slides in next: 0 brings Droper to x = 0, 1 brings Creame to x =
        // 0, and any other value brings NextTool down to y = 0.
        if(GameManager.Instance.characterID == 0)
        {
            iTween.MoveTo(Droper, iTween.Hash("x",0f,"time",1.0f,"easetype", iTween.EaseType.linear));
        }
        else if(GameManager.Instance.characterID == 1)
        {
            iTween.MoveTo(Creame, iTween.Hash("x",0f,"time",1.0f,"easetype", iTween.EaseType.linear));
        }
        else
        {
            iTween.MoveTo(NextTool, iTween.Hash("y",0f,"time",1.0f,"easetype", iTween.EaseType.linear));
        }
    }

    public void DestroyObject()
    {
        Tray.transform.GetChild(0).gameObject.SetActive(false);
        Destroy(gameObject);
    }

    void onComplete()
    {
        Lines.SetActive (false);
        // Rib flies to one unit above the tray's current position while shrinking to 0.2. Both
        // tweens take one second, and only the scale tween's callback triggers RemoveTray.
        iTween.MoveTo(Rib, iTween.Hash("x",Tray.transform.position.x,"y",Tray.transform.position.y + 1f,"time",1.0f,"easetype", iTween.EaseType.linear));
        iTween.ScaleTo(Rib,iTween.Hash("x",0.2f,"y",0.2f,"time",1.0f,"easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "RemoveTray"));
    }
}
