/*
 * Handles one drag of the tool onto the Pointer marker. A press hides the resting mesh, shows the
 * picked-up copy and places Pointer at a fixed spot. A drag follows the mouse until this object's
 * box overlaps Pointer's box. A hit shows StethoScop and shrinks this object to zero over 0.5 s,
 * then calls onComplete, which brings in NextButton and removes this component.
 */
using UnityEngine ;

[RequireComponent (typeof(BoxCollider))]
public class DragStethoScop : MonoBehaviour {
	public GameObject Pointer ;
	public GameObject StethoScop ;
	public GameObject NextButton ;
	public GameObject StethoScopAfterPick ;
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
				// Pointer is both the hint and the drop target, so this fixed position is the spot
				// the tool must reach.
				Pointer.transform.position = new Vector3(-0.2248728f , 0.6563935f, 0f) ;
				gameObject.GetComponent<MeshRenderer>().enabled = false ;
				StethoScopAfterPick.SetActive(true) ;
				gameObject.GetComponent<Animator>().enabled = false ;
				Pointer.SetActive(true) ;
			}
		}
		
		void OnMouseUp()
		{
			if(!isDrag)
			{
			// This tool's rest point is x 1.05, y -4.0211.
			iTween.MoveTo(gameObject,iTween.Hash("x", 1.05f,  "y", -4.0211f, "time", 0.3f));
			gameObject.GetComponent<MeshRenderer>().enabled = true ;
			StethoScopAfterPick.SetActive(false) ;
			gameObject.GetComponent<Animator>().enabled = true ;
			Pointer.SetActive(false) ;
			}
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
			
				// The target is Pointer's own BoxCollider, so moving the fixed position set on
				// press moves the spot where the hit fires.
				if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
        	 	{
					Pointer.SetActive(false) ;
					StethoScop.SetActive(true) ;
					isDrag = true ;
				iTween.ScaleTo(gameObject ,iTween.Hash("x",0f ,"y",0f ,"time",0.5f ,"oncompletetarget",gameObject ,
				                                       "oncomplete" , "onComplete") ) ;
        	 	}
		}
		
		/// <summary>
		/// Called by name when the shrink tween ends; it plays the stage sound unless muted, shows
		/// both particle effects and removes this component.
		/// </summary>
		void onComplete()
		{
			if(!GameManager.Instance.isMute)
			SoundEffectHelper.Instance.StageCompletionSound();
			BaloonParticle.SetActive(true);
			ToolParticle.SetActive(true) ;
			iTween.MoveTo(NextButton ,iTween.Hash("x",2.47f ,"time",0.5f , "easetype" , iTween.EaseType.linear ) ) ;
			Destroy(gameObject.GetComponent<DragStethoScop>()) ;
		}
}
