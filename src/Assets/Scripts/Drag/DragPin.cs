/*
 * Drag step for a stitching pin. Pressing hides ToolParticle, shows Pointer on WoundPart and swaps
 * the mesh for PinAfterPick, and an early release tweens it back to (0, -4.0211). When the pin's
 * collider meets WoundPart's, input locks and the pin tweens to a start point that depends on
 * isScene. StitchWound then starts the stitch animations and sound and lowers the pin, and
 * onComplete stops them, moves the pin away and Bandage up, and removes this component.
 */
using UnityEngine;

[RequireComponent ( typeof ( BoxCollider ) ) ]
public class DragPin : MonoBehaviour
{
	private Vector3 screenPoint;
	//offset of mouse position
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject PinAfterPick;
	public GameObject WoundPart;
	public GameObject WoundAnim;
	public GameObject WoundStitchAnim;
	public GameObject Bandage;
	public GameObject ToolParticle;
	private bool isDrag = false;
	
	//works on mouse down
	void OnMouseDown ()
	{
		if (!isDrag) {
			ToolParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			//stores offset of mouse position to current object position in 2D and converts into world units
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
			// Pointer is placed on the wound itself rather than at a fixed coordinate.
			Pointer.transform.position = WoundPart.transform.position;
			gameObject.GetComponent<MeshRenderer>().enabled = false;
			PinAfterPick.SetActive(true);
			gameObject.GetComponent<Animator>().enabled =false;
			Pointer.SetActive(true);
		}
	}
	
	void OnMouseUp ()
	{
		if (!isDrag) {
			iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4.0211f, "time", 0.3f));
			gameObject.GetComponent<MeshRenderer>().enabled = true;
			PinAfterPick.SetActive(false);
			gameObject.GetComponent<Animator>().enabled =true;
			Pointer.SetActive(false);
		}
	}
	
	public void StitchWound ()
	{
		// Runs as the callback of the tween in OnMouseDrag, so stitching begins only once the pin
		// reaches its start point.
		PinAfterPick.GetComponent<Animator>().enabled = true;
		if(GameManager.Instance.isScene){
			// Both branches are the same. The target y is the current y minus 5, for example 4.2
			// becomes -0.8, reached linearly over 8 s. The end of this tween triggers onComplete.
			iTween.MoveTo(gameObject, iTween.Hash("y", gameObject.transform.position.y - 5f, "time", 8f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
		}else{
			iTween.MoveTo(gameObject, iTween.Hash("y", gameObject.transform.position.y - 5f, "time", 8f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
		}
		// The AudioSource stays enabled for the whole 8 s stitch, and onComplete disables it.
		gameObject.GetComponent<AudioSource>().enabled = true;
		WoundAnim.SetActive(true);
		WoundAnim.GetComponent<Animator>().enabled = true;
		WoundStitchAnim.SetActive(true);
	}
	
	//works when click on DragObject and drag
	void OnMouseDrag ()
	{
		if (isDrag) {
			return;
		}
		Vector3 mousePoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 mousePos = Camera.main.ScreenToWorldPoint (mousePoint) + offset;
		transform.position = mousePos;
		// The hit test uses WoundPart's collider, not Pointer's.
		if (gameObject.GetComponent<BoxCollider>().bounds.Intersects (WoundPart.GetComponent<BoxCollider>().bounds)) {
			// The start height is y 3.72368 in one layout and 4.2 in the other. The else-if covers
			// the only remaining value of the bool.
			if(GameManager.Instance.isScene){
				iTween.MoveTo(gameObject, iTween.Hash("x", -0.04176885f, "y", 3.72368f, "time", 0.5f,"oncompletetarget",gameObject,"oncomplete","StitchWound"));
			}else if(!GameManager.Instance.isScene){
				iTween.MoveTo(gameObject, iTween.Hash("x", -0.04176885f, "y", 4.2f, "time", 0.5f,"oncompletetarget",gameObject,"oncomplete","StitchWound"));
			}
			Pointer.SetActive(false);
			isDrag = true;
		}
	}
	
	void onComplete(){
		gameObject.GetComponent<AudioSource>().enabled = false;
		if (!GameManager.Instance.isMute) {
			SoundEffectHelper.Instance.ToolCompletionSound();
		}
		ToolParticle.SetActive(true);
		PinAfterPick.GetComponent<Animator>().enabled = false;
		// Sends the pin off to x -8 and raises Bandage to y -4, which presents the next tool.
		iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.3f));
		iTween.MoveTo(Bandage, iTween.Hash("y", -4f, "time", 0.3f));
		Destroy (gameObject.GetComponent<DragPin> ());
	}
}
