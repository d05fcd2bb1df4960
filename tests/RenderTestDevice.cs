using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Xceed.Chart.GLCore;

/// <summary>
/// A device for rendering tests, as a caller uses GLCore: it draws the scene given as a delegate
/// in OnRender after activating its camera, and is its camera's scene dimensions callback (a
/// 100-unit cube centred on the origin unless changed). The camera maps 100 units to the shorter
/// side of the picture in both projections.
/// </summary>
public class RenderTestDevice : GLDevice, ISceneDimensionsCallback
{
	public readonly GLCamera Camera = new GLCamera();
	public Action<RenderTestDevice> Scene;
	public GLVector SceneDimensions = new GLVector( 100, 100, 100 );
	public GLVector SceneOffset;

	public RenderTestDevice( Size size, Action<RenderTestDevice> setup = null )
	{
		Camera.Device = this;
		Camera.CreateNonSerializedObjects();
		Camera.SetSceneDimensionsCallback( this );
		Camera.Zoom = 100;
		Camera.PerspectiveAngle = 45;
		Camera.ViewingVolume = 200;
		Camera.RightMargin = 100;
		Camera.BottomMargin = 100;
		if( setup != null )
			setup( this );

		Init( true, null, size, 24 );
	}

	public override void OnRender()
	{
		Camera.Activate();
		Scene( this );
	}

	/// <summary>
	/// Renders the scene into a new 24-bit bitmap of the given size and disposes the device.
	/// </summary>
	public static Bitmap Render( Size size, Action<RenderTestDevice> scene, Action<RenderTestDevice> setup = null )
	{
		Bitmap bitmap = new Bitmap( size.Width, size.Height, PixelFormat.Format24bppRgb );
		using( RenderTestDevice device = new RenderTestDevice( size, setup ) )
		{
			device.Scene = scene;
			device.RenderToBitmap( bitmap );
		}
		return bitmap;
	}

	/// <summary>
	/// Clears to the background colour.
	/// </summary>
	public void Background( Color color )
	{
		new GLBackgroundColor( this, color ).Render();
	}

	/// <summary>
	/// An unlit square facing the camera, from (x0, y0) to (x1, y1) at depth z.
	/// </summary>
	public void FillQuad( Color color, float x0, float y0, float x1, float y1, float z = 0 )
	{
		ActivatePolygonRendering();
		SetColor( color.R / 255f, color.G / 255f, color.B / 255f, 1f );
		Quad.v1 = new GLVector( x0, y0, z );
		Quad.v2 = new GLVector( x1, y0, z );
		Quad.v3 = new GLVector( x1, y1, z );
		Quad.v4 = new GLVector( x0, y1, z );
		Quad.Render();
		DeactivatePolygonRendering();
	}

	GLVector ISceneDimensionsCallback.GetSceneDimensions() { return SceneDimensions; }
	GLVector ISceneDimensionsCallback.GetSceneOffset() { return SceneOffset; }
	Size ISceneDimensionsCallback.GetScene2DXMargin() { return Size.Empty; }
	Size ISceneDimensionsCallback.GetScene2DYMargin() { return Size.Empty; }

	/// <summary>
	/// The bounds of the pixels that differ from the colour at (0, 0).
	/// </summary>
	public static System.Drawing.Rectangle Extent( Bitmap bitmap )
	{
		Color background = bitmap.GetPixel( 0, 0 );
		int left = bitmap.Width, top = bitmap.Height, right = -1, bottom = -1;
		for( int y = 0; y < bitmap.Height; y++ )
			for( int x = 0; x < bitmap.Width; x++ )
				if( bitmap.GetPixel( x, y ) != background )
				{
					left = Math.Min( left, x ); right = Math.Max( right, x );
					top = Math.Min( top, y ); bottom = Math.Max( bottom, y );
				}
		return System.Drawing.Rectangle.FromLTRB( left, top, right + 1, bottom + 1 );
	}
}

/// <summary>
/// A sink that records what it is asked and sent; its tooltip is its name and the ID.
/// </summary>
public class TestSink : IObjectEventSink
{
	public string Name;
	public int UniqueNumber;
	public Cursor Cursor = Cursors.Hand;
	public List<int> MouseDowns = new List<int>();
	public TestSink( string name, int uniqueNumber ) { Name = name; UniqueNumber = uniqueNumber; }
	public void OnMouseDown( IFormControlCallback f, MouseEventArgs e, int nID ) { MouseDowns.Add( nID ); }
	public void OnMouseMove( IFormControlCallback f, MouseEventArgs e, int nID ) { }
	public void OnMouseUp( IFormControlCallback f, MouseEventArgs e, int nID ) { }
	public void OnMouseWheel( IFormControlCallback f, MouseEventArgs e, int nID ) { }
	public bool GetChangeCursor( int nID ) { return true; }
	public int GetCursorType( int nID ) { return 0; }
	public bool GetOpenInNewWindow( int nID ) { return false; }
	public string GetTooltipText( int nID ) { return Name == null ? null : Name + nID; }
	public string GetURL( int nID ) { return null; }
	public Cursor GetCursor( int nID ) { return Cursor; }
	public string GetServerEventDescription( int nID ) { return null; }
	public string GetCustomMapAreaAttributes( int nID ) { return null; }
	public int GetUniqueNumber() { return UniqueNumber; }
}

/// <summary>
/// The chart's side: it wants every mouse event, gives the device's camera and counts view
/// changes.
/// </summary>
public class TestFormCallback : IFormControlCallback
{
	public GLCamera Camera;
	public int ViewChanges;
	public void OnMouseDownFCC( MouseEventArgs e ) { }
	public void OnMouseMoveFCC( MouseEventArgs e ) { }
	public void OnMouseUpFCC( MouseEventArgs e ) { }
	public void OnMouseWheelFCC( MouseEventArgs e ) { }
	public void OnMouseHoverFCC( EventArgs e ) { }
	public void OnMouseEnterFCC( EventArgs e ) { }
	public void OnMouseLeaveFCC( EventArgs e ) { }
	public bool RequiresMouseDown() { return true; }
	public bool RequiresMouseMove() { return true; }
	public bool RequiresMouseUp() { return true; }
	public bool RequiresMouseWheel() { return true; }
	public bool RequiresMouseHover() { return true; }
	public bool RequiresMouseEnter() { return true; }
	public bool RequiresMouseLeave() { return true; }
	public GLCamera GetCamera() { return Camera; }
	public void OnViewChange() { ViewChanges++; }
	public void OnRenderToBitmapChanged() { }
}
