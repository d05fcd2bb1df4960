/*
 * Renders small scenes through RenderTestDevice into 24-bit bitmaps and checks their pixels or
 * their Extent, the box of pixels that differ from the corner. The tests cover background fill,
 * quad placement in both projections, grey output, rendering in portions, jittering, the cube's
 * bound rectangle, zoom, fit margins, viewport margins and rotation. Most tests pass the scene as
 * one delegate and the camera settings as a setup delegate; the device runs the setup before its
 * Init.
 */
using System.Drawing;
using Xceed.Chart.GLCore;
using Xunit;

public class RenderTests
{
	static readonly Size Size = new Size( 64, 48 );

	[Fact]
	public void RenderToBitmapFillsTheBackgroundColour()
	{
		Bitmap bitmap = RenderTestDevice.Render( Size, d => d.Background( Color.FromArgb( 255, 0, 0 ) ) );
		Assert.Equal( Color.FromArgb( 255, 0, 0 ), bitmap.GetPixel( 0, 0 ) );
		// (63, 47) is the opposite corner of the 64 x 48 picture.
		Assert.Equal( Color.FromArgb( 255, 0, 0 ), bitmap.GetPixel( 63, 47 ) );
	}

	static Bitmap RenderQuad( GLProjectionType projection, System.Action<RenderTestDevice> setup = null )
	{
		return RenderTestDevice.Render( Size, d => { d.Background( Color.Black ); d.FillQuad( Color.Lime, -25, -25, 25, 25 ); },
			d => { d.Camera.Projection = projection; if( setup != null ) setup( d ); } );
	}

	[Fact]
	public void QuadInPerspectiveSpansHalfTheHeightAtTheTarget()
	{
		Bitmap bitmap = RenderQuad( GLProjectionType.Perspective );
		Assert.Equal( Color.Lime.ToArgb(), bitmap.GetPixel( 32, 24 ).ToArgb() );
		// The camera maps 100 units to the shorter side (48 px), so the 50-unit quad spans 24 px
		// around the centre (32, 24): columns 20 to 44, rows 12 to 36.
		Assert.Equal( new Rectangle( 20, 12, 24, 24 ), RenderTestDevice.Extent( bitmap ) );
	}

	[Fact]
	public void QuadInOrthogonalProjectionSpansHalfTheHeight()
	{
		Bitmap bitmap = RenderQuad( GLProjectionType.Orthogonal );
		Assert.Equal( new Rectangle( 20, 12, 24, 24 ), RenderTestDevice.Extent( bitmap ) );
	}

	static readonly Size Square = new Size( 100, 100 );

	// A lime quad from (x0, y0) to (x1, y1) on black, seen in orthogonal projection at one pixel a unit.
	static Bitmap RenderOrtho( float x0, float y0, float x1, float y1, System.Action<RenderTestDevice> setup )
	{
		return RenderTestDevice.Render( Square, d => { d.Background( Color.Black ); d.FillQuad( Color.Lime, x0, y0, x1, y1 ); },
			d => { d.Camera.Projection = GLProjectionType.Orthogonal; setup( d ); } );
	}

	[Fact]
	public void RenderToGrayBitmapGreysEveryRowOfAPaddedBitmap()
	{
		// Three 24-bit pixels take 9 bytes, and a GDI+ row stride is a multiple of 4, so each row
		// ends in padding.
		Bitmap bitmap = new Bitmap( 3, 4, System.Drawing.Imaging.PixelFormat.Format24bppRgb );
		using( RenderTestDevice device = new RenderTestDevice( bitmap.Size ) )
		{
			device.Scene = d => d.Background( Color.FromArgb( 255, 0, 0 ) );
			device.RenderToGrayBitmap( bitmap );
		}
		for( int y = 0; y < 4; y++ )
			for( int x = 0; x < 3; x++ )
				Assert.Equal( Color.FromArgb( 85, 85, 85 ), bitmap.GetPixel( x, y ) );
	}

	[Fact]
	public void RenderToBitmapAndLeaveSurfaceKeepsTheBitmapSurface()
	{
		Bitmap bitmap = new Bitmap( Size.Width, Size.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb );
		using( RenderTestDevice device = new RenderTestDevice( Size ) )
		{
			device.Scene = d => d.Background( Color.Blue );
			device.RenderToBitmapAndLeaveSurface( bitmap );
			Assert.True( device.IsBitmapRenderSurface() );
			// The surface stays at the bitmap's size after rendering.
			Assert.Equal( Size, device.RenderSurface.SurfaceDimensions );
		}
		Assert.Equal( Color.Blue.ToArgb(), bitmap.GetPixel( 10, 10 ).ToArgb() );
	}

