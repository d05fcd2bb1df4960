/*
 * Margin fitting choices; None is the default value, zero.
 */
namespace Xceed.Chart.GLCore
{
	public enum MarginFitStrategy
	{
		None,
		Fit,
		Stretch
	}
}
