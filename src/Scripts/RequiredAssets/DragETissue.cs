/*
 * Tissue the player drags over a blood mark to wipe it away. Each drag frame spent over the blood
 * lowers its alpha and grows a progress bar. Once the alpha falls to 0.2 or below, the blood and
 * the pointer are removed and onComplete brings in the next tool. Releasing early puts the tissue
 * back into its box.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragETissue : MonoBehaviour {

	private	Vector3 screenPoint;
	private	Vector3 offset;
	public GameObject TissueBox;
	public GameObject Blood;
	public GameObject DustPointer;
	public GameObject StarParticles;
	public GameObject pbar;
	public GameObject NextTool;
	private int count;
	private bool isDone;

	void OnMouseDown()
	{
		if(!isDone)
		{
			screenPoint = Camera.main.WorldToScreenPoint (this.gameObject.transform.position);
			offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f));

			this.gameObject.GetComponent<MeshRenderer>().enabled=true;
			DustPointer.SetActive (true);
			pbar.SetActive(true);
			TissueBox.GetComponent<ScaleTo>().enabled=false;
		}
	}
	
	void OnMouseUp()
	{
		if(!isDone)
		{
			// The hidden resting spot inside the tissue box, used between drags.
			this.gameObject.transform.localPosition = new Vector3(-0.09f,0.74f,0f);
			this.gameObject.GetComponent<MeshRenderer>().enabled=false;
			this.gameObject.GetComponent<AudioSource>().enabled=false;
			TissueBox.GetComponent<ScaleTo>().enabled=true;
			DustPointer.SetActive (false);
		}
	}
	
	void OnMouseDrag()
	{
		if(isDone)
			return;
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x,Input.mousePosition.y , 0.0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;
		if(this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(Blood.GetComponent<BoxCollider> ().bounds))
		{
			this.gameObject.GetComponent<AudioSource>().enabled=true;
			// Starting from alpha 1, taking 0.011 per frame needs 73 frames to reach 0.2 or below.
			// Over that time the bar's y scale grows by about 0.95. The color is reset to white,
			// and only the alpha is kept.
			if(Blood.GetComponent<tk2dSprite>().color.a >0.2)
			{
				pbar.transform.GetChild(0).transform.localScale = new Vector3(1,pbar.transform.GetChild(0).transform.localScale.y+0.013f,1);
				Blood.GetComponent<tk2dSprite>().color = new Color(1,1,1,Blood.GetComponent<tk2dSprite>().color.a - 0.011f);
			}
			else
			{
				Debug.Log(count);
				Blood.GetComponent<BoxCollider> ().enabled=false;
				Blood.gameObject.SetActive(false);
				Destroy(DustPointer);
				// Stops every later press, release and drag from doing anything.
				isDone=true;
				this.gameObject.GetComponent<AudioSource>().enabled=false;
				this.gameObject.GetComponent<MeshRenderer>().enabled=false;
				pbar.SetActive(false);
				pbar.transform.GetChild(0).transform.localScale = new Vector3(1,0,1);
				onComplete();
			}
		}
		else
		{
			this.gameObject.GetComponent<AudioSource>().enabled=false;
		}
	}
	public void DestroyTissue()
	{
		Destroy (TissueBox);	
	}
	void onComplete()
	{
		StarParticles.SetActive( false);
		StarParticles.SetActive( true);
		NextTool.SetActive(true);
		iTween.MoveTo(NextTool, iTween.Hash("x", 0f,"time",.5f, "easetype", iTween.EaseType.linear));
		// Once the box has slid to x -8, iTween calls DestroyTissue by name to remove it.
		iTween.MoveTo(TissueBox , iTween.Hash("x",-8f,"time",.5f, "easetype", iTween.EaseType.linear ,"oncompletetarget", this.gameObject,"oncomplete", "DestroyTissue"));
	}
}
