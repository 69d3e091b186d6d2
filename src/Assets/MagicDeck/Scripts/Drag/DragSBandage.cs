/*
 * Lets the player drag this object onto the children of Pointer, showing a matching child of
 * BandageApply for each hit, two hits in all. Each hit turns off that child's mesh and collider so
 * it can't count twice; the first hit sends the object back to rest, and the second raises
 * XrayMachine. ShowXray, RemoveMachine and onComplete then follow in a chain of iTween completion
 * messages and Invoke, ending with Next and Baloons shown and this object destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragSBandage : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;

    public GameObject Pointer;
    public GameObject BandageApply;
    public GameObject Baloons;
    public GameObject Next;
    public GameObject XrayMachine;
    public GameObject Clock;

    bool isDone;

    bool isDrag;

    /// <summary>
    /// Hits made before the current one; a hit found while it is 1 finishes the task.
    /// </summary>
    int count;

   void OnMouseDown()
    {
        if (!isDone)
        {

            isDrag = false;
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(

            Input.mousePosition.x, Input.mousePosition.y,0f));

            Pointer.SetActive(true);
            // Pauses this object's ScaleTo-type iTween tweens while held; release without a hit,
            // or the first hit, resumes them.
            iTween.Pause(this.gameObject, "ScaleTo");
            
        }
    }

    void OnMouseUp()
    {
        
        
        // After a hit isDrag stays set until the next grab, so release does not repeat the return.
        if (!isDrag)
        {
            iTween.MoveTo(this.gameObject, new Vector3(0f, -3.91f, 0), 0.2f);
            Pointer.SetActive(false);
            iTween.Resume(this.gameObject, "ScaleTo");
        }
    }

    void OnMouseDrag()
    {
        if (isDrag)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);


        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;

        for (int i = 0; i < Pointer.transform.childCount; i++)  
        {

            // The enabled check is what stops an already used Pointer child from counting again.
            if (GetComponent<BoxCollider>().bounds.Intersects(Pointer.transform.GetChild(i).GetComponent<BoxCollider>().bounds)
                && Pointer.transform.GetChild(i).GetComponent<BoxCollider>().enabled)
            {
                Pointer.transform.GetChild(i).GetComponent<MeshRenderer>().enabled = false;
                Pointer.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
                // Pointer child i maps to BandageApply child i + 1, so BandageApply needs one more
                // child than Pointer.
                BandageApply.transform.GetChild(i + 1).gameObject.SetActive(true);
                isDrag = true;

                if (count == 1)
                {
                    isDone = true;
                    // The machine rises to y 0.7 and then calls ShowXray; this mesh is hidden but
                    // the object stays alive to run the chain.
                    iTween.MoveTo(XrayMachine, iTween.Hash("y", 0.7f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "ShowXray"));
                    Destroy(Pointer);
                    gameObject.GetComponent<MeshRenderer>().enabled = false;
                }
                else
                {
                    // First hit: the object goes back to rest and Pointer is hidden until the next
                    // grab shows it again.
                    iTween.MoveTo(this.gameObject, new Vector3(0f, -3.91f, 0), 0.2f);
                    Pointer.SetActive(false);
                    count++;
                    iTween.Resume(this.gameObject, "ScaleTo");
                }

            }
        }
    }

    public void ShowXray()
    {
        // Shows XrayMachine child 1, then waits 2.5 seconds before RemoveMachine.
        XrayMachine.transform.GetChild(1).gameObject.SetActive(true);
        Invoke("RemoveMachine", 2.5f);
    }

    public void RemoveMachine()
    {

        Clock.SetActive(false);
        // The machine leaves upward to y 11, and its tween end calls onComplete.
        iTween.MoveTo(XrayMachine, iTween.Hash("y", 11f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "onComplete"));
    }

    void onComplete()
    {
        Next.SetActive(true);
        Baloons.SetActive(true);
        Destroy(gameObject);
    }
}
