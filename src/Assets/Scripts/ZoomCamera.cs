/*
 * Each frame, moves the tk2dCamera zoom factor toward maxZoom or back to 1, according to Zooming,
 * by a fixed step per frame.
 */
using UnityEngine;

public class ZoomCamera : MonoBehaviour {
	
	public float maxZoom;
	public float zooming_Rate;
	public Zoom Zooming = Zoom.none;
	private float zoomFactor = 1;
	
	void Start()
	{
	}
	
	void Update () 
	{
		 if (Zooming == Zoom.zoomIn)
		{
			// With maxZoom 2 and rate 0.3 the factor runs 1.3, 1.6, 1.9, then 2.2 clamped to 2;
			// zooming out stops once it is back at 1.
			if(zoomFactor <= maxZoom)
			{	
				zoomFactor = zoomFactor + zooming_Rate;
				if(zoomFactor > maxZoom)
					zoomFactor = maxZoom;
				gameObject.GetComponent<tk2dCamera>().ZoomFactor = zoomFactor;
			}
		}
		else if( Zooming == Zoom.zoomOut)
		{
			if(zoomFactor >1)
			{
				zoomFactor = zoomFactor - zooming_Rate;
				if(zoomFactor < 1)
					zoomFactor = 1;
				gameObject.GetComponent<tk2dCamera>().ZoomFactor = zoomFactor;
			}
		}
	}
}
