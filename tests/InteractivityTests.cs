using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using Xceed.Chart.GLCore;
using Xunit;

/// <summary>
/// Hit testing and mouse operations, through a device whose scene is a background and two squares
/// (A, ID 1, on the left; B, ID 2, on the right), each drawn after its SetEventSink.
/// </summary>
public class InteractivityTests
{
	static readonly Size Size = new Size( 64, 48 );
	// Pixels over A, over B, and over the background only.
	static readonly Point OverA = new Point( 20, 24 ), OverB = new Point( 44, 24 ), OverNothing = new Point( 2, 2 );



	/// <summary>
	/// A bitmap surface that keeps the cursor it is given and whether it holds the mouse (a bitmap
	/// surface has neither of its own).
	/// </summary>
	class CursorSurface : GLBitmapRenderSurface
	{
		public Cursor Cursor;
		public bool Captured;
		public CursorSurface( GLDevice device ) : base( device ) { }
		public override void SetCursor( Cursor pCursor ) { Cursor = pCursor; }
		public override void CaptureMouse() { Captured = true; }
		public override void ReleaseMouseCapture() { Captured = false; }
	}

	static CursorSurface UseCursorSurface( GLDevice device )
	{
		CursorSurface surface = new CursorSurface( device );
		surface.Init( null, Size, 24 );
		FieldInfo field = typeof( GLDevice ).GetField( "m_pRenderSurface", BindingFlags.NonPublic | BindingFlags.Instance );
		( (GLRenderSurface)field.GetValue( device ) ).Dispose();
		field.SetValue( device, surface );
		return surface;
	}

	readonly TestSink Background = new TestSink( null, 7 ), A = new TestSink( "A", 8 ), B = new TestSink( "B", 9 );
	readonly TestFormCallback FormCallback = new TestFormCallback();
	int Renders;

	RenderTestDevice MakeDevice( bool backgroundSink = true, params GLInteractivityOperation[] operations )
	{
		RenderTestDevice device = new RenderTestDevice( Size );
		device.Scene = d =>
		{
			Renders++;
			if( backgroundSink )
				d.SetEventSinkBackground( Background );
			d.Background( Color.Gray );
			d.SetEventSink( A, 1 );
			d.FillQuad( Color.Red, -40, -20, -10, 20 );
			d.SetEventSink( B, 2 );
			d.FillQuad( Color.Blue, 10, -20, 40, 20 );
		};
		FormCallback.Camera = device.Camera;
		device.FormControlCallback = FormCallback;
		GLInteractivityOperationsCollection collection = new GLInteractivityOperationsCollection();
		foreach( GLInteractivityOperation operation in operations )
			collection.Add( operation );
		device.AttachInteractivity( collection );
		return device;
	}

	/// <summary>
	/// Sends a mouse event at (x, y) as the outer control forwards it; returns the relay flag.
	/// </summary>
	static unsafe bool Mouse( GLDevice device, MouseAction action, Point pt, MouseButtons button = MouseButtons.Left )
	{
		bool relay = false;
		MouseEventArgs e = new MouseEventArgs( button, 1, pt.X, pt.Y, 0 );
		switch( action )
		{
			case MouseAction.maMouseDown: device.OnMouseDown( e, &relay ); break;
			case MouseAction.maMouseMove: device.OnMouseMove( e, &relay ); break;
			case MouseAction.maMouseUp: device.OnMouseUp( e, &relay ); break;
		}
		return relay;
	}

	static void Drag( GLDevice device, Point from, Point to )
	{
		Assert.True( Mouse( device, MouseAction.maMouseDown, from ) );
		Mouse( device, MouseAction.maMouseMove, to );
		Mouse( device, MouseAction.maMouseUp, to );
	}

	[Fact]
	public void MouseDownOverAnObjectGoesToItsSinkAndIDAndElsewhereToTheBackgroundSink()
	{
		// The inactive operation must not forward the event a second time.
		GLEventInteractivityOperation inactive = new GLEventInteractivityOperation { Active = false };
		using( RenderTestDevice device = MakeDevice( true, new GLEventInteractivityOperation(), inactive ) )
		{
			Mouse( device, MouseAction.maMouseDown, OverA );
			Mouse( device, MouseAction.maMouseDown, OverB );
			Mouse( device, MouseAction.maMouseDown, OverNothing );
			Mouse( device, MouseAction.maMouseDown, new Point( -5, 60 ) );
		}
		Assert.Equal( new[] { 1 }, A.MouseDowns );
		Assert.Equal( new[] { 2 }, B.MouseDowns );
		Assert.Equal( new[] { 0 }, Background.MouseDowns );
		// The scene was rendered once for all four: the selection image is cached by default.
		Assert.Equal( 1, Renders );
	}

	[Fact]
	public void WithoutCachingTheSelectionImageIsRebuiltForEachHit()
	{
		using( RenderTestDevice device = MakeDevice( true, new GLEventInteractivityOperation() ) )
		{
			device.CacheSelectionRendering = false;
			Mouse( device, MouseAction.maMouseDown, OverA );
			Mouse( device, MouseAction.maMouseDown, OverA );
		}
		Assert.Equal( 2, Renders );
		Assert.Equal( new[] { 1, 1 }, A.MouseDowns );
	}

