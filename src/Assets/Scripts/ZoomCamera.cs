using UnityEngine;

public class ZoomCamera : MonoBehaviour {
	
	public float maxZoom;
	public float zooming_Rate;
	public Zoom Zooming = Zoom.none;
	private float zoomRate = 1;
	
	void Start()
	{
	}
	
	void Update () 
	{
		 if (Zooming == Zoom.zoomIn)
		{
			if(zoomRate <= maxZoom)
			{	
				zoomRate = zoomRate + zooming_Rate;
				if(zoomRate > maxZoom)
					zoomRate = maxZoom;
				gameObject.GetComponent<tk2dCamera>().ZoomFactor = zoomRate;
			}
		}
		else if( Zooming == Zoom.zoomOut)
		{
			if(zoomRate >1)
			{
				zoomRate = zoomRate - zooming_Rate;
				if(zoomRate < 1)
					zoomRate = 1;
				gameObject.GetComponent<tk2dCamera>().ZoomFactor = zoomRate;
			}
		}
	}
}
