/// <summary>
/// Three zoom states; explicit values fix each member's integer.
/// </summary>
public enum Zoom
{
	zoomIn = 0,
	zoomOut = 1,
	none = 2
}
