// Plain stand-in of the 2D Toolkit (tk2d) types the scripts use: they hold their values, nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
	public int SortingOrder;
	public Vector3 scale = new Vector3(1, 1, 1);
	public bool FlipX;
	internal string spriteName;

	public void SetSprite(string name) => spriteName = name;
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dCamera : MonoBehaviour
{
	public float ZoomFactor = 1f;
}

public class tk2dButton : MonoBehaviour { }

public class tk2dUIScrollableArea : MonoBehaviour { }

public class tk2dUIItem : MonoBehaviour { }

public class tk2dSpriteCollectionData : MonoBehaviour { }
