/*
 * Syringe that draws fluid from four wounds, one per drag. Touching a wound locks dragging, parks
 * the syringe under the wound and runs three one-second tweens: the plunger moves down, the fill
 * rises and the wound shrinks to nothing. When the fill tween ends, MoveOut either resets the
 * syringe for the next wound or, after the fourth, calls onComplete to bring in the dropper and
 * send the syringe away.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragInjSuck : MonoBehaviour {

	private	Vector3 screenPoint;
	private	Vector3 offset;
	public GameObject InjectionCollider;
	public GameObject Pullar;
	public GameObject Filler;
	public GameObject Wounds;
	public GameObject Droper;
	public GameObject StarParticles;
	/// <summary>
	/// isDrag blocks dragging, and iscollide blocks press and release, while a wound drains.
	/// MoveOut clears only iscollide, so isDrag stays set until the next press clears it.
	/// </summary>
	private bool isDrag;
	private bool isFill;
	private bool iscollide;
	private int count;
	void OnMouseDown()
	{
		if(!iscollide)
		{
			isDrag=false;
			screenPoint = Camera.main.WorldToScreenPoint (this.gameObject.transform.position);
			offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f));
			this.gameObject.GetComponent<ScaleTo>().enabled =false;
			this.gameObject.transform.localScale = new Vector3(0.6f,0.6f,1);
			iTween.RotateTo(this.gameObject, new Vector3(0, 0, 0), 0.2f);
			// Only the first four Wounds children are shown here, which matches the count of 4
			// that ends the task.
			Wounds.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
			Wounds.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);
			Wounds.transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(true);
			Wounds.transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(true);

		}

	}
	
	void OnMouseUp()
	{
		if(!iscollide)
		{
			iTween.RotateTo(this.gameObject, new Vector3(0, 0, 80.34f), 0.2f);
			this.gameObject.GetComponent<ScaleTo>().enabled =true;
			iTween.MoveTo (this.gameObject, iTween.Hash ("x",0f ,"y",-4f,"time",.3f));
		}
	}

	public void MoveOut()
	{
		// count rises once per drained wound, so the fourth fill tween finishes the task instead
		// of resetting.
		if(count == 4)
		{
			onComplete();
		}
		else
		{
			Filler.transform.localScale = new Vector3(1,0,1);
			// Raises the plunger by the 0.6 it was lowered and empties the fill, ready for the
			// next wound.
			Pullar.transform.position= new Vector3(Pullar.transform.position.x,Pullar.transform.position.y+0.6f,0);
			iscollide=false;
			iTween.RotateTo(this.gameObject, new Vector3(0, 0, 80.34f), 0.2f);
			this.gameObject.GetComponent<ScaleTo>().enabled =true;
			iTween.MoveTo (this.gameObject, iTween.Hash ("x",0f ,"y",-4f,"time",.3f));
		}
		this.gameObject.GetComponent<AudioSource>().enabled = false;
	}

	void OnMouseDrag()
	{
		if(isDrag)
			return;
		Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x,Input.mousePosition.y , 0.0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
		transform.position = curPosition;
	
		for(int i = 0;i<Wounds.transform.childCount;i++)
		{
			// A drained wound's x scale is tweened to 0, so it fails this test once shrunk. While
			// it is still shrinking, isDrag keeps it from triggering again.
			if(Wounds.transform.GetChild(i).transform.localScale.x >0)
			{
				if(InjectionCollider.GetComponent<BoxCollider>().bounds.Intersects(Wounds.transform.GetChild(i).GetComponent<BoxCollider> ().bounds))
				{
					
					Wounds.transform.GetChild(i).transform.GetChild(0).GetComponent<MeshRenderer>().enabled =false;
					iscollide=true;
					isDrag=true;
					count= count+1;
					
					this.gameObject.transform.position = new Vector3(Wounds.transform.GetChild(i).transform.position.x,Wounds.transform.GetChild(i).transform.position.y-0.7f,0);
					iTween.MoveTo(Pullar, iTween.Hash ("y", Pullar.transform.position.y-0.6f,"time",1f, "easetype", iTween.EaseType.linear));
					// iTween calls MoveOut by name when this one-second fill ends.
					iTween.ScaleTo(Filler, iTween.Hash("y",1f,"time",1f,"easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "MoveOut"));
					iTween.ScaleTo(Wounds.transform.GetChild(i).gameObject,iTween.Hash("x",0f,"y",0f,"time",1f, "easetype", iTween.EaseType.linear));
					this.gameObject.GetComponent<AudioSource>().enabled = true;
				}
			}
		}
	}
	public void DestroyObect()
	{
		Destroy(this.gameObject);
	}
	void onComplete()
	{
		Droper.SetActive(true);
		StarParticles.SetActive( false);
		StarParticles.SetActive( true);
		iTween.MoveTo (this.gameObject, iTween.Hash ("x",-8f ,"time",.5f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Droper, iTween.Hash ("x",0f ,"time",.5f, "easetype", iTween.EaseType.linear, "oncompletetarget", this.gameObject, "oncomplete", "DestroyObect"));
	}
}
