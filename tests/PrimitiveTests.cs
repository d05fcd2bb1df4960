using System;
using System.Drawing;
using Xceed.Chart.GLCore;
using Xunit;

/// <summary>
/// Primitives drawn through GLDevice in lime on black, in orthogonal projection on a 100 x 100
/// bitmap, so one scene unit is one pixel: x grows to the right and y upwards from the centre
/// (pixel 50, 50).
/// </summary>
public class PrimitiveTests
{
	static readonly Color Background = Color.Black;
	static readonly Color Shape = Color.Lime;

	static Bitmap Render( Action<RenderTestDevice> draw, float fElevation = 0 )
	{
		return RenderTestDevice.Render( new Size( 100, 100 ), d =>
		{
			d.Background( Background );
			d.SetColor( 0, 1, 0, 1 );
			draw( d );
		}, d => { d.Camera.Projection = GLProjectionType.Orthogonal; d.Camera.Elevation = fElevation; d.EnableAntialiasing = false; } );
	}

	static void Polygons( RenderTestDevice d, Action draw )
	{
		d.ActivatePolygonRendering();
		d.SetColor( 0, 1, 0, 1 );
		draw();
		d.DeactivatePolygonRendering();
	}

	static void Lines( RenderTestDevice d, Action draw )
	{
		d.ActivateLineRendering();
		d.SetColor( 0, 1, 0, 1 );
		draw();
		d.DeactivateLineRendering();
	}

	static bool IsShape( Bitmap bitmap, float x, float y )
	{
		return bitmap.GetPixel( (int)( 50 + x ), (int)( 50 - y ) ).ToArgb() == Shape.ToArgb();
	}

	static void Place( GLAxisParallelPrimitive primitive )
	{
		primitive.Center = new GLVector( 0, 0, 0 );
		primitive.Dimensions = new GLVector( 60, 60, 60 );
	}

	/// <summary>
	/// Seen from the side: a cone is 60 wide at its base (y = -30) and narrows to its tip at
	/// y = 30; an inverted cone the other way round; a cylinder is a 60 x 60 square.
	/// </summary>
	[Theory]
	[InlineData( "Cone", true, false )]
	[InlineData( "InvertedCone", false, true )]
	[InlineData( "Cylinder", true, true )]
	public void ShapeFillsItsOutline( string shape, bool bWideBottom, bool bWideTop )
	{
		Bitmap bitmap = Render( d => Polygons( d, () =>
		{
			GLAxisParallelPrimitive primitive = (GLAxisParallelPrimitive)typeof( GLDevice ).GetField( shape ).GetValue( d );
			Place( primitive );
			primitive.Render();
		} ) );
		Assert.True( IsShape( bitmap, 0, 0 ) );
		Assert.Equal( bWideBottom, IsShape( bitmap, -25, -25 ) );
		Assert.Equal( bWideTop, IsShape( bitmap, -25, 25 ) );
		Assert.False( IsShape( bitmap, -35, 0 ) || IsShape( bitmap, 0, 35 ) || IsShape( bitmap, 0, -35 ) );
	}

	/// <summary>
	/// With a texture, the side's texture face spans the front of the bounding box: an image of
	/// red, lime, blue and yellow quarters (top-left, top-right, bottom-left, bottom-right) shows
	/// its quarters around the centre.
	/// </summary>
	[Theory]
	[InlineData( "Cone" )]
	[InlineData( "InvertedCone" )]
	[InlineData( "Cylinder" )]
	public void TexturedShapeShowsTheImageOnItsSide( string shape )
	{
		Bitmap bitmap = Render( d =>
		{
			d.ActivatePolygonRendering();
			d.SetColor( 1, 1, 1, 1 );
			Bitmap image = new Bitmap( 64, 64 );
			using( Graphics g = Graphics.FromImage( image ) )
			{
				g.FillRectangle( Brushes.Red, 0, 0, 32, 32 );
				g.FillRectangle( Brushes.Lime, 32, 0, 32, 32 );
				g.FillRectangle( Brushes.Blue, 0, 32, 32, 32 );
				g.FillRectangle( Brushes.Yellow, 32, 32, 32, 32 );
			}
			d.SetTexture( d.TextureCollection.RequestAnonymousTexture( image, false, Color.Black ), new GLTextureMapper() );
			GLAxisParallelPrimitive primitive = (GLAxisParallelPrimitive)typeof( GLDevice ).GetField( shape ).GetValue( d );
			Place( primitive );
			primitive.Render();
			d.DeactivatePolygonRendering();
		} );
		Assert.Equal( Color.Red.ToArgb(), bitmap.GetPixel( 47, 30 ).ToArgb() );
		Assert.Equal( Color.Lime.ToArgb(), bitmap.GetPixel( 53, 30 ).ToArgb() );
		Assert.Equal( Color.Blue.ToArgb(), bitmap.GetPixel( 47, 70 ).ToArgb() );
		Assert.Equal( Color.Yellow.ToArgb(), bitmap.GetPixel( 53, 70 ).ToArgb() );
	}

