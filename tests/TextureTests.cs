/*
 * Exercises texture creation and the texture collection's caching. The gradient, pattern and
 * advanced gradient creators render into bitmaps that are sampled at chosen pixels. GLBitmap's
 * copy routines fill raw byte buffers, and device tests request, render and reuse textures through
 * RenderTestDevice. ImageFile is written once, when the class is first used, so every image test
 * reads the same four-colour PNG. Rendered tests look for each quarter's colour at the centres of
 * the quarters of the area the image should cover, with a small tolerance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Xceed.Chart.GLCore;
using Xunit;

public class TextureTests
{
	/// <summary>
	/// Render size for the device tests. Because it is not square, AssertQuarters over the whole
	/// surface samples at x 16 and 48 but at y 12 and 36.
	/// </summary>
	static readonly Size Size = new Size( 64, 48 );

	// A 64x64 image with a red, lime, blue and yellow quarter (top-left, top-right, bottom-left,
	// bottom-right), saved once as a file for the image textures.
	static readonly Color[] Quarters = { Color.FromArgb( 255, 0, 0 ), Color.FromArgb( 0, 255, 0 ), Color.FromArgb( 0, 0, 255 ), Color.FromArgb( 255, 255, 0 ) };
	/// <summary>
	/// Must stay declared after Quarters, because static initializers run in textual order and
	/// SaveQuarterImage reads Quarters.
	/// </summary>
	static readonly string ImageFile = SaveQuarterImage();

	static string SaveQuarterImage()
	{
		string fileName = Path.Combine( Path.GetTempPath(), "GLCoreTextureTests.png" );
		using( Bitmap bitmap = new Bitmap( 64, 64 ) )
		{
			// The quarter index comes from the half row and half column. For (40, 10), y / 32 is 0
			// and x / 32 is 1, giving index 1: lime at the top right.
			for( int y = 0; y < 64; y++ )
				for( int x = 0; x < 64; x++ )
					bitmap.SetPixel( x, y, Quarters[ ( y / 32 ) * 2 + x / 32 ] );
			bitmap.Save( fileName, ImageFormat.Png );
		}
		return fileName;
	}

	static void AssertNear( Color expected, Color actual, int tolerance )
	{
		// Checks each of R, G and B within the tolerance and ignores alpha. The message names both
		// colours so that a failing pixel can be read off directly.
		Assert.True( Math.Abs( expected.R - actual.R ) <= tolerance && Math.Abs( expected.G - actual.G ) <= tolerance && Math.Abs( expected.B - actual.B ) <= tolerance,
			$"expected {expected}, got {actual}" );
	}

	// The colour at a fraction of the way from red (0) to blue (1).
	static Color RedToBlue( double f ) { return Color.FromArgb( (int)( 255 * ( 1 - f ) + 0.5 ), 0, (int)( 255 * f + 0.5 ) ); }

	/// <summary>
	/// Each row gives, for the top-left, top-right, bottom-left and bottom-right corners and the
	/// centre, a fraction from red to blue. For Horizontal, the left corners are red, the right
	/// ones blue, and the centre is half way: RedToBlue(.5) gives (128, 0, 128). FromCenter expects
	/// blue at every corner and red at the centre.
	/// </summary>
	[Theory]
	[InlineData( GradientStyle.Horizontal, 0, 0, 1, 1, .5 )]
	[InlineData( GradientStyle.Vertical, 0, 1, 0, 1, .5 )]
	[InlineData( GradientStyle.DiagonalUp, 0, .5, .5, 1, .5 )]
	[InlineData( GradientStyle.DiagonalDown, .5, 0, 1, .5, .5 )]
	[InlineData( GradientStyle.FromCorner, 0, 1, 1, 1, .5 )]
	[InlineData( GradientStyle.FromCenter, 1, 1, 1, 1, 0 )]
	public void CreateGradientGivesTheStyleColoursAtCornersAndCentre( GradientStyle style, double topLeft, double topRight, double bottomLeft, double bottomRight, double centre )
	{
		GLGradientDescription description = new GLGradientDescription( style, GradientVariant.Variant1, Color.Red, Color.Blue );
		// On a 256 by 256 bitmap the far corners are at 255 and the centre pixel is at 128.
		using( Bitmap bitmap = new GLGradientCreator().CreateGradient( ref description, new Size( 256, 256 ), false ) )
		{
			AssertNear( RedToBlue( topLeft ), bitmap.GetPixel( 0, 0 ), 4 );
			AssertNear( RedToBlue( topRight ), bitmap.GetPixel( 255, 0 ), 4 );
			AssertNear( RedToBlue( bottomLeft ), bitmap.GetPixel( 0, 255 ), 4 );
			AssertNear( RedToBlue( bottomRight ), bitmap.GetPixel( 255, 255 ), 4 );
			AssertNear( RedToBlue( centre ), bitmap.GetPixel( 128, 128 ), 4 );
		}
	}

	// The other corners' variants: the first colour at their own corner, the second at the rest.
	[Theory]
	[InlineData( GradientVariant.Variant2, 255, 0 )]
	[InlineData( GradientVariant.Variant3, 0, 255 )]
	[InlineData( GradientVariant.Variant4, 255, 255 )]
	public void CornerGradientStartsAtItsVariantsCorner( GradientVariant variant, int x, int y )
	{
		GLGradientDescription description = new GLGradientDescription( GradientStyle.FromCorner, variant, Color.Red, Color.Blue );
		using( Bitmap bitmap = new GLGradientCreator().CreateGradient( ref description, new Size( 256, 256 ), false ) )
			for( int i = 0; i < 4; i++ )
			{
				// Visits the corners in reading order: i from 0 to 3 gives (0,0), (255,0), (0,255)
				// and (255,255). Only the corner equal to the variant's (x, y) must be red; the
				// others must be blue.
				int cornerX = 255 * ( i % 2 ), cornerY = 255 * ( i / 2 );
				AssertNear( RedToBlue( cornerX == x && cornerY == y ? 0 : 1 ), bitmap.GetPixel( cornerX, cornerY ), 4 );
			}
	}

	// GLBitmap copies a 3 x 2 bitmap, whose 9-byte rows are padded to 12, row by row.
	[Fact]
	public unsafe void FillTextureSkipsTheRowPadding()
	{
		// A 24bpp row of 3 pixels needs 9 bytes but is padded to a 12-byte stride. The second row
		// therefore starts at byte 12 in the bitmap but at byte 9 in the packed texture.
		Bitmap bitmap = new Bitmap( 3, 2, PixelFormat.Format24bppRgb );
		bitmap.SetPixel( 0, 1, Color.FromArgb( 10, 20, 30 ) );
		// 18 bytes: three per pixel, with no row padding.
		byte[] texture = new byte[ 3 * 2 * 3 ];
		fixed( byte* pTexture = texture )
			new GLBitmap( bitmap ).FillTexture( pTexture );
		// Pixel (0, 1) is the first of the second row, so its bytes must land at offset 9, in the
		// order R, G, B as they were set.
		Assert.Equal( new byte[] { 10, 20, 30 }, texture.Skip( 9 ).Take( 3 ) );
	}

	// A grey of 200 gives the colour an alpha of 200, or 55 inverted.
	[Theory]
	[InlineData( false, 200 )]
	[InlineData( true, 55 )]
	public unsafe void GrayScaleTextureTakesItsAlphaFromTheGrey( bool bInvert, int alpha )
	{
		// Only pixel (1, 0) is set to grey 200; the first pixel's four bytes are skipped by the
		// check.
		Bitmap bitmap = new Bitmap( 2, 1, PixelFormat.Format32bppRgb );
		bitmap.SetPixel( 1, 0, Color.FromArgb( 200, 200, 200 ) );
		byte[] texture = new byte[ 2 * 4 ];
		fixed( byte* pTexture = texture )
			new GLBitmap( bitmap ).FillGrayScaleTextureWithAlpha( pTexture, Color.Red, bInvert );
		// The colour bytes come from Color.Red and only the alpha from the grey: 200 as it is, or
		// 255 - 200 = 55 when inverted.
		Assert.Equal( new byte[] { 255, 0, 0, (byte)alpha }, texture.Skip( 4 ) );
	}

	/// <summary>
	/// One theory case per PatternType value, each boxed into an object row for MemberData.
	/// </summary>
	public static IEnumerable<object[]> PatternTypes() { return Enum.GetValues( typeof( PatternType ) ).Cast<object>().Select( type => new[] { type } ); }

	[Theory]
	[MemberData( nameof( PatternTypes ) )]
	public void CreatePatternDrawsBothColours( PatternType type )
	{
		// The set of distinct pixel colours must be exactly these two. Any blended edge pixel, or
		// a pattern that leaves one colour out, fails the test.
		Color color1 = Color.FromArgb( 255, 200, 0, 0 ), color2 = Color.FromArgb( 255, 0, 0, 200 );
		using( Bitmap bitmap = new GLPatternCreator().CreatePattern( type, color1, color2, new Size( 64, 64 ), false ) )
		{
			HashSet<int> colors = new HashSet<int>();
			for( int y = 0; y < 64; y++ )
				for( int x = 0; x < 64; x++ )
					colors.Add( bitmap.GetPixel( x, y ).ToArgb() );
			Assert.Equal( new[] { color1.ToArgb(), color2.ToArgb() }.OrderBy( c => c ), colors.OrderBy( c => c ) );
		}
	}

	/// <summary>
	/// Each row gives the scheme, its variant, a pixel and the colour expected there, within a
	/// tolerance of 12 per channel.
	/// </summary>
	[Theory]
	[InlineData( AdvancedGradientScheme.WhiteOnBlack, 0, 0, 0, 255, 255, 255 )]        // spot at the top-left corner
	[InlineData( AdvancedGradientScheme.WhiteOnBlack, 0, 255, 255, 0, 0, 0 )]          // out of its reach: background
	[InlineData( AdvancedGradientScheme.Fire1, 0, 0, 0, 255, 0, 0 )]                   // red spot at the top-left
	[InlineData( AdvancedGradientScheme.Fire1, 0, 255, 0, 255, 255, 0 )]               // yellow spot at the top-right
	[InlineData( AdvancedGradientScheme.Fire1, 0, 128, 255, 0, 0, 0 )]
	[InlineData( AdvancedGradientScheme.WhiteOnBlue, 5, 128, 128, 255, 255, 255 )]     // rectangle in the middle
	[InlineData( AdvancedGradientScheme.Green, 9, 0, 128, 0, 255, 0 )]                 // line across the middle
	[InlineData( AdvancedGradientScheme.Green, 9, 255, 128, 0, 255, 0 )]
	public void AdvancedGradientShowsItsPointsColours( AdvancedGradientScheme scheme, int variant, int x, int y, int r, int g, int b )
	{
		// The description is built with a null callback; the predefined scheme and variant then
		// supply its content.
		GLAdvancedGradientDescription description = new GLAdvancedGradientDescription( null );
		description.SetPredefindedAdvancedGradient( scheme, variant );
		using( Bitmap bitmap = new GLAdvancedGradientCreator().Create( description, new Size( 256, 256 ), false ) )
			AssertNear( Color.FromArgb( r, g, b ), bitmap.GetPixel( x, y ), 12 );
	}

	// Each request kind, given a key colour: the same colour must give the same texture.
	static readonly Dictionary<string, Func<GLTextureCollection, Color, GLTexture>> Requests = new Dictionary<string, Func<GLTextureCollection, Color, GLTexture>>
	{
		[ "Image" ] = ( c, color ) => c.RequestImageTexture( ImageFile, true, color ),
		[ "Gradient" ] = ( c, color ) =>
		{
			// Only the key colour varies between calls, so it alone can tell two requests of the
			// same kind apart.
			GLGradientDescription description = new GLGradientDescription( GradientStyle.Vertical, GradientVariant.Variant1, color, Color.White );
			return c.RequestGradientTexture( ref description, false, Color.Black );
		},
		[ "Pattern" ] = ( c, color ) => c.RequestPatternTexture( PatternType.Percent50, color, Color.White, false, Color.Black ),
		[ "AdvancedGradient" ] = ( c, color ) =>
		{
			GLAdvancedGradientDescription description = new GLAdvancedGradientDescription( null );
			description.SetPredefindedAdvancedGradient( AdvancedGradientScheme.Fire1, 0 );
			// Fire1 fixes the gradient's points, so the key colour goes into the background.
			description.BackgroundColor = color;
			return c.RequestAdvancedGradientTexture( description, false, Color.Black );
		},
		[ "Named" ] = ( c, color ) => c.RequestNamedTexture( color.Name, new Bitmap( 8, 8 ), false, Color.Black, InterpolationMode.Default, GLTextureImportMode.timRGB ),
	};

	[Theory]
	[InlineData( "Image" )]
	[InlineData( "Gradient" )]
	[InlineData( "Pattern" )]
	[InlineData( "AdvancedGradient" )]
	[InlineData( "Named" )]
	public void RequestReusesAMatchingTextureAndMakesANewOneOtherwise( string kind )
	{
		// The first Red request must create a texture and the second must return that same
		// instance. The Blue request must create a new one, and the count of 2 shows the repeated
		// request added nothing.
		RenderTestDevice.Render( Size, d =>
		{
			GLTexture first = Requests[ kind ]( d.TextureCollection, Color.Red );
			Assert.Same( first, Requests[ kind ]( d.TextureCollection, Color.Red ) );
			Assert.NotSame( first, Requests[ kind ]( d.TextureCollection, Color.Blue ) );
			Assert.Equal( 2, d.TextureCollection.Count );
		} );
	}

	[Fact]
	public void AnonymousTexturesAreAlwaysNew()
	{
		RenderTestDevice.Render( Size, d =>
		{
			Bitmap bitmap = new Bitmap( 8, 8 );
			// The same Bitmap is passed both times, yet each call must still return its own
			// texture.
			Assert.NotSame( d.TextureCollection.RequestAnonymousTexture( bitmap, false, Color.Black ), d.TextureCollection.RequestAnonymousTexture( bitmap, false, Color.Black ) );
		} );
	}

	// The quarters' colours at the centres of the quarters of a picture's rectangle.
	static void AssertQuarters( Bitmap bitmap, Rectangle rectangle )
	{
		// Quarter i is sampled at column (1 + 2 * (i % 2)) / 4 and row (1 + 2 * (i / 2)) / 4 of
		// the rectangle. In (20, 12, 24, 24), i = 1 samples x = 20 + 72 / 4 = 38 and y = 12 + 24 /
		// 4 = 18, which must be lime.
		for( int i = 0; i < 4; i++ )
			AssertNear( Quarters[ i ], bitmap.GetPixel( rectangle.X + rectangle.Width * ( 1 + 2 * ( i % 2 ) ) / 4, rectangle.Y + rectangle.Height * ( 1 + 2 * ( i / 2 ) ) / 4 ), 8 );
	}

	[Fact]
	public void QuadWithAnImageTextureShowsTheImage()
	{
		Bitmap bitmap = RenderTestDevice.Render( Size, d =>
		{
			d.Background( Color.Black );
			d.ActivatePolygonRendering();
			d.SetColor( 1, 1, 1, 1 );
			d.SetTexture( d.TextureCollection.RequestImageTexture( ImageFile, false, Color.Black ), new GLTextureMapper() );
			d.Quad.v1 = new GLVector( -25, -25, 0 );
			d.Quad.v2 = new GLVector( 25, -25, 0 );
			d.Quad.v3 = new GLVector( 25, 25, 0 );
			d.Quad.v4 = new GLVector( -25, 25, 0 );
			// The image's bottom edge along v1-v2, its top at v4.
			d.CurrentTexture.SetTextureGenerationPlanes( ref d.Quad.v1, ref d.Quad.v4, ref d.Quad.v2 );
			d.Quad.Render();
			d.DeactivatePolygonRendering();
		} );
		// The quad from -25 to 25 is expected to cover the 24-pixel square at (20, 12), centred on
		// the 64 by 48 surface.
		AssertQuarters( bitmap, new Rectangle( 20, 12, 24, 24 ) );
	}

	static void RenderBackgroundTexture( RenderTestDevice d )
	{
		// The Bitmap read from ImageFile is handed to the collection and is not disposed here.
		GLTexture texture = d.TextureCollection.RequestNamedTexture( "quarters", new Bitmap( ImageFile ), false, Color.Black, InterpolationMode.NearestNeighbor, GLTextureImportMode.timRGB );
		// Disposing the background object right after rendering must leave the texture in the
		// collection, because the next test reads it back as entry 0.
		using( GLBackgroundTexture background = new GLBackgroundTexture( d, texture, new GLTextureMapper() ) )
			background.Render();
	}

	[Fact]
	public void BackgroundTextureShowsTheImageOverTheSurface()
	{
		Bitmap bitmap = RenderTestDevice.Render( Size, RenderBackgroundTexture, d => d.Camera.Projection = GLProjectionType.OrthogonalViewport );
		AssertQuarters( bitmap, new Rectangle( Point.Empty, Size ) );
	}

	// The device moves to a window-less surface of another size: by the caller's Init, or for the
	// time of a RenderToBitmap of another size. It keeps its textures and its primitives.
	[Theory]
	[InlineData( false )]
	[InlineData( true )]
	public void TextureSurvivesTheSwitchToAnotherSurface( bool renderToBitmap )
	{
		using( RenderTestDevice device = new RenderTestDevice( Size, d => d.Camera.Projection = GLProjectionType.OrthogonalViewport ) )
		{
			GLSphere sphere = device.Sphere;
			device.Scene = RenderBackgroundTexture;
			// The first render at 64 by 48 creates the texture as the collection's only entry.
			device.RenderToBitmap( new Bitmap( Size.Width, Size.Height, PixelFormat.Format24bppRgb ) );
			GLTexture texture = (GLTexture)device.TextureCollection[ 0 ];

			Bitmap bitmap = new Bitmap( 96, 80, PixelFormat.Format24bppRgb );
			// In one case Init moves the device to 96 by 80 beforehand. In the other,
			// RenderToBitmap with the larger bitmap makes the switch itself.
			if( !renderToBitmap )
				device.Init( true, null, bitmap.Size, 24 );
			device.RenderToBitmap( bitmap );
			// These must be the same instances, not equal copies: the switch must not recreate the
			// texture or the sphere primitive.
			Assert.Same( texture, device.TextureCollection[ 0 ] );
			Assert.Same( sphere, device.Sphere );
			AssertQuarters( bitmap, new Rectangle( Point.Empty, bitmap.Size ) );
		}
	}
}
