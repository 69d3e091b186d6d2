/*
 * Handles dragging the tool onto the Pointer marker and, when the second picked copy is active,
 * starts a timed machine sequence. A hit snaps the tool next to Pointer and locks input. If
 * StethoscopeAfterPick2 is active, Machine slides in and calls ShowCurrentAnim, which moves
 * Current and calls RemoveEcgMachine. RemoveEcgMachine slides Machine, this object and
 * Stethoscope2 away and ends in onComplete. If that copy is inactive at the hit, this object
 * starts no further step.
 */
using UnityEngine ;

[RequireComponent (typeof(BoxCollider))]
public class DragStethoscope1 : MonoBehaviour {
	public GameObject Pointer ;
	public GameObject StethoscopeAfterPick ;
	
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject StethoscopeAfterPick2 ;
	public GameObject Stethoscope2 ;
	public GameObject Machine ;
	public GameObject Current ;
	public GameObject Electrode ;
	public GameObject ToolParticle;
	/// <summary>
	/// Set on the hit and never cleared, so every later press, release and drag does nothing.
	/// </summary>
	bool isDrag = false ;
		void OnMouseDown()
		{
			if(!isDrag)
			{
				ToolParticle.SetActive(false);
				screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
	    		offset = gameObject.transform.position -Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,  0));
				// Pointer is both the hint and the drop target, so this fixed position is the spot
				// the tool must reach.
				Pointer.transform.position = new Vector3(-0.187768f , -0.868176f , -0.85f) ;
				gameObject.GetComponent<MeshRenderer>().enabled = false ;
				StethoscopeAfterPick.SetActive(true) ;
				iTween.ScaleTo(gameObject ,iTween.Hash("x",1.2f ,"y",1.2f ,"time",0.3f ) );
				gameObject.GetComponent<Animator>().enabled = false ;
				Pointer.SetActive(true) ;
			}
		}
		
		void OnMouseUp()
		{
			if(!isDrag)
			{
			iTween.MoveTo(gameObject,iTween.Hash("x", 0f,  "y", -4.4f, "time", 0.3f));
			iTween.ScaleTo(gameObject ,iTween.Hash("x",1f ,"y",1f ,"time",0.3f ) );
			gameObject.GetComponent<MeshRenderer>().enabled = true ;
			StethoscopeAfterPick.SetActive(false) ;
			gameObject.GetComponent<Animator>().enabled = true ;
			Pointer.SetActive(false) ;
			}
		}
		
		public void ShowCurrentAnim()
		{
			if(!GameManager.Instance.isMute)
				gameObject.GetComponent<AudioSource>().enabled = true ;
			// Current slides to x 7.13 over 2 s while the tool sound plays unless muted;
			// onComplete disables that AudioSource again.
			iTween.MoveTo(Current,iTween.Hash("x", 7.13f, "time", 2f , "easetype" , iTween.EaseType.linear 
			                                  , "oncompleteTarget" , gameObject , "oncomplete" , "RemoveEcgMachine") ) ;
		}
		
		public void RemoveEcgMachine()
		{
			iTween.MoveTo(Machine,iTween.Hash("x", -4.85f, "time", 1f , "easetype" , iTween.EaseType.linear
			                                  , "oncompleteTarget" , gameObject , "oncomplete" , "onComplete") ) ;
			// This object and Stethoscope2 leave at the same time as Machine and over the same 1
			// s; only Machine's tween carries the callback to onComplete.
			iTween.MoveTo(gameObject ,iTween.Hash("x" , -8f,"time" , 1f , "easetype" , iTween.EaseType.linear )) ;
			iTween.MoveTo(Stethoscope2 ,iTween.Hash("x" , -8f,"time" , 1f , "easetype" , iTween.EaseType.linear )) ;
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
					
				if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        	 	{
					Pointer.SetActive(false) ;
					// Settles the tool 0.4 right of and 0.4 below Pointer; with Pointer at
					// (-0.187768, -0.868176) this gives (0.212232, -1.268176).
					iTween.MoveTo(gameObject,iTween.Hash("x" , Pointer.transform.position.x+0.4f , "y" , Pointer.transform.position.y-0.4f , "time" , 0.3f)) ;
					// activeSelf reads only the object's own active flag, ignoring its parents, at
					// the moment of the hit.
					if(StethoscopeAfterPick2.activeSelf)
					{
					  iTween.MoveTo(Machine,iTween.Hash("x", -1.929748f, "time", 1f , "easetype" , iTween.EaseType.linear 
			                                  ,"oncompleteTarget" , gameObject , "oncomplete" , "ShowCurrentAnim") ) ;
					}
					isDrag = true ;
        	 	}
		}
		
		void onComplete()
		{
			if(!GameManager.Instance.isMute)
			SoundEffectHelper.Instance.ToolCompletionSound() ;
			gameObject.GetComponent<AudioSource>().enabled = false ;
			ToolParticle.SetActive(true) ;
			iTween.MoveTo(Electrode,iTween.Hash("x" , 0f ,"time" , 0.3f , "easetype" , iTween.EaseType.linear ) ) ;
			// Removing this component stops all mouse handling on the tool after Electrode has
			// been sent toward x 0.
			Destroy(gameObject.GetComponent<DragStethoscope1>()) ;
		}
}
