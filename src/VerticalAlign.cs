/*
 * Vertical placement choices; Center is the default value, zero.
 */
namespace Xceed.Chart.GLCore
{
	public enum VerticalAlign
	{
		Center,
		Top,
		Bottom
	}
}
