/*
 * Wipes foam off with a tissue. Pressing shows the tissue and a progress bar and stops the
 * TissueBox pulse. Dragging fades each EarFoam child whose enabled collider overlaps the tissue
 * and grows the bar; a child faded to alpha 0.2 or less is disabled and counted. When every child
 * is counted, the task ends: the clock stops, balloons and stars show, Next slides in and
 * TissueBox slides out and is destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class BrainDragTissue : MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;

	public GameObject TissueBox;
	public GameObject EarFoam;
	public GameObject StarParticles;
	public GameObject Next;
	public GameObject Baloons;
	public GameObject Pbar;
	public GameObject Clock;

	private int count;
	
	private bool isDone;

	void OnMouseDown()
	{
		if(!isDone)
		{
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			TissueBox.GetComponent<ScaleTo>().enabled = false;
			Pbar.SetActive(true);
		}
	}
	
	void OnMouseUp()
	{
		if(!isDone)
		{
			// On release the tissue snaps back to a fixed local rest spot and is hidden until the
			// next press.
			gameObject.transform.localPosition = new Vector3(-0.09f,0.74f,0);
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			gameObject.GetComponent<AudioSource>().enabled = false;
			TissueBox.GetComponent<ScaleTo>().enabled = true;
		}
	}

	void OnMouseDrag() 
	{
		if(isDone)
		{
			return;
		}

		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x,Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;	

		for(int i=0;i<EarFoam.transform.childCount;i++)
		{
			if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(EarFoam.transform.GetChild(i).GetComponent<BoxCollider>().bounds) && EarFoam.transform.GetChild(i).GetComponent<BoxCollider>().enabled==true)
			{		
				gameObject.GetComponent<AudioSource>().enabled = true;
				// Example: a child at alpha 1.0 needs about 95 overlapping drag frames to fall to
				// 0.2, at 0.0085 per frame, while the bar grows 0.0035 per frame.
				if(EarFoam.transform.GetChild(i).GetComponent<tk2dSprite>().color.a > 0.2)
				{
			       	EarFoam.transform.GetChild(i).GetComponent<tk2dSprite>().color = new Color(1.0f,1.0f,1.0f,EarFoam.transform.GetChild(i).GetComponent<tk2dSprite>().color.a - 0.0085f);
					Pbar.transform.GetChild(0).transform.localScale = new Vector3(1.0f,Pbar.transform.GetChild(0).transform.localScale.y + 0.0035f ,1.0f);
				}
				else
				{
                    Debug.Log(count);
					EarFoam.transform.GetChild(i).GetComponent<BoxCollider>().enabled = false;
					EarFoam.transform.GetChild(i).gameObject.SetActive(false);
					count = count + 1;
				}
			}	
			// Checking inside the loop ends the task on the same frame the last child is removed;
			// the break stops further checks.
			if(count == EarFoam.transform.childCount )
			{
				isDone = true;
				gameObject.GetComponent<AudioSource>().enabled = false;
				gameObject.GetComponent<MeshRenderer>().enabled = false;
				Pbar.SetActive(false);
				onComplete();
				break;
			}
		}
	}
	public void DestroyTissue()
	{
		Destroy(TissueBox);
	}
	void onComplete()
	{	
		Clock.SetActive(false);
		Baloons.SetActive(true);
		gameObject.GetComponent<AudioSource>().enabled = false;
		StarParticles.SetActive(false);
		// Switching the particles off and on again makes the effect run its activation once more.
		StarParticles.SetActive(true);
		iTween.MoveTo(Next,iTween.Hash("x",2.55f,"time",0.5f,"easetype", iTween.EaseType.linear));
		// TissueBox is destroyed only when its slide-out tween finishes, through DestroyTissue on
		// this object.
		iTween.MoveTo(TissueBox,iTween.Hash("x",-8.0f,"time",0.5f,"easetype",iTween.EaseType.linear,"oncompletetarget", gameObject,"oncomplete","DestroyTissue"));
	}
}
