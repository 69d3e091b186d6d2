/*
 * Lets the player drag a neck bandage onto a target marker. When the bandage touches the marker it
 * snaps into place and slides down while the BanApply object stretches vertically. It then plays a
 * particle burst, slides the next tool in and removes this behaviour. OnMouseDown sets up the drag
 * and shows the Pointer marker at BanApply. OnMouseDrag moves the bandage and tests box overlap.
 * OnMouseUp sends the bandage home unless the overlap has already happened. isColide blocks new
 * presses after success, and isDrag freezes dragging and the return-home step.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragNeckBandage : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	
	public GameObject Pointer;
	public GameObject BanApply;
	private int count = 0;
	private bool isDrag;
	private bool isColide;
	public GameObject NextTool;
	
	public GameObject StarParticle;
	
	void OnMouseDown()
	{
		if(isColide==false)
		{
			isDrag = false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			// The offset is the object position minus the cursor's world point, and OnMouseDrag
			// adds it back, so the grab point stays under the cursor instead of the object jumping
			// onto it.
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			
			iTween.RotateTo(gameObject, iTween.Hash("z",90f,"time",0.2f,"easetype",iTween.EaseType.linear));
		    iTween.ScaleTo(gameObject,iTween.Hash("x",1f,"y",1f,"time",0.2f,"easetype",iTween.EaseType.linear));
		    // The marker is placed on BanApply, so OnMouseDrag's overlap test effectively checks
		    // whether the bandage has reached BanApply.
		    Pointer.transform.position = BanApply.transform.position;
		    Pointer.SetActive(true);
		    gameObject.GetComponent<ScaleTo>().enabled = false;
		}
	}
	void OnMouseUp()
	{
		if(isDrag==false)
		{
			gameObject.transform.localScale = new Vector3(1f,1f,1f);
			iTween.RotateTo(gameObject,iTween.Hash("z",0f,"time",0.2f,"easetype",iTween.EaseType.linear));
			iTween.MoveTo(gameObject, new Vector3(0f, -4.09f, 0f), 0.2f);
			Pointer.SetActive(false);
			gameObject.GetComponent<ScaleTo>().enabled = true;
		}
	}
	void OnMouseDrag()
	{
       	   if(!isDrag)
		   {
		 	Vector3 position = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, (0));
		    Vector3 curPosition = Camera.main.ScreenToWorldPoint (position) + offset;   
		    transform.position = curPosition;
			// Only the first overlapping frame matters: setting isDrag here makes later drag
			// frames skip this whole block.
			if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
			{
				isDrag = true;
				isColide = true;
				Pointer.SetActive(false);
				gameObject.transform.position=Pointer.transform.position;
				iTween.MoveTo(gameObject,iTween.Hash("y",gameObject.transform.position.y-1.7f,"time",1.5f,"easetype",iTween.EaseType.linear));
				// The scale and the move both run for 1.5 s, so onComplete on this object fires
				// when the bandage has finished sliding 1.7 units down.
				iTween.ScaleTo(BanApply, iTween.Hash("y",0.72f,"time",1.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
			}
		  }
	}
	
	void onComplete()
	{
		// Turning the particle object off and on again restarts it even if it was already active.
		StarParticle.SetActive(false);
		StarParticle.SetActive(true);
		iTween.MoveTo(NextTool,iTween.Hash("x",0f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(gameObject,iTween.Hash("x",-8f,"time",1f,"easetype",iTween.EaseType.linear));
		// Only this component is destroyed, so the bandage keeps sliding out to x = -8 but no
		// longer reacts to the mouse.
		Destroy (gameObject.GetComponent<DragNeckBandage>());
	}
	
}
