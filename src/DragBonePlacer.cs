using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragBonePlacer : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject pointer;
	public GameObject Bone;
	public GameObject drill;
	public GameObject StarParticles;
	private bool isDone;
	private void OnMouseDown()
	{
		if (!isDone)
		{
			this.screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			this.pointer.SetActive(true);
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
			base.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 22f);
			base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}
	private void OnMouseUp()
	{
		if (!this.isDone)
		{
			base.gameObject.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
			iTween.MoveTo(base.gameObject, new Vector3(0f, -4.05f, 0f), 0.2f);
			this.pointer.SetActive(false);
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
			base.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 48f);
			base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}
	private void OnMouseDrag()
	{
		if (this.isDone)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 position = Camera.main.ScreenToWorldPoint(curScreenPoint) + this.offset;
		this.transform.position = position;
		if (base.gameObject.GetComponent<BoxCollider>().bounds.Intersects(this.pointer.GetComponent<BoxCollider>().bounds))
		{
			this.isDone = true;
			this.pointer.SetActive(false);
			base.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 29f);
			base.gameObject.transform.position = new Vector3(-0.74f, -0.65f, 0f);
			this.Invoke("RotateBone", 1f);
		}
	}
	public void RotateBone()
	{
		this.Bone.GetComponent<AudioSource>().enabled = true;
		iTween.RotateTo(this.Bone, iTween.Hash(new object[]
		{
			"z",
			0f,
			"time",
			2f,
			"easetype",
			iTween.EaseType.linear,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"onComplete"
		}));
		iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
		{
			"z",
			23f,
			"time",
			2f,
			"easetype",
			iTween.EaseType.linear
		}));
	}
	public void DestroyObject()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
	private void onComplete()
	{
		this.StarParticles.SetActive(false);
		this.StarParticles.SetActive(true);
		this.drill.SetActive(true);
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"x",
			-8f,
			"time",
			1f,
			"easetype",
			iTween.EaseType.linear,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"DestroyObject"
		}));
		iTween.MoveTo(this.drill, iTween.Hash(new object[]
		{
			"x",
			0f,
			"time",
			1f,
			"easetype",
			iTween.EaseType.linear
		}));
	}
}
[RequireComponent(typeof(BoxCollider))]
public class DragDroper : MonoBehaviour
{
	public GameObject DropsParticle;
	public GameObject Wounds;
	public GameObject StarParticles;
	private GameObject Wound;
	public GameObject Pointers;
	public GameObject XrayMachine;
	public GameObject Baloons;
	public GameObject Next;
	private Vector3 screenPoint;
	private Vector3 offset;
	private bool isDrag;
	private bool isCollide;
	private bool isDone;
	public bool isBrain;
	private int Wcount;
	public GameObject Clock;
	private void OnMouseDown()
	{
		if (!this.isCollide)
		{
			this.isDrag = false;
			this.Pointers.SetActive(true);
			this.screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				1f,
				"y",
				1f,
				"time",
				0.3f
			}));
			iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
			{
				"z",
				0f,
				"time",
				0.3f
			}));
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
		}
	}
	private void OnMouseUp()
	{
		if (!this.isCollide)
		{
			this.Pointers.SetActive(false);
			iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
			{
				"z",
				-43.3f,
				"time",
				0.3f
			}));
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				0f,
				"y",
				-4f,
				"time",
				0.3f
			}));
			iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				1f,
				"y",
				1f,
				"time",
				0.3f
			}));
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
		}
	}
	public void FadingRedEye()
	{
		this.isDone = true;
	}
	private void OnMouseDrag()
	{
		if (this.isDrag)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 position = Camera.main.ScreenToWorldPoint(curScreenPoint) + this.offset;
		this.transform.position = position;
		for (int i = 0; i < this.Wounds.transform.childCount; i++)
		{
			if (this.Wounds.transform.GetChild(i).GetComponent<tk2dSprite>().color.a > 0f && base.gameObject.GetComponent<BoxCollider>().bounds.Intersects(this.Wounds.transform.GetChild(i).GetComponent<BoxCollider>().bounds))
			{
				this.isDrag = true;
				this.isCollide = true;
				iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
				{
					"z",
					0f,
					"time",
					0.3f
				}));
				base.gameObject.transform.position = new Vector3(this.Wounds.transform.GetChild(i).transform.position.x + 0.7f, this.Wounds.transform.GetChild(i).transform.position.y + 2f, 0f);
				base.gameObject.transform.GetChild(0).GetComponent<tk2dButton>().enabled = true;
				base.gameObject.transform.GetChild(2).gameObject.SetActive(true);
				this.Wound = this.Wounds.transform.GetChild(i).gameObject;
				this.Pointers.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
	public void onDroperClick()
	{
		base.gameObject.transform.GetChild(0).GetComponent<tk2dButton>().enabled = false;
		this.DropsParticle.SetActive(true);
		iTween.MoveTo(this.DropsParticle, iTween.Hash(new object[]
		{
			"y",
			this.Wound.transform.position.y,
			"time",
			0.3f,
			"easetype",
			iTween.EaseType.linear,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"stopparticle"
		}));
	}
	public void stopparticle()
	{
		base.gameObject.transform.GetChild(0).GetComponent<tk2dButton>().enabled = true;
		this.DropsParticle.transform.localPosition = new Vector3(-0.5422881f, -0.6534299f, 0f);
		this.DropsParticle.SetActive(false);
		if (this.Wound.GetComponent<tk2dSprite>().color.a > 0f)
		{
			this.Wound.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, this.Wound.GetComponent<tk2dSprite>().color.a - 0.34f);
			if (this.Wound.GetComponent<tk2dSprite>().color.a <= 0f)
			{
				base.gameObject.transform.GetChild(2).gameObject.SetActive(false);
				if (this.Wcount < 1)
				{
					this.isDone = false;
					this.isCollide = false;
					this.DropsParticle.SetActive(false);
					iTween.RotateTo(base.gameObject, iTween.Hash(new object[]
					{
						"z",
						-43.3f,
						"time",
						0.3f
					}));
					iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
					{
						"x",
						0f,
						"y",
						-4f,
						"time",
						0.3f
					}));
					iTween.ScaleTo(base.gameObject, iTween.Hash(new object[]
					{
						"x",
						1f,
						"y",
						1f,
						"time",
						0.3f
					}));
					base.gameObject.GetComponent<ScaleTo>().enabled = true;
					base.gameObject.transform.GetChild(0).GetComponent<tk2dButton>().enabled = false;
					this.Wcount++;
				}
				else
				{
					this.onComplete();
				}
			}
		}
	}
	public void MoveXrayMachine()
	{
		iTween.MoveTo(this.XrayMachine, iTween.Hash(new object[]
		{
			"y",
			-1.91f,
			"time",
			1f,
			"easetype",
			iTween.EaseType.linear,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"ShowXray"
		}));
	}
	public void ShowXray()
	{
		this.XrayMachine.transform.GetChild(0).gameObject.SetActive(true);
		this.Invoke("MoveMachineOut", 2f);
	}
	public void MoveMachineOut()
	{
		this.Clock.SetActive(false);
		this.Baloons.SetActive(true);
		iTween.MoveTo(this.Next, iTween.Hash(new object[]
		{
			"x",
			2.55f,
			"time",
			0.5f,
			"easetype",
			iTween.EaseType.linear
		}));
		iTween.MoveTo(this.XrayMachine, iTween.Hash(new object[]
		{
			"y",
			8f,
			"time",
			1f,
			"easetype",
			iTween.EaseType.linear,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"DestroyObect"
		}));
	}
	public void DestroyObect()
	{
		UnityEngine.Object.Destroy(this.XrayMachine);
		UnityEngine.Object.Destroy(base.gameObject);
	}
	private void onComplete()
	{
		this.StarParticles.SetActive(false);
		this.StarParticles.SetActive(true);
		if (!this.isBrain)
		{
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				-8f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear,
				"oncompletetarget",
				base.gameObject,
				"oncomplete",
				"MoveXrayMachine"
			}));
		}
		else
		{
			this.Clock.SetActive(false);
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				-8f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear
			}));
			this.Baloons.SetActive(true);
			iTween.MoveTo(this.Next, iTween.Hash(new object[]
			{
				"x",
				2.55f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear,
				"oncompletetarget",
				base.gameObject,
				"oncomplete",
				"DestroyObect"
			}));
		}
	}
}
[RequireComponent(typeof(BoxCollider))]
public class DragECreame : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Wound;
	public GameObject Blanket;
	public GameObject StarParticles;
	private int count;
	private int Id;
	private bool isDrag;
	private bool isFading;
	private bool isCollide;
	private void OnMouseDown()
	{
		if (!this.isCollide)
		{
			this.isDrag = false;
			this.screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
			iTween.ScaleTo(base.gameObject, new Vector3(1f, 1f, 1f), 0.2f);
			this.Wound.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(true);
			this.Wound.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(true);
			this.Wound.transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(true);
		}
	}
	private void OnMouseUp()
	{
		if (!this.isCollide)
		{
			this.Wound.transform.GetChild(0).transform.GetChild(0).gameObject.SetActive(false);
			this.Wound.transform.GetChild(1).transform.GetChild(0).gameObject.SetActive(false);
			this.Wound.transform.GetChild(2).transform.GetChild(0).gameObject.SetActive(false);
			iTween.MoveTo(base.gameObject, new Vector3(0f, -4.04f, 0f), 0.2f);
			iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, 331f), 0.2f);
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
		}
	}
	private void OnMouseDrag()
	{
		if (this.isDrag)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 position = Camera.main.ScreenToWorldPoint(curScreenPoint) + this.offset;
		this.transform.position = position;
		for (int i = 0; i < this.Wound.transform.childCount; i++)
		{
			if (this.Wound.transform.GetChild(i).GetComponent<tk2dSprite>().color.a > 0f && base.gameObject.GetComponent<BoxCollider>().bounds.Intersects(this.Wound.transform.GetChild(i).GetComponent<BoxCollider>().bounds))
			{
				this.Wound.transform.GetChild(i).transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
				this.isCollide = true;
				this.isDrag = true;
				this.isFading = true;
				base.gameObject.GetComponent<AudioSource>().enabled = true;
				iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, 0f), 0.2f);
				iTween.MoveTo(base.gameObject, new Vector3(this.Wound.transform.GetChild(i).transform.position.x + 1f, this.Wound.transform.GetChild(i).transform.position.y + 1.8f, 0f), 0.2f);
				base.gameObject.transform.GetChild(0).gameObject.SetActive(false);
				base.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				this.Id = i;
			}
		}
	}
	private void Update()
	{
		if (this.isFading)
		{
			if (this.Wound.transform.GetChild(this.Id).GetComponent<tk2dSprite>().color.a > 0f)
			{
				this.Wound.transform.GetChild(this.Id).GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, this.Wound.transform.GetChild(this.Id).GetComponent<tk2dSprite>().color.a - 0.009f);
			}
			else
			{
				base.gameObject.transform.GetChild(0).gameObject.SetActive(false);
				this.isFading = false;
				this.count++;
				if (this.count == 3)
				{
					base.gameObject.GetComponent<AudioSource>().enabled = false;
					this.onComplete();
				}
				else
				{
					base.gameObject.GetComponent<AudioSource>().enabled = false;
					this.isCollide = false;
					iTween.MoveTo(base.gameObject, new Vector3(0f, -4.04f, 0f), 0.2f);
					iTween.RotateTo(base.gameObject, new Vector3(0f, 0f, 331f), 0.2f);
					base.gameObject.GetComponent<ScaleTo>().enabled = true;
				}
			}
		}
	}
	public void DestroyObect()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
	private void onComplete()
	{
		this.StarParticles.SetActive(false);
		this.StarParticles.SetActive(true);
		UnityEngine.Object.Destroy(this.Wound);
		this.Blanket.SetActive(true);
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"x",
			-8f,
			"time",
			0.5f,
			"easetype",
			iTween.EaseType.linear
		}));
		iTween.MoveTo(this.Blanket, iTween.Hash(new object[]
		{
			"x",
			0f,
			"time",
			1f,
			"easetype",
			iTween.EaseType.linear,
			"oncompletetarget",
			base.gameObject,
			"oncomplete",
			"DestroyObect"
		}));
	}
}
[RequireComponent(typeof(BoxCollider))]
public class DragEDrill : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject Holes;
	public GameObject Rod;
	public GameObject StarParticles;
	private int count;
	private bool isCollide;
	private bool isDrag;
	private void OnMouseDown()
	{
		if (!this.isCollide)
		{
			this.isDrag = false;
			this.screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
			this.Pointer.transform.position = this.Holes.transform.GetChild(this.count).transform.position;
			base.gameObject.GetComponent<MeshRenderer>().enabled = false;
			base.gameObject.transform.GetChild(0).gameObject.SetActive(true);
			base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			this.Pointer.SetActive(true);
		}
	}
	private void OnMouseUp()
	{
		if (!this.isCollide)
		{
			iTween.MoveTo(base.gameObject, new Vector3(0f, -4.13f, 0f), 0.2f);
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
			base.gameObject.GetComponent<MeshRenderer>().enabled = true;
			base.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			this.Pointer.SetActive(false);
		}
	}
	private void OnMouseDrag()
	{
		if (this.isDrag)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 position = Camera.main.ScreenToWorldPoint(curScreenPoint) + this.offset;
		this.transform.position = position;
		if (base.gameObject.transform.GetChild(1).GetComponent<BoxCollider>().bounds.Intersects(this.Pointer.GetComponent<BoxCollider>().bounds))
		{
			this.Pointer.SetActive(false);
			iTween.ScaleTo(this.Holes.transform.GetChild(this.count).gameObject, iTween.Hash(new object[]
			{
				"x",
				1f,
				"y",
				1f,
				"time",
				2f,
				"easetype",
				iTween.EaseType.linear,
				"oncompletetarget",
				base.gameObject,
				"oncomplete",
				"openDrag"
			}));
			base.gameObject.transform.position = new Vector3(this.Holes.transform.GetChild(this.count).gameObject.transform.position.x + 1.1f, this.Holes.transform.GetChild(this.count).gameObject.transform.position.y - 0.09f, 0f);
			this.isCollide = true;
			this.isDrag = true;
		}
	}
	public void openDrag()
	{
		this.count++;
		if (this.count < this.Holes.transform.childCount)
		{
			iTween.MoveTo(base.gameObject, new Vector3(0f, -4.13f, 0f), 0.2f);
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
			base.gameObject.GetComponent<MeshRenderer>().enabled = true;
			base.gameObject.transform.GetChild(0).gameObject.SetActive(false);
			this.isCollide = false;
		}
		else
		{
			this.StarParticles.SetActive(false);
			this.StarParticles.SetActive(true);
			this.Rod.SetActive(true);
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				-8f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear,
				"oncompletetarget",
				base.gameObject,
				"oncomplete",
				"onComplete"
			}));
			iTween.MoveTo(this.Rod, iTween.Hash(new object[]
			{
				"x",
				0f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear
			}));
		}
	}
	private void onComplete()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
