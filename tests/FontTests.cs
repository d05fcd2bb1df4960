/*
 * Tests the device's 2D font collection on a 64 by 64 device: glyph metrics grow with the font
 * size, a live font is reused for the same font and overlap flag, scaling 2D objects rebuilds live
 * fonts, and a font too large for a texture is shrunk. Each font is requested through FontDevice
 * with its context selected, and AssertTextureFits checks every character block.
 */
using System;
using System.Drawing;
using Xceed.Chart.GLCore;
using Xunit;

public class FontTests
{
	class FontDevice : GLDevice
	{
		public FontDevice()
		{
			Init( true, null, new Size( 64, 64 ), 24 );
		}

		// Fonts are requested with the device's context current, as they are while it renders.
		public GL2DFont Request( Font font, bool bTextOverlapsImage )
		{
			SelectContext( true );
			try
			{
				GL2DFont glFont = FontCollection.Request2DFont( font, bTextOverlapsImage );
				// Each Request adds one reference, so a font requested twice is held twice.
				glFont.AddRef();
				return glFont;
			}
			finally
			{
				// Sits in finally, so the context is released even when the request throws.
				SelectContext( false );
			}
		}
	}

	static GL2DCharacterInfo Info( GL2DFont font, char c )
	{
		return (GL2DCharacterInfo)font.m_arrCharacterBlocks[ 0 ].GetCharacterInfo( c );
	}

	static void AssertTextureFits( GLDevice device, GL2DFont font )
	{
		foreach( var block in font.m_arrCharacterBlocks )
		{
			Assert.NotNull( block.m_pTexture );
			// The bitmap takes the whole pixels of the measured size.
			Assert.InRange( (int)block.GetTextureWidth(), 1, device.GetMaxTextureSize() );
			Assert.InRange( (int)block.GetTextureHeight(), 1, device.GetMaxTextureSize() );
		}
	}

	[Fact]
	public void Request2DFontMeasuresGlyphsThatGrowWithTheSize()
	{
		using( var device = new FontDevice() )
		{
			GL2DFont small = device.Request( new Font( "DejaVu Sans", 10, GraphicsUnit.Pixel ), false );
			GL2DFont large = device.Request( new Font( "DejaVu Sans", 30, GraphicsUnit.Pixel ), false );
			Assert.InRange( Info( small, 'W' ).m_fWidth, 5f, 20f );
			// Size 30 is three times size 10; the factor 2.5 leaves slack below that exact ratio.
			Assert.True( Info( large, 'W' ).m_fWidth > 2.5f * Info( small, 'W' ).m_fWidth );
			Assert.True( Info( large, 'W' ).m_fHeight > 2.5f * Info( small, 'W' ).m_fHeight );
			Assert.True( Info( small, 'W' ).m_fCharacterWidth > Info( small, 'i' ).m_fCharacterWidth );
			AssertTextureFits( device, small );
			AssertTextureFits( device, large );
		}
	}

	[Fact]
	public void Request2DFontReusesALiveFontForTheSameFontAndFlag()
	{
		using( var device = new FontDevice() )
		{
			GL2DFont font = device.Request( new Font( "DejaVu Sans", 12 ), false );
			Assert.Same( font, device.Request( new Font( "DejaVu Sans", 12 ), false ) );
			GL2DFont overlapping = device.Request( new Font( "DejaVu Sans", 12 ), true );
			Assert.NotSame( font, overlapping );
			Assert.True( overlapping.TextOverlapsImage );
		}
	}

	[Fact]
	public void Scale2DObjectsRebuildsTheLiveFonts()
	{
		using( var device = new FontDevice() )
		{
			GL2DFont font = device.Request( new Font( "DejaVu Sans", 12, GraphicsUnit.Pixel ), false );
			float fWidth = Info( font, 'W' ).m_fCharacterWidth;
			// At scale 2 the 12-pixel font becomes 24; the new width may land anywhere from 1.8 to
			// 2.2 times the old one.
			device.Scale2DObjects = 2f;
			Assert.Equal( 24f, ( (Font)font.ScaledFont ).Size );
			Assert.InRange( Info( font, 'W' ).m_fCharacterWidth, 1.8f * fWidth, 2.2f * fWidth );
			AssertTextureFits( device, font );
		}
	}

	[Fact]
	public void AFontTooLargeForTheTextureIsShrunkAndItsMetricsScaledBack()
	{
		using( var device = new FontDevice() )
		{
			// Integer division runs before the float conversion: a maximum of 1024 gives 256.
			float fSize = device.GetMaxTextureSize() / 4;
			GL2DFont font = device.Request( new Font( "DejaVu Sans", fSize, GraphicsUnit.Pixel ), false );
			// A block scale above 1 shows the font was drawn smaller than requested.
			Assert.True( font.m_arrCharacterBlocks[ 0 ].GetScale() > 1f );
			AssertTextureFits( device, font );
			// The metrics, measured on the shrunk font, are back near the requested size.
			Assert.InRange( Info( font, 'W' ).m_fHeight, fSize, 1.5f * fSize );
		}
	}
}
