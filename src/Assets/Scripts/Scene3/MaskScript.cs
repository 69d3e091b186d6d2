/*
 * Lets the player drag this object onto MaskDot, which appears only while pressing. On contact the
 * object locks at a fixed spot, the Eyeblink animator stops, and Cotton, detolBottel and Picker
 * are shown and slid in, along with star particles. A release before contact shrinks the object
 * and snaps it back to rest. IsDone blocks later presses and isDragging blocks later drags.
 */
using UnityEngine;

public class MaskScript : MonoBehaviour
{
    public GameObject Eyeblink;
    public GameObject StarParticles;
    public GameObject MaskDot;

    Vector3 ScreenPoint;
    Vector3 Offset;

    public GameObject Cotton;
    public GameObject detolBottel;
    public GameObject Picker;

    bool IsDone;
    bool isDragging;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }



    void OnMouseDown()
    {

        if(IsDone)
        {
            return;
        }

        MaskDot.SetActive(true);
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.5f,"easetype", iTween.EaseType.linear));

        ScreenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
        Offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

    }

    void OnMouseUp()
    {
        // MaskDot hides on every release, so the target is visible only while the object is held.
        MaskDot.SetActive(false);

        if (!IsDone)
        {
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));

            this.gameObject.transform.position = new Vector3(-0.0028f, -6.7039f,0);
        }

    }

    void OnMouseDrag()

    {


        if (isDragging)
        {
            return;
        }

        Vector3 CurScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            Vector3 CurPosition = Camera.main.ScreenToWorldPoint(CurScreenPoint) + Offset;
            
        transform.position = CurPosition;
        // Each drag frame moves the object first, then tests its own collider against MaskDot's.
        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(MaskDot.GetComponent<BoxCollider>().bounds))
        {
             Eyeblink.GetComponent<Animator>().enabled = false;
            IsDone = true;
            isDragging = true;

           // IsDone and isDragging are set just above, so later drag frames and the release cannot
           // undo this snap.
           this.gameObject.transform.position= new Vector3(0.05f, -1.83f, 0);
            MaskDot.SetActive(false);

            Cotton.SetActive(true);

            iTween.MoveTo(Cotton, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));

            detolBottel.SetActive(true);

            iTween.MoveTo(detolBottel, iTween.Hash("x", -2.2f, "time", 0.5f, "easetype", iTween.EaseType.linear));

            Picker.SetActive(true);

            iTween.MoveTo(Picker, iTween.Hash("x", 2.21f, "time", 0.5f, "easetype", iTween.EaseType.linear));

            StarParticles.SetActive(true);
        }
        

    }



   
}
