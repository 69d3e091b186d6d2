/*
 * Runs a drag task in which the player carries three bone pieces, one at a time, from the scene to
 * the tray. Pressing shows the pointer, slides the tray in and tilts this object. Dragging follows
 * the cursor and checks box-collider overlaps each frame, while releasing puts everything back at
 * rest. Progress lives in which colliders are enabled, in whether child 1 (holding a piece) or
 * child 0 is shown, and in count, which picks the tray child to reveal.
 */
using UnityEngine;

public class PickerScriptBone : MonoBehaviour
{
    public GameObject StarParticles;
    public GameObject BonePointer;
    public GameObject Tube;
    public GameObject Tray;
    Vector3 ScreenPoint;
    Vector3 Offset;
    bool IsDone;
    bool isDragging;

    public GameObject BonePiece1;
    public GameObject BonePiece2;
    public GameObject BonePiece3;
    /// <summary>
    /// Index of the tray child revealed on the next drop. It keeps its serialized value (0 by
    /// default) for piece 1, and picking piece 2 or 3 sets it to 1 or 2, so deliveries reveal tray
    /// children 0, 1 and 2 in order.
    /// </summary>
    public int count;


    // Start is called before the first frame update
    void Start()
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("x", 0.07f, "time", 0.7f, "easetype", iTween.EaseType.linear));
        // Only piece 1 is armed here; each tray drop enables the next piece's collider, which
        // fixes the pick order.
        BonePiece1.GetComponent<BoxCollider>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
      
    }

    void OnMouseDown()
    {

        BonePointer.SetActive(true);

        // Re-arms dragging, which a tray drop switches off until the next press.
        isDragging = false;
        

        iTween.MoveTo(Tray, iTween.Hash("x", -1.7048f, "time", 0.7f, "easetype", iTween.EaseType.linear));

        iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1f, "y", 1f, "time",0.5f, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(this.gameObject, iTween.Hash("z", 20f,"time", 0.5f,"easetype", iTween.EaseType.linear));

        ScreenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
        // The offset between the object and the cursor's world point is added back on every drag
        // frame, so the grab point stays under the cursor instead of jumping.
        Offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));



        // Stops the ScaleTo component so it does not fight the iTween scale while held; OnMouseUp
        // turns it back on.
        this.gameObject.GetComponent<ScaleTo>().enabled = false;

    }

    void OnMouseUp()
    {

        if (!IsDone)
        {
            BonePointer.SetActive(false);

            iTween.MoveTo(Tray, iTween.Hash("x", -6f, "time", 0.7f, "easetype", iTween.EaseType.linear));

            iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));

            this.gameObject.transform.position = new Vector3(0.76f,-4.34f);

            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));

            this.gameObject.GetComponent<ScaleTo>().enabled = true;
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

       

        // Picking a piece shows child 1 in place of child 0, hides the piece and disables its
        // collider, and enables the tray collider to accept the drop.
        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(BonePiece1.GetComponent<BoxCollider>().bounds) && BonePiece1.GetComponent<BoxCollider>().enabled == true)
        {
            this.gameObject.GetComponent<AudioSource>().enabled = true;

            BonePointer.SetActive(false);

            this.gameObject.transform.GetChild(0).gameObject.SetActive(false);

            this.gameObject.transform.GetChild(1).gameObject.SetActive(true);

            BonePiece1.SetActive(false);

            BonePiece1.GetComponent<BoxCollider>().enabled = false;

            Tray.GetComponent<BoxCollider>().enabled = true;

        }


        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(BonePiece2.GetComponent<BoxCollider>().bounds) && BonePiece2.GetComponent<BoxCollider>().enabled == true)
        {
            this.gameObject.GetComponent<AudioSource>().enabled = true;
            BonePointer.SetActive(false);

            this.gameObject.transform.GetChild(0).gameObject.SetActive(false);

            this.gameObject.transform.GetChild(1).gameObject.SetActive(true);

            BonePiece2.GetComponent<BoxCollider>().enabled = false;

            BonePiece2.SetActive(false);

            Tray.GetComponent<BoxCollider>().enabled = true;
            count = 1;
        }


        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(BonePiece3.GetComponent<BoxCollider>().bounds) && BonePiece3.GetComponent<BoxCollider>().enabled == true)
        {
            this.gameObject.GetComponent<AudioSource>().enabled = true;
            BonePointer.SetActive(false);

            this.gameObject.transform.GetChild(0).gameObject.SetActive(false);

            this.gameObject.transform.GetChild(1).gameObject.SetActive(true);

            BonePiece3.GetComponent<BoxCollider>().enabled = false;

            BonePiece3.SetActive(false);

            Tray.GetComponent<BoxCollider>().enabled = true;

            count = 2;
        }


        // A drop needs child 1 active, so touching the tray empty-handed does nothing. This check
        // runs after the pick checks, so overlapping a piece and the tray together can pick and
        // drop in one frame.
        if (this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(Tray.GetComponent<BoxCollider>().bounds) &&
            Tray.GetComponent<BoxCollider>().enabled == true &&
            this.gameObject.transform.GetChild(1).gameObject.activeSelf )
        {

            this.gameObject.GetComponent<AudioSource>().enabled = false;

            Tray.transform.GetChild(count).gameObject.SetActive(true);

            this.gameObject.transform.GetChild(0).gameObject.SetActive(true);

            this.gameObject.transform.GetChild(1).gameObject.SetActive(false);


            Tray.GetComponent<BoxCollider>().enabled = true;

            // Arms the next piece from the count just used: 0 enables piece 2, 1 enables piece 3,
            // and 2 ends the task.
            if (count == 0)
            {
                BonePiece2.GetComponent<BoxCollider>().enabled = true;
            }

            if (count==1)
            {
                BonePiece3.GetComponent<BoxCollider>().enabled = true;
            }

            if (count == 2)
            {
                BonePointer.SetActive(false);
                StarParticles.SetActive(true);

                Tube.SetActive(true);

                iTween.MoveTo(Tube, iTween.Hash("x", 0.13f, "time", 0.7f, "easetype", iTween.EaseType.linear));

                this.gameObject.SetActive(false);

                iTween.MoveTo(Tray, iTween.Hash("x", -5, "time", 0.7f, "easetype", iTween.EaseType.linear));
            }

            this.gameObject.GetComponent<BoxCollider>().enabled = true;

            // Blocks further drag frames so the reset position below is not overwritten by the
            // cursor.
            isDragging = true;

            iTween.RotateTo(this.gameObject, iTween.Hash("z", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));

            this.gameObject.transform.position = new Vector3(0.76f, -4.12f);
            
            iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));

        }

    }


  
}
