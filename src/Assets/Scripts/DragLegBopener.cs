/*
 * Opens two bone segments in turn after the player drags the opener onto a pointer placed at the
 * OpenerAnim spot. Contact hides the tool's mesh, shows the opener animation and, half a second
 * later, starts a chain of iTween completion callbacks. RotateBone turns Bone child 3,
 * MoveToSceondBone moves the opener, RotateBone2 turns child 0, onComplete brings in the drill,
 * and DestroyObject removes the opener and this tool. Bone needs at least four children, and
 * isDone keeps press and drag from restarting the chain.
 */
using UnityEngine;
[RequireComponent(typeof(BoxCollider))]

public class DragLegBopener : MonoBehaviour 
{
	Vector3 screenPoint;
	Vector3 offset;

	public GameObject pointer;
	public GameObject Bone;
	public GameObject drill;
	public GameObject StarParticles;
	public GameObject OpenerAnim;
	int count = 3;
	bool isDone = false;
	void OnMouseDown()
	{
		if(isDone)
			return;
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
		// The pointer is placed on the opener animation's position so the drop target matches
		// where the animation appears.
		pointer.transform.position = OpenerAnim.transform.position;
		pointer.SetActive(true);	
			gameObject.GetComponent<ScaleTo> ().enabled = false;
			gameObject.transform.localRotation = Quaternion.Euler (new Vector3 (0f, 0f, -90f));	
			gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);		
	}
	
	void OnMouseUp()
	{
		iTween.MoveTo (this.gameObject, new Vector3 (0f, -3.81f, 0f), 0.2f);
		pointer.SetActive (false);
		gameObject.GetComponent<ScaleTo> ().enabled = true;
		gameObject.transform.localRotation = Quaternion.Euler (new Vector3 (0f, 0f, 0f));	
		gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);	
	}
	
	void OnMouseDrag()
	{
		if(isDone)
			return;
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(pointer.GetComponent<BoxCollider>().bounds))
		{
			isDone = true;
			pointer.SetActive(false);	
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			OpenerAnim.SetActive(true);
			Invoke("RotateBone",0.5f);
		}
	}
	public void RotateBone()
	{
		// When child 3 finishes its 1 s turn to z = 0, MoveToSceondBone is called; the opener
		// tilts to 4 degrees alongside.
		iTween.RotateTo (Bone.transform.GetChild(3).gameObject, iTween.Hash ("z", 0f, "time", 1f, "easetype", iTween.EaseType.linear,"oncompletetarget", this.gameObject, "oncomplete", "MoveToSceondBone"));
		Bone.transform.GetChild(3).gameObject.GetComponent<AudioSource>().Play();
		iTween.RotateTo (OpenerAnim, iTween.Hash ("z", 4f, "time", 1f, "easetype", iTween.EaseType.linear));		
	}
	public void RotateBone2()
	{
		// Turns child 0 to z = 0 over 1 s and then calls onComplete; the opener tilts to -4
		// alongside.
		iTween.RotateTo (Bone.transform.GetChild(0).gameObject, iTween.Hash ("z", 0f, "time", 1f, "easetype", iTween.EaseType.linear,"oncompletetarget", this.gameObject, "oncomplete", "onComplete"));
		Bone.transform.GetChild(0).gameObject.GetComponent<AudioSource>().Play();
		iTween.RotateTo (OpenerAnim, iTween.Hash ("z", -4f, "time", 1f, "easetype", iTween.EaseType.linear));		
	}
	public void MoveToSceondBone()
	{
		// Each segment's sound is stopped when the step that started it ends.
		Bone.transform.GetChild(3).gameObject.GetComponent<AudioSource>().Stop();
		// The opener moves to x = -0.82 and straightens to 0 over 1 s; when the move ends,
		// RotateBone2 is called.
		iTween.MoveTo (OpenerAnim, iTween.Hash ("x", -0.82f, "time", 1f, "easetype", iTween.EaseType.linear,"oncompletetarget", this.gameObject, "oncomplete", "RotateBone2"));
		iTween.RotateTo (OpenerAnim, iTween.Hash ("z", 0f, "time", 1f, "easetype", iTween.EaseType.linear));		
	}
	public void DestroyObject()
	{
		Destroy(OpenerAnim);
		Destroy(gameObject);
	}
	void onComplete()
	{
		StarParticles.SetActive(false);
		StarParticles.SetActive(true);
		Bone.transform.GetChild(0).gameObject.GetComponent<AudioSource>().Stop();
		drill.SetActive(true);
		// The opener exits to x = -8 and then calls DestroyObject, while the drill enters to x = 0
		// over the same second.
		iTween.MoveTo (OpenerAnim, iTween.Hash ("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear,"oncompletetarget", this.gameObject, "oncomplete", "DestroyObject"));
		iTween.MoveTo (drill, iTween.Hash ("x", 0f, "time", 1f, "easetype", iTween.EaseType.linear));
	}
}
