/*
 * Handles the pieces of a vein-clipping step, with Id giving each piece's role. Pressing a piece
 * disables its collider and enables its audio. If Id is below 4 it moves the pointer to the clip
 * child at index Id and enables that clip's collider; otherwise it hides the pointer. Ids 1 and 3
 * then tilt by +10 degrees with no follow-up. Other Ids tilt by -10 degrees and call FixVein.
 * FixVein shows vein 0 for Id 2, or shows vein 1 along with balloons and the Next button for any
 * other Id, then restarts the stars.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class VeinRotate : MonoBehaviour {
	public int Id;
	private Vector3 screenPoint;
	private Vector3 offset;
	
	public GameObject Veins;
	public GameObject Clips;
	public GameObject StarParticles;
	public GameObject Pointer;
	public GameObject Next;
	public GameObject Baloons;
	
	void OnMouseDown() {
		// Disabling the collider makes each piece pressable only once.
		gameObject.GetComponent<BoxCollider>().enabled = false;
		gameObject.GetComponent<AudioSource>().enabled = true;
		// Clips therefore needs children at indices 0 to 3, one enabled by each of the first four
		// pieces in turn.
		if(Id<4)
		{
			Pointer.transform.position = Clips.transform.GetChild(Id).transform.position;
			Clips.transform.GetChild(Id).GetComponent<BoxCollider>().enabled=true;
		}
		else
		{
			Pointer.SetActive(false);
		}
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
		// Only the even Ids reach FixVein, so Id 2 and the last piece (Id 4 or above, which also
		// hides the pointer) finish the work.
		if(Id == 1 || Id == 3)
		{
			iTween.RotateTo(gameObject, iTween.Hash("z",10f,"time",0.7f,"easetype",iTween.EaseType.linear));
		}
		else
		{
			iTween.RotateTo(gameObject, iTween.Hash("z",-10f,"time",0.7f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","FixVein"));
		}
    }
	
	public void FixVein()
	{
		if(Id==2)
		{
			// Id 2 hides the first child of clips 0 and 1 and reveals the first repaired vein.
			Clips.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
			Clips.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(false);
			Veins.transform.GetChild(0).gameObject.SetActive(true);
		}
		else
		{
			Baloons.SetActive(true);
			iTween.MoveTo(Next,iTween.Hash("x",2.55f,"time",0.5f,"easetype",iTween.EaseType.linear));
			Clips.transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(false);
			Clips.transform.GetChild(3).transform.GetChild(0).gameObject.SetActive(false);
			Veins.transform.GetChild(1).gameObject.SetActive(true);
		}
		// Toggling off then on restarts the particle effect.
		StarParticles.SetActive(false);
		StarParticles.SetActive(true);
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
