/*
 * Names the predefined advanced gradient schemes, each with an explicit value from 0 to 23.
 * Declaration order differs from numeric order, so rely on the values and not on position.
 */
namespace Xceed.Chart.GLCore
{
	public enum AdvancedGradientScheme
	{
		Blue = 6,
		Green = 5,
		Red = 4,
		Mahogany1 = 22,
		Mahogany2 = 23,
		Fog1 = 20,
		Fog2 = 21,
		Fire1 = 18,
		Fire2 = 19,
		Desert1 = 16,
		Desert2 = 17,
		CalmWater1 = 14,
		CalmWater2 = 15,
		Ocean1 = 10,
		Ocean2 = 11,
		Ocean3 = 12,
		Ocean4 = 13,
		NightFall1 = 8,
		NightFall2 = 9,
		Sunset = 7,
		WhiteOnBlack = 0,
		WhiteOnRed = 1,
		WhiteOnGreen = 2,
		WhiteOnBlue = 3
	}
}