	[Fact]
	public void MaskModePaintsTheFirstObjectBlackAndTheRestWhite()
	{
		Bitmap bitmap = new Bitmap( Size.Width, Size.Height, PixelFormat.Format24bppRgb );
		using( RenderTestDevice device = MakeDevice( false ) )
		{
			device.GetImageMapState();
			device.RenderMode = GLRenderMode.rmMask;
			device.ResetSelectionState();
			device.RenderToBitmap( bitmap );
		}
		Assert.Equal( Color.FromArgb( 0, 0, 0 ), bitmap.GetPixel( OverA.X, OverA.Y ) );
		Assert.Equal( Color.FromArgb( 255, 255, 255 ), bitmap.GetPixel( OverB.X, OverB.Y ) );
		Assert.Equal( Color.FromArgb( 128, 128, 128 ), bitmap.GetPixel( OverNothing.X, OverNothing.Y ) );
	}

	[Fact]
	public void OffsetZoomAndTrackballDragsChangeTheCamera()
	{
		Point centre = new Point( 32, 24 );
		using( RenderTestDevice device = MakeDevice( true, new GLOffsetDragOperation() ) )
		{
			Drag( device, centre, new Point( 38, 24 ) );
			// 6 px of 64 is 9.375 percent, added to both horizontal margins.
			Assert.Equal( 9.375f, device.Camera.LeftMargin, 3 );
			Assert.Equal( 109.375f, device.Camera.RightMargin, 3 );
		}
		using( RenderTestDevice device = MakeDevice( true, new GLZoomDragOperation() ) )
		{
			Drag( device, centre, new Point( 32, 36 ) );
			Assert.True( device.Camera.Zoom > 100 );
		}
		using( RenderTestDevice device = MakeDevice( true, new GLTrackballDragOperation() ) )
		{
			float rotation = device.Camera.Rotation, elevation = device.Camera.Elevation;
			// Right and down turn the scene's front to the right and down: radius 24, 12 px is 30 degrees.
			Drag( device, centre, new Point( 44, 24 ) );
			Assert.Equal( rotation + 30, device.Camera.Rotation, 2 );
			Assert.Equal( elevation, device.Camera.Elevation, 2 );
			Drag( device, centre, new Point( 32, 36 ) );
			Assert.Equal( elevation + 30, device.Camera.Elevation, 2 );
		}
		Assert.Equal( 4, FormCallback.ViewChanges );
	}

	[Fact]
	public void CursorChangeSetsTheCursorOfTheSinkUnderTheMouse()
	{
		using( RenderTestDevice device = MakeDevice( true, new GLCursorChangeInteractivityOperation() ) )
		{
			CursorSurface surface = UseCursorSurface( device );
			B.Cursor = Cursors.Cross;
			Mouse( device, MouseAction.maMouseMove, OverA );
			Assert.Same( Cursors.Hand, surface.Cursor );
			Mouse( device, MouseAction.maMouseMove, OverB );
			Assert.Same( Cursors.Cross, surface.Cursor );
		}
	}

	[Fact]
	public unsafe void CursorChangeHoldsTheMouseFromEnterToLeave()
	{
		using( RenderTestDevice device = MakeDevice( true, new GLCursorChangeInteractivityOperation() ) )
		{
			CursorSurface surface = UseCursorSurface( device );
			bool relay = false;
			device.OnMouseEnter( EventArgs.Empty, &relay );
			Assert.True( surface.Captured );
			device.OnMouseLeave( EventArgs.Empty, &relay );
			Assert.False( surface.Captured );
		}
	}

	/// <summary>
	/// Without a background sink the empty background is black, the colour of no key: a hit
	/// there finds no object.
	/// </summary>
	[Fact]
	public void WithoutABackgroundSinkTheEmptyBackgroundHitsNoObject()
	{
		using( RenderTestDevice device = MakeDevice( false, new GLEventInteractivityOperation() ) )
		{
			Mouse( device, MouseAction.maMouseDown, OverNothing );
			Mouse( device, MouseAction.maMouseDown, OverA );
		}
		Assert.Equal( new[] { 1 }, A.MouseDowns );
		Assert.Empty( B.MouseDowns );
	}

	/// <summary>
	/// Gives the test the operation's ToolTip.
	/// </summary>
	class Tooltip : GLTooltipInteractivityOperation
	{
		public ToolTip ToolTip { get { return m_pTooltip; } }
	}

	[Fact]
	public void TooltipShowsTheTextOfTheObjectUnderTheMouseOnTheOuterControl()
	{
		Tooltip tooltip = new Tooltip();
		using( Control control = new Control() )
		using( RenderTestDevice device = MakeDevice( true, tooltip ) )
		{
			// The selection image is built before the surface gets its outer control: with one,
			// RenderToBitmap switches surfaces, and Init then needs every primitive's Init (another
			// issue). The cached image serves the moves below.
			device.GetImageMapState();
			device.Init( true, control, Size, 24 );
			Mouse( device, MouseAction.maMouseMove, OverA );
			Assert.Equal( "A1", tooltip.ToolTip.GetToolTip( control ) );
			Mouse( device, MouseAction.maMouseMove, OverB );
			Assert.Equal( "B2", tooltip.ToolTip.GetToolTip( control ) );
			// The background's sink has no text: the tooltip is taken off.
			Mouse( device, MouseAction.maMouseMove, OverNothing );
			Assert.Equal( "", tooltip.ToolTip.GetToolTip( control ) );
		}
	}
}
