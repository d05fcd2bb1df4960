/*
 * Layout choices for mapping; Stretched, the first, has value zero.
 */
namespace Xceed.Chart.GLCore
{
	public enum MapLayout
	{
		Stretched,
		Fitted,
		Centered,
		Tiled,
		StretchedToWidth,
		StretchedToHeight,
		CropFitted
	}
}