	/// <summary>
	/// Looked at from above, the middle of the top is the top tap; without taps it is the hole
	/// into the tube, whose inner faces are culled.
	/// </summary>
	[Theory]
	[InlineData( true )]
	[InlineData( false )]
	public void CylinderTopIsClosedOnlyByTaps( bool bDrawTaps )
	{
		Bitmap bitmap = Render( d => Polygons( d, () =>
		{
			Place( d.Cylinder );
			d.Cylinder.m_bDrawTaps = bDrawTaps;
			d.Cylinder.Render();
		} ), 30 );
		Assert.True( IsShape( bitmap, 0, -20 ) );
		Assert.Equal( bDrawTaps, IsShape( bitmap, 0, 26 ) );
	}

	static Bitmap RenderAtTheCentre( Func<GLDevice, GLAxisParallelPrimitive> primitive, GLVector vDimensions )
	{
		return Render( d => Polygons( d, () =>
		{
			primitive( d ).Center = new GLVector( 0, 0, 0 );
			primitive( d ).Dimensions = vDimensions;
			primitive( d ).Render();
		} ) );
	}

	[Fact]
	public void BarIsTheBoxOfCenterAndDimensions()
	{
		Bitmap bitmap = RenderAtTheCentre( d => d.Bar, new GLVector( 60, 40, 20 ) );
		Assert.Equal( new Rectangle( 20, 30, 60, 40 ), RenderTestDevice.Extent( bitmap ) );
		Assert.True( IsShape( bitmap, 0, 0 ) );
	}

	/// <summary>
	/// A quarter pie (radius 40, depth 20, edges rounded by 5): from the front it covers only its
	/// quarter of the turn; from above, the rounded edges reach the front and back faces.
	/// </summary>
	[Fact]
	public void SmoothEdgePieIsItsSliceWithRoundedRims()
	{
		Action<RenderTestDevice> pie = d => Polygons( d, () =>
		{
			d.SmoothEdgePie.Center = new GLVector( 0, 0, 0 );
			d.SmoothEdgePie.m_fRadius = 40;
			d.SmoothEdgePie.m_fDepth = 20;
			d.SmoothEdgePie.SetAngles( 0, (float)Math.PI / 2 );
			d.SmoothEdgePie.Render();
		} );
		Bitmap bitmap = Render( pie );
		Assert.Equal( new Rectangle( 50, 10, 40, 40 ), RenderTestDevice.Extent( bitmap ) );
		Assert.True( IsShape( bitmap, 15, 15 ) );
		Assert.False( IsShape( bitmap, 30, 30 ) );
		bitmap = Render( pie, 90 );
		Assert.True( IsShape( bitmap, 20, 8 ) && IsShape( bitmap, 20, -8 ) );
	}

	/// <summary>
	/// An ellipse from the front, round enough that a point just inside its outline, between the
	/// x axis and 45 degrees, is covered.
	/// </summary>
	[Fact]
	public void SphereIsTheEllipsoidOfCenterAndDimensions()
	{
		Bitmap bitmap = RenderAtTheCentre( d => d.Sphere, new GLVector( 60, 40, 60 ) );
		Assert.Equal( new Rectangle( 20, 30, 60, 40 ), RenderTestDevice.Extent( bitmap ) );
		Assert.True( IsShape( bitmap, 0, 0 ) && IsShape( bitmap, 27, 7 ) );
		Assert.False( IsShape( bitmap, -28, 18 ) );
	}

	/// <summary>
	/// The part of a 60 x 60 cone between heights 10 and -10: 40 wide at -10 and 20 at 10, or
	/// the other way round for an inverted cone.
	/// </summary>
	[Theory]
	[InlineData( false )]
	[InlineData( true )]
	public void IntersectedConeIsThePartBetweenItsCoordinates( bool bInverted )
	{
		Bitmap bitmap = Render( d => Polygons( d, () =>
		{
			Place( d.IntersectedCone );
			d.IntersectedCone.m_fIntersectCoord1 = 10;
			d.IntersectedCone.m_fIntersectCoord2 = -10;
			d.IntersectedCone.m_bInverted = bInverted;
			d.IntersectedCone.Render();
		} ) );
		Assert.Equal( new Rectangle( 30, 40, 40, 20 ), RenderTestDevice.Extent( bitmap ) );
		Assert.True( IsShape( bitmap, 0, 0 ) );
		Assert.Equal( bInverted, IsShape( bitmap, -17, 8 ) );
		Assert.Equal( !bInverted, IsShape( bitmap, -17, -8 ) );
	}

