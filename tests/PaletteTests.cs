/*
 * Checks the two palettes GLPaletteManager builds: InitPalette(0) gives the colour palette and
 * InitPalette(1) the grey one. Each test reads entries back through Entry, which has GetPalEntry
 * fill a stack struct through its address.
 */
using Xceed.Chart.GLCore;
using Xunit;

public class PaletteTests
{
	static unsafe tagPALETTEENTRY Entry( GLPaletteManager manager, int nIndex )
	{
		tagPALETTEENTRY entry;
		manager.GetPalEntry( nIndex, &entry );
		return entry;
	}

	[Fact]
	public void ColourPaletteFollowsTheThreeThreeTwoSplit()
	{
		GLPaletteManager manager = new GLPaletteManager();
		manager.InitPalette( 0 );
		tagPALETTEENTRY black = Entry( manager, 0 ), white = Entry( manager, 255 ), entry = Entry( manager, 0x4a );
		Assert.Equal( new byte[] { 0, 0, 0 }, new[] { black.peRed, black.peGreen, black.peBlue } );
		Assert.Equal( new byte[] { 255, 255, 255 }, new[] { white.peRed, white.peGreen, white.peBlue } );
		// 0x4a is red 2 of 7, green 1 of 7 and blue 1 of 3.
		Assert.Equal( new byte[] { 0x49, 0x24, 0x55 }, new[] { entry.peRed, entry.peGreen, entry.peBlue } );
		// Index 3 is one of the system colours that take their fixed place.
		Assert.Equal( 0x80, Entry( manager, 3 ).peRed );
	}

	[Fact]
	public void GreyPaletteHasEqualComponents()
	{
		GLPaletteManager manager = new GLPaletteManager();
		manager.InitPalette( 1 );
		// Steps of 17 sample 16 entries, 0, 17, … 255, since 255 is 15 × 17, so both ends of the
		// range are checked.
		for( int i = 0; i < 256; i += 17 )
		{
			tagPALETTEENTRY entry = Entry( manager, i );
			Assert.Equal( entry.peRed, entry.peGreen );
			Assert.Equal( entry.peRed, entry.peBlue );
		}
		Assert.Equal( 255, Entry( manager, 255 ).peRed );
	}
}