[RequireComponent(typeof(BoxCollider))]
public class DragERod : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject Screw;
	public GameObject StarParticles;
	private bool isCollide;
	private bool isDrag;
	private int count;
	private void OnMouseDown()
	{
		if (!this.isCollide)
		{
			this.isDrag = false;
			this.screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
			base.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			base.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			this.Pointer.transform.position = new Vector3(0f, -1.22f, 0f);
			this.Pointer.SetActive(true);
		}
	}
	private void OnMouseUp()
	{
		if (!this.isDrag)
		{
			iTween.MoveTo(base.gameObject, new Vector3(0f, -4.13f, 0f), 0.2f);
			base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			base.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, -30f);
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
			this.Pointer.SetActive(false);
		}
	}
	private void OnMouseDrag()
	{
		if (this.isDrag)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 position = Camera.main.ScreenToWorldPoint(curScreenPoint) + this.offset;
		this.transform.position = position;
		if (base.gameObject.GetComponent<BoxCollider>().bounds.Intersects(this.Pointer.GetComponent<BoxCollider>().bounds))
		{
			this.isCollide = true;
			this.isDrag = true;
			this.Pointer.SetActive(false);
			base.gameObject.transform.position = new Vector3(0f, -1.18f, 0f);
			base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			this.Screw.SetActive(true);
			base.gameObject.GetComponent<AudioSource>().enabled = true;
			base.gameObject.GetComponent<tk2dSprite>().SortingOrder = 7;
			iTween.MoveTo(this.Screw, iTween.Hash(new object[]
			{
				"x",
				0f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear
			}));
			this.StarParticles.SetActive(false);
			this.StarParticles.SetActive(true);
		}
	}
	private void onComplete()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
