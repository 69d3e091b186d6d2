/*
 * Makes this object a mouse-draggable needle that steps through the children of WoundS in order.
 * OnMouseDown records a grab offset, and OnMouseDrag then moves the object and tests its
 * BoxCollider against the child at index count. On a hit the drag locks, the object snaps to a
 * fixed position for that step and tweens with iTween. The tween's completion callback then moves
 * on: onComplete advances to the next child, and onCompleteLast, after the sixth step, hides the
 * needle and shows Bandage. IsDone, isDragging and count are the state shared across these
 * callbacks.
 */
using UnityEngine;

public class DragSoleNeedle : MonoBehaviour
{
    public GameObject StarParticles,Bandage,NeedelPoint,WoundS,CloseWound;
    private Vector3 ScreenPoint;
    private Vector3 Offset;
    /// <summary>
    /// Index of the WoundS child being targeted. onComplete raises it by one per hit, and
    /// onCompleteLast raises it to 6 and activates child 6, so WoundS needs at least seven
    /// children.
    /// </summary>
    public int count=0;
    /// <summary>
    /// True from a hit until onComplete runs. While it is set, mouse down and mouse up do nothing,
    /// so the needle cannot be regrabbed or snapped back mid-tween.
    /// </summary>
    bool IsDone;
    /// <summary>
    /// When true, OnMouseDrag returns at once. It is set on a hit and only cleared by the next
    /// accepted OnMouseDown.
    /// </summary>
    bool isDragging;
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
        if(!IsDone){

           NeedelPoint.SetActive(true); 
           CloseWound.SetActive(false);
           WoundS.SetActive(true);
           IsDone = false;
           isDragging = false;
           iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.2f, "easetype", iTween.EaseType.linear));
           iTween.RotateTo(this.gameObject, iTween.Hash("z",90.0f,"time",0.2f,"easetype", iTween.EaseType.linear));
           ScreenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);
           // Offset between the object and the cursor's world point, taken with z at 0.
           // OnMouseDrag adds it back so the object keeps its grab point instead of jumping to the
           // cursor.
           Offset = this.gameObject.transform.position-Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y));
            // ScaleTo stays off while the needle is held and is turned back on in OnMouseUp or
            // onComplete.
            this.gameObject.GetComponent<ScaleTo>().enabled = false;

        }
    }
    void OnMouseUp(){
        if(!IsDone){
           NeedelPoint.SetActive(false); 

          iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.8f, "y",0.8f, "time", 0.2f, "easetype", iTween.EaseType.linear));
          iTween.RotateTo(this.gameObject, iTween.Hash("z",30.0f,"time",0.2f,"easetype", iTween.EaseType.linear));
          // Returns the needle to its rest position, the same spot onComplete uses.
          this.gameObject.transform.position = new Vector3(2.51f,-3.53f,0); 
           this.gameObject.GetComponent<ScaleTo>().enabled = true;
        }
    }
    void OnMouseDrag()
    {
       if(isDragging){
        return;
       }  
       Vector3 CurScreenpoint = new Vector3(Input.mousePosition.x,Input.mousePosition.y,0);
       Vector3 CurPosition = Camera.main.ScreenToWorldPoint(CurScreenpoint)+Offset;
       transform.position = CurPosition;
       // A hit needs both overlapping bounds and an enabled target collider. Disabling that
       // collider right after stops the same child from triggering again.
       if(this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(WoundS.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().bounds) && WoundS.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().enabled){
            this.gameObject.GetComponent<AudioSource>().enabled = true;
           IsDone = true;
           isDragging = true;
           WoundS.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().enabled = false;
           // Each step from 0 to 4 places NeedelPoint and the needle at fixed coordinates, then
           // tweens the local x and calls onComplete when done. Step 5 calls onCompleteLast
           // instead. A count above 5 matches no branch, so no tween runs and the drag stays
           // locked.
           if(count==0){
               NeedelPoint.transform.position = new Vector3(1.1f,1.25f,0);
                NeedelPoint.SetActive(false);
               this.gameObject.transform.position = new Vector3(2.2f,1.32f,0);
                iTween.MoveTo(this.gameObject, iTween.Hash("x",0.8f,"time",0.5f,"easetype", iTween.EaseType.linear,"islocal",true,"oncomplete","onComplete","oncompletetarget",this.gameObject));
            
           }
            if(count==1){
                NeedelPoint.transform.position = new Vector3(1.15f,0.95f,0);
                NeedelPoint.SetActive(false);
               this.gameObject.transform.position = new Vector3(2.22f,1.06f,0);
                iTween.MoveTo(this.gameObject, iTween.Hash("x",0.8f,"time",0.5f,"easetype", iTween.EaseType.linear,"islocal",true,"oncomplete","onComplete","oncompletetarget",this.gameObject));
            
           }
            if(count==2){
                NeedelPoint.transform.position = new Vector3(1.22f,0.66f,0);
                NeedelPoint.SetActive(false);
               this.gameObject.transform.position = new Vector3(2.13f,0.84f,0);
                iTween.MoveTo(this.gameObject, iTween.Hash("x",0.8f,"time",0.5f,"easetype", iTween.EaseType.linear,"islocal",true,"oncomplete","onComplete","oncompletetarget",this.gameObject));
            
           }
            if(count==3){
                NeedelPoint.transform.position = new Vector3(1.22f,0.38f,0);
                NeedelPoint.SetActive(false);
               this.gameObject.transform.position = new Vector3(2.212f,0.586f,0);
                iTween.MoveTo(this.gameObject, iTween.Hash("x",0.8f,"time",0.5f,"easetype", iTween.EaseType.linear,"islocal",true,"oncomplete","onComplete","oncompletetarget",this.gameObject));
            
           }
                      
           if(count==4){
                NeedelPoint.transform.position = new Vector3(1.26f,0.22f,0);
                NeedelPoint.SetActive(false);
               this.gameObject.transform.position = new Vector3(2.235f,0.327f,0);
                iTween.MoveTo(this.gameObject, iTween.Hash("x",0.99f,"time",0.5f,"easetype", iTween.EaseType.linear,"islocal",true,"oncomplete","onComplete","oncompletetarget",this.gameObject));
           }  
           if(count==5){
                NeedelPoint.SetActive(false);
               this.gameObject.transform.position = new Vector3(2.406f,0.063f,0);
                iTween.MoveTo(this.gameObject, iTween.Hash("x",1.05f,"time",0.5f,"easetype", iTween.EaseType.linear,"islocal",true,"oncomplete","onCompleteLast","oncompletetarget",this.gameObject));
           }
            // Starts the rotation 0.2 s into the 0.5 s move, so the turn overlaps the end of the
            // slide.
            Invoke("rotateObject",0.2f);
        
        
           
           

       }
       
    }
    public void rotateObject(){
                iTween.RotateTo(this.gameObject, iTween.Hash("z",160f,"time",0.24f,"easetype",iTween.EaseType.linear));
           

    }
    /// <summary>
    /// iTween calls this when a step's move ends. For example, with count at 2, child 2 is hidden,
    /// count becomes 3, and child 3 is shown with its collider enabled. The needle is then reset
    /// and unlocked for the next drag.
    /// </summary>
    public void onComplete(){
        
            this.gameObject.GetComponent<AudioSource>().enabled = false;
           WoundS.transform.GetChild(count).gameObject.SetActive(false);
           count++;
           WoundS.transform.GetChild(count).gameObject.SetActive(true);
           WoundS.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().enabled =true;
           iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0.8f, "y",0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
          iTween.RotateTo(this.gameObject, iTween.Hash("z",0f,"time",0.5f,"easetype", iTween.EaseType.linear));
          this.gameObject.transform.position = new Vector3(2.51f,-3.53f,0); 
           IsDone =false;
            this.gameObject.GetComponent<ScaleTo>().enabled = true;

    }
    /// <summary>
    /// Final step: no next collider is enabled, so no further hit can occur.
    /// </summary>
    public void onCompleteLast(){
        this.gameObject.GetComponent<AudioSource>().enabled = false;
           WoundS.transform.GetChild(count).gameObject.SetActive(false);
           count++;
           WoundS.transform.GetChild(count).gameObject.SetActive(true);
           // Switching StarParticles off and then on re-enables it even if it was already active.
           StarParticles.SetActive(false);
           StarParticles.SetActive(true);
           // Deactivating the needle stops all of its mouse handlers from firing again.
           this.gameObject.SetActive(false);
           Bandage.SetActive(true);
         iTween.MoveTo(Bandage, iTween.Hash("x",2.64f, "time", 0.7f, "easetype", iTween.EaseType.linear));
    }
}
