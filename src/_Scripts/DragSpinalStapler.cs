/*
 * Handles one drag of the tool onto Rib. A press enlarges the tool and turns it 90 degrees; a
 * release without a hit tweens it back; a drag follows the mouse until its box overlaps Rib's box.
 * A hit locks input, moves the tool onto StaplerAnim and calls StartStaplerAnim, whose 3-second
 * tween ends in onComplete, which clears the tools away, brings in NextButton and removes this
 * component.
 */
using UnityEngine ;

[RequireComponent (typeof(BoxCollider))]
public class DragSpinalStapler : MonoBehaviour {
	public GameObject Pointer ;
	public GameObject StaplerAnim ;
	public GameObject Rib ;
	public GameObject pins ;
	public GameObject NextButton ;
	public GameObject ToolParticle;
    public GameObject BaloonParticle;


	private Vector3 screenPoint;
	private Vector3 offset;
	/// <summary>
	/// Set on the hit and never cleared, so every later press, release and drag does nothing.
	/// </summary>
	bool isDrag = false ;
		void OnMouseDown()
		{
			if(!isDrag)
			{
				ToolParticle.SetActive(false);
				BaloonParticle.SetActive(false);
				screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
	    		offset = gameObject.transform.position -Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,  0));
				// Enlarges the tool to 1.2 and turns it to z 90 while held; OnMouseUp tweens both
				// back to 1 and 0.
				iTween.ScaleTo(gameObject ,iTween.Hash("x",1.2f ,"y",1.2f ,"time",0.3f ) );
				
				iTween.RotateTo(gameObject ,iTween.Hash("z",90f ,"time",0.3f ) );
				gameObject.GetComponent<Animator>().enabled = false ;
				Pointer.SetActive(true) ;
			}
		}
		
		void OnMouseUp()
		{
			if(!isDrag)
			{
			iTween.ScaleTo(gameObject ,iTween.Hash("x",1f ,"y",1f ,"time",0.3f ) );
			iTween.MoveTo(gameObject,iTween.Hash("x", 0f,  "y", -4.3f, "time", 0.3f));
			
			iTween.RotateTo(gameObject ,iTween.Hash("z",0f ,"time",0.3f ) );
			gameObject.GetComponent<Animator>().enabled = true ;
			Pointer.SetActive(false) ;
			}
		}
		
		public void StartStaplerAnim()
		{
			StaplerAnim.SetActive(true) ;
			// Hides the resting mesh so only the animated copy is seen while the pins appear.
			gameObject.GetComponent<MeshRenderer>().enabled = false ;
			
			for(int i=0 ;i<pins.transform.childCount ;i++)
			{
				// SetActiveRecursively activates each pin child together with all of its own
				// children.
				pins.transform.GetChild(i).gameObject.SetActiveRecursively(true) ;
			}
			  // Raises the animated copy 0.7 above its current height over 3 s, for example from y
			  // -1.0 to -0.3, then calls onComplete.
			  iTween.MoveTo(StaplerAnim ,iTween.Hash("y", StaplerAnim.transform.position.y + 0.7f, "time", 3f
			                                         , "easetype" , iTween.EaseType.linear
			                                         , "oncompletetarget" , gameObject ,
                                                     "oncomplete" , "onComplete" )) ;
		}
		
		void OnMouseDrag()
		{
			if(isDrag)
				return ;	
				
			//third argument is the distance
			//of your object in z plane.i.e how far you
			//drag the object farther or nearer.
			Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
			transform.position = curPosition;
			
				if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Rib.GetComponent<BoxCollider>().bounds))
        	 	{
					// Moves the tool onto the animated copy's current x and y over 0.5 s before
					// that copy is shown, so the hidden tool ends where the animated one appears.
					iTween.MoveTo(gameObject,iTween.Hash("x", StaplerAnim.transform.position.x,"y" ,StaplerAnim.transform.position.y 
				                                         ,"time", 0.5f , "easetype" , iTween.EaseType.linear 
				                                         ,"oncompletetarget" , gameObject ,
                                                         "oncomplete" , "StartStaplerAnim" )) ;
					Pointer.SetActive(false) ;
					isDrag = true ;
        	 	}
		}
		
		
		void onComplete()
		{
			if(!GameManager.Instance.isMute)
			SoundEffectHelper.Instance.StageCompletionSound() ;
			BaloonParticle.SetActive(true);
			ToolParticle.SetActive(true) ;
			// Stops the animated copy's Animator before both tool objects slide off to x -8 and
			// NextButton slides in to x 2.47.
			StaplerAnim.GetComponent<Animator>().enabled = false ;
			iTween.MoveTo(gameObject,iTween.Hash("x", -8f, "time", 0.3f, "easetype" , iTween.EaseType.linear )) ;
			iTween.MoveTo(StaplerAnim,iTween.Hash("x", -8f, "time", 0.3f, "easetype" , iTween.EaseType.linear )) ;
			iTween.MoveTo(NextButton ,iTween.Hash("x",2.47f ,"time",0.5f , "easetype" , iTween.EaseType.linear ) ) ;
			Destroy(gameObject.GetComponent<DragSpinalStapler>()) ;
		}
}