[RequireComponent(typeof(BoxCollider))]
public class DragEScrewDriver : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;
	public GameObject Screw;
	public GameObject ScrewAfterTigt;
	public GameObject ScrewDriverAnim;
	public GameObject Baloons;
	public GameObject Next;
	public GameObject Clock;
	private bool isCollide;
	private bool isDrag;
	private int count;
	private void OnMouseDown()
	{
		if (!this.isCollide)
		{
			this.isDrag = false;
			this.screenPoint = Camera.main.WorldToScreenPoint(base.gameObject.transform.position);
			this.offset = base.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			base.gameObject.GetComponent<ScaleTo>().enabled = false;
			this.Pointer.transform.position = this.Screw.transform.GetChild(this.count).transform.position;
			base.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			this.Pointer.SetActive(true);
		}
	}
	private void OnMouseUp()
	{
		if (!this.isCollide)
		{
			iTween.MoveTo(base.gameObject, new Vector3(0f, -4.2f, 0f), 0.2f);
			base.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, -25f);
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
			this.Pointer.SetActive(false);
		}
	}
	private void OnMouseDrag()
	{
		if (this.isDrag)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 position = Camera.main.ScreenToWorldPoint(curScreenPoint) + this.offset;
		this.transform.position = position;
		if (base.gameObject.transform.GetChild(0).GetComponent<BoxCollider>().bounds.Intersects(this.Pointer.GetComponent<BoxCollider>().bounds))
		{
			this.isCollide = true;
			this.isDrag = true;
			this.Pointer.SetActive(false);
			this.ScrewDriverAnim.SetActive(true);
			base.gameObject.GetComponent<MeshRenderer>().enabled = false;
			this.ScrewDriverAnim.transform.position = new Vector3(this.ScrewAfterTigt.transform.GetChild(this.count).transform.position.x - 0.84f, this.ScrewAfterTigt.transform.GetChild(this.count).transform.position.y - 0.46f, 0f);
			this.Invoke("OpenDrag", 1.5f);
			this.count++;
		}
	}
	public void OpenDrag()
	{
		if (this.count < this.Screw.transform.childCount)
		{
			this.ScrewDriverAnim.SetActive(false);
			base.gameObject.GetComponent<MeshRenderer>().enabled = true;
			this.ScrewAfterTigt.transform.GetChild(this.count - 1).gameObject.SetActive(true);
			this.Screw.transform.GetChild(this.count - 1).gameObject.SetActive(false);
			iTween.MoveTo(base.gameObject, new Vector3(0f, -4.2f, 0f), 0.2f);
			base.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			base.gameObject.GetComponent<ScaleTo>().enabled = true;
			this.isCollide = false;
		}
		else
		{
			this.ScrewDriverAnim.SetActive(false);
			this.Screw.transform.GetChild(this.count - 1).gameObject.SetActive(false);
			this.ScrewAfterTigt.transform.GetChild(this.count - 1).gameObject.SetActive(true);
			base.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, 3f);
			this.Clock.SetActive(false);
			iTween.MoveTo(this.Next, iTween.Hash(new object[]
			{
				"x",
				2.55f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear
			}));
			iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				8f,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.linear,
				"oncompletetarget",
				base.gameObject,
				"oncomplete",
				"onComplete"
			}));
		}
	}
	private void onComplete()
	{
		this.Baloons.SetActive(true);
		UnityEngine.Object.Destroy(this.ScrewDriverAnim);
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