	[Fact]
	public void LargeBitmapRenderedInPortionsEqualsOnePass()
	{
		System.Action<RenderTestDevice> scene = d =>
		{
			d.Background( Color.Navy );
			d.FillQuad( Color.Lime, -40, -20, 10, 45 );
			d.FillQuad( Color.Red, 0, -45, 60, 0, 10 );
		};
		Bitmap whole = RenderTestDevice.Render( Size, scene );
		// Limits of 25 x 20 are smaller than 64 x 48 in both directions, so the picture is built
		// from several pieces each way. Every pixel must still match the single pass.
		Bitmap portions = RenderTestDevice.Render( Size, scene, d => { d.RenderLargeBitmapsOnPortions = true; d.MaxBitmapWidth = 25; d.MaxBitmapHeight = 20; } );
		for( int y = 0; y < Size.Height; y++ )
			for( int x = 0; x < Size.Width; x++ )
				Assert.Equal( whole.GetPixel( x, y ), portions.GetPixel( x, y ) );
	}

	[Fact]
	public void JitteringBlendsTheEdges()
	{
		Bitmap bitmap = RenderQuad( GLProjectionType.Perspective, d => { d.EnableJittering = true; d.JitteringSteps = 4; d.Camera.UseJittering = true; } );
		Assert.Equal( Color.Lime.ToArgb(), bitmap.GetPixel( 32, 24 ).ToArgb() );
		bool bBlended = false;
		// Columns 16 to 23 of row 24 straddle the quad's left edge at column 20. At least one of
		// them must be only partly green.
		for( int x = 16; x < 24; x++ )
			bBlended |= bitmap.GetPixel( x, 24 ).G > 0 && bitmap.GetPixel( x, 24 ).G < 255;
		Assert.True( bBlended );
	}

	[Fact]
	public void CubeBoundRectangleEnclosesTheCubeOnScreen()
	{
		RectangleF rCube = RectangleF.Empty;
		Bitmap bitmap = RenderTestDevice.Render( Square, d =>
		{
			d.Background( Color.Black );
			d.FillQuad( Color.Lime, -15, -15, 35, 35 );
			GLBoundCube cube = new GLBoundCube();
			cube.m_arrSceneCube = new GLVector[ 8 ];
			cube.ConstructBoundCube( new GLVector( 50, 50, 0 ), new GLVector( -10, -10, 0 ) );
			rCube = cube.GetCubeBoundRectangle( d.Camera );
		}, d => d.Camera.Projection = GLProjectionType.Orthogonal );
		// At one pixel a unit about (50, 50), the quad from (-15, -15) to (35, 35) covers columns
		// 35 to 85 and rows 50 - 35 = 15 to 65.
		Assert.Equal( new RectangleF( 35, 15, 50, 50 ), rCube );
		Assert.Equal( new Rectangle( 35, 15, 50, 50 ), RenderTestDevice.Extent( bitmap ) );
	}

	[Fact]
	public void ZoomScalesThePicture()
	{
		Bitmap bitmap = RenderOrtho( -20, -20, 20, 20, d => d.Camera.Zoom = 50 );
		// Zoom 50 halves the scale, so 40 units become 20 px centred on pixel 50.
		Assert.Equal( new Rectangle( 40, 40, 20, 20 ), RenderTestDevice.Extent( bitmap ) );
	}

	[Fact]
	public void FitStrategyPutsTheSceneInsideTheMargins()
	{
		Bitmap bitmap = RenderOrtho( -50, -50, 50, 50, d =>
		{
			d.SceneDimensions = new GLVector( 100, 100, 0 );
			d.Camera.FitStrategy = MarginFitStrategy.Fit;
			d.Camera.LeftMargin = 50;
			d.Camera.BottomMargin = 50;
		} );
		// Margins are percentages of the picture. Left 50 and bottom 50 fit the 100-unit scene
		// into the top-right quarter.
		Assert.Equal( new Rectangle( 50, 0, 50, 50 ), RenderTestDevice.Extent( bitmap ) );
	}

	/// <summary>
	/// GL counts viewport rows from the bottom: the bottom margin, not the top, lifts the view.
	/// </summary>
	[Fact]
	public void ViewportMarginsPutTheSceneCentreBetweenThem()
	{
		Bitmap bitmap = RenderTestDevice.Render( new Size( 200, 120 ), d => { d.Background( Color.Black ); d.FillQuad( Color.Lime, -5, -5, 5, 5 ); },
			d => { d.Camera.Projection = GLProjectionType.Orthogonal; d.CameraViewportMargin = RectangleF.FromLTRB( 20, 10, 30, 40 ); } );
		Rectangle extent = RenderTestDevice.Extent( bitmap );
		// The view is 200 - 20 - 30 = 150 wide from column 20, centred at 95. It is 120 - 10 - 40
		// = 70 high from row 10, centred at 45.
		Assert.InRange( ( extent.Left + extent.Right ) / 2f, 94, 96 );
		Assert.InRange( ( extent.Top + extent.Bottom ) / 2f, 44, 46 );
	}

	[Fact]
	public void RotationTurnsTheScene()
	{
		Bitmap bitmap = RenderOrtho( 10, -10, 40, 10, d => d.Camera.Rotation = 60 );
		Rectangle extent = RenderTestDevice.Extent( bitmap );
		// Turning 60 degrees about the vertical axis scales x by cos 60 = 0.5. The quad from x =
		// 10 to 40 lands at 5 to 20, so pixels 55 to 70 and 15 wide.
		Assert.InRange( extent.Left, 54, 56 );
		Assert.InRange( extent.Width, 14, 16 );
	}
}