	[Fact]
	public void CutEdgeRectCutsItsCorners()
	{
		Bitmap bitmap = RenderAtTheCentre( d => d.CutEdgeRect, new GLVector( 60, 40, 0 ) );
		Assert.Equal( new Rectangle( 20, 30, 60, 40 ), RenderTestDevice.Extent( bitmap ) );
		Assert.True( IsShape( bitmap, 0, 0 ) && IsShape( bitmap, -25, 10 ) );
		Assert.False( IsShape( bitmap, -28, 18 ) );
	}

	[Fact]
	public void CylinderBorderOutlinesBottomAndTop()
	{
		Bitmap bitmap = Render( d => Lines( d, () =>
		{
			Place( d.Cylinder );
			d.Cylinder.RenderBorder();
		} ), 30 );
		Assert.True( IsShape( bitmap, 0, 41 ) );
		Assert.True( IsShape( bitmap, 0, -11 ) );
		Assert.False( IsShape( bitmap, 0, 26 ) );
		Assert.False( IsShape( bitmap, 0, 0 ) );
	}

	[Theory]
	[InlineData( false )]
	[InlineData( true )]
	public void QuadAndItsBorder( bool bBorder )
	{
		Bitmap bitmap = Render( d =>
		{
			// Half units put the border on pixel centres.
			d.Quad.v1 = new GLVector( -20.5f, -20.5f, 0 );
			d.Quad.v2 = new GLVector( 20.5f, -20.5f, 0 );
			d.Quad.v3 = new GLVector( 20.5f, 20.5f, 0 );
			d.Quad.v4 = new GLVector( -20.5f, 20.5f, 0 );
			if( bBorder )
				Lines( d, d.Quad.RenderBorder );
			else
				Polygons( d, d.Quad.Render );
		} );
		Assert.True( IsShape( bitmap, bBorder ? -20.5f : -20, 0 ) );
		Assert.True( IsShape( bitmap, 0, bBorder ? 20.5f : 20 ) );
		Assert.Equal( !bBorder, IsShape( bitmap, 0, 0 ) );
		Assert.False( IsShape( bitmap, 0, 25 ) );
	}

	[Fact]
	public void PointsAreDrawnWhereTheyAre()
	{
		Bitmap bitmap = Render( d => Lines( d, () =>
		{
			d.Point.PointSize = 5;
			d.Point.v = new GLVector( -20, 10, 0 );
			d.Point.RenderBorder();
			d.Point.BeginPoints( 5 );
			new GLVector( 20, -10, 0 ).RenderVertex();
			d.Point.EndPoints();
		} ) );
		Assert.True( IsShape( bitmap, -20, 10 ) );
		Assert.True( IsShape( bitmap, 20, -10 ) );
		Assert.False( IsShape( bitmap, 0, 0 ) );
		Assert.False( IsShape( bitmap, -20, 4 ) );
	}

	/// <summary>
	/// More lines and vertices than the buffers hold (64): a full buffer is drawn and refilled.
	/// </summary>
	[Fact]
	public void LineArrayDrawsEveryLine()
	{
		Bitmap bitmap = Render( d => Lines( d, () =>
		{
			for( int i = 0; i < 80; i++ )
				d.LineArray.AddLine( -39.5f + i, -30, 0, -39.5f + i, 30, 0 );
			d.LineArray.RenderBorder();
		} ) );
		Assert.Equal( new Rectangle( 10, 20, 80, 60 ), RenderTestDevice.Extent( bitmap ) );
		Assert.True( IsShape( bitmap, 39, 0 ) );
		Assert.True( IsShape( bitmap, -40, 0 ) );
	}

	[Fact]
	public void LineStripConnectsItsVertices()
	{
		Bitmap bitmap = Render( d => Lines( d, () =>
		{
			// A staircase of 100 points: right 1, then up 1, ... from (-25, -25).
			for( int i = 0; i < 100; i++ )
				d.LineStrip.AddVertex( -25 + ( i + 1 ) / 2, -25 + i / 2, 0 );
			d.LineStrip.RenderBorder();
		} ) );
		for( int i = 0; i < 49; i++ )
			Assert.True( IsShape( bitmap, -25 + i + 0.5f, -25 + i + 0.5f ), "step " + i );
		Assert.False( IsShape( bitmap, -20, 20 ) );
	}

	[Fact]
	public void SurfacePolygonDrawsTriangles()
	{
		Bitmap bitmap = Render( d => Polygons( d, () =>
		{
			GLSurfacePolygon.Color( Shape );
			GLSurfacePolygon.BeginTriangles();
			new GLVector( -30, -30, 0 ).RenderVertex();
			new GLVector( 30, -30, 0 ).RenderVertex();
			new GLVector( -30, 30, 0 ).RenderVertex();
			GLSurfacePolygon.End();
		} ) );
		Assert.True( IsShape( bitmap, -25, -25 ) );
		Assert.True( IsShape( bitmap, -25, 15 ) && IsShape( bitmap, 15, -25 ) );
		Assert.False( IsShape( bitmap, 10, 10 ) || IsShape( bitmap, -35, 0 ) );
	}
}
