/*
 * Horizontal placement choices; Center is the default value, zero.
 */
namespace Xceed.Chart.GLCore
{
	public enum HorizontalAlign
	{
		Center,
		Left,
		Right
	}
}
