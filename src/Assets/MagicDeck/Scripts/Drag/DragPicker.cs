/*
 * Lets the player pick each active child of Pins with this object and drop it into Tray, one at a
 * time. On grab the object turns to a holding angle set by isKneeOp and Tray slides in to x -1.8;
 * on release it turns back, returns to rest and Tray slides out to x -5. While dragging, an empty
 * picker touching an active pin hides that pin and swaps in the PickerAfterPick look, and a loaded
 * picker touching Tray shows the next tray child and goes empty again. After as many drops as Pins
 * has children, onComplete brings in Injection, whose tween end calls DestroyObect.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]
public class DragPicker : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    

    public GameObject Injection;
    /// <summary>
    /// Its box collider is the pick point for both the pin and the tray tests, instead of this
    /// object's own collider.
    /// </summary>
    public GameObject pickerCollider;
    public GameObject Pins;
    public GameObject PickerAfterPick;
    public GameObject Tray;


    /// <summary>
    /// true gives -45 while held and -18 at rest; false gives 178 and 217.
    /// </summary>
    public bool isKneeOp;

    public GameObject StarParticles;


    /// <summary>
    /// Pins picked so far; count - 1 is the Tray child shown on the next drop.
    /// </summary>
    int count;
    bool isDone;
    void OnMouseDown()
    {
        if (!isDone)
        {
            if (isKneeOp)
            {
                iTween.RotateTo(gameObject, iTween.Hash("z", -45f, "time", 0.2f));
            }
            else
            {
                iTween.RotateTo(gameObject, iTween.Hash("z", 178f, "time", 0.2f));
            }
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(

            Input.mousePosition.x, Input.mousePosition.y, 0f));

            gameObject.GetComponent<ScaleTo>().enabled = false;
            // Tray only comes within reach while the picker is held.
            iTween.MoveTo(Tray, iTween.Hash("x", -1.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));


        }
    }

    void OnMouseUp()
    {
        if (!isDone)
        {
            if (isKneeOp)
            {
                iTween.RotateTo(gameObject, iTween.Hash("z", -18f, "time", 0.2f));
            }
            else
            {
                iTween.RotateTo(gameObject, iTween.Hash("z", 217f, "time", 0.2f));
            }

            iTween.MoveTo(gameObject, new Vector3(0f, -4.11f, 0), 0.2f);


            gameObject.GetComponent<ScaleTo>().enabled = true;
            iTween.MoveTo(Tray, iTween.Hash("x", -5f, "time", 0.5f, "easetype", iTween.EaseType.linear));

        }
    }

    void OnMouseDrag()
    {
        if (isDone)
            return;

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);


        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;

        // Every pin is checked each drag frame; the branch depends on whether the picker is
        // loaded.
        for (int i = 0; i < Pins.transform.childCount; i++)
        {
            // The else branch runs when the picker is loaded or pin i is already hidden.
            if (!PickerAfterPick.activeSelf && Pins.transform.GetChild(i).gameObject.activeSelf)
            {
                if (pickerCollider.GetComponent<BoxCollider>().bounds.Intersects(Pins.transform.GetChild(i).GetComponent<BoxCollider>().bounds))
                {

                    Pins.transform.GetChild(i).gameObject.SetActive(false);



                    // Once PickerAfterPick is active, later pins in this frame take the else
                    // branch, so only one pin is picked per load.
                    gameObject.GetComponent<MeshRenderer>().enabled = false;
                    PickerAfterPick.SetActive(true);
                    count++;
                }
            }
            else
            {
                if (pickerCollider.GetComponent<BoxCollider>().bounds.Intersects(Tray.GetComponent<BoxCollider>().bounds))
                {
                    // Example: after the first pick count is 1, so Tray child 0 appears; the
                    // second drop shows child 1.
                    Tray.transform.GetChild(count - 1).gameObject.SetActive(true);
                    gameObject.GetComponent<MeshRenderer>().enabled = true;

                    PickerAfterPick.SetActive(false);


                    // Finishing needs count to match the Pins child count; break stops checking
                    // pins once done.
                    if (count == Pins.transform.childCount)
                    {
                        
                            isDone = true;
                           onComplete();
                           break;
                       
                    }
                }
            }
        }

    }

    public void DestroyObect()
    {
        // Runs by name when the Injection tween ends, after both this object and Tray have slid
        // off.
        Destroy(Tray);
        Destroy(gameObject);

    }

    void onComplete()
    {
       
        StarParticles.SetActive(false);
        StarParticles.SetActive(true);
        Destroy(Pins);
        Injection.SetActive(true);
        // This object and Tray slide to x -8 while Injection slides to 0; only Injection's tween
        // reports completion.
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Tray, iTween.Hash("x", -8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Injection, iTween.Hash("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "DestroyObect"));
    }
}
