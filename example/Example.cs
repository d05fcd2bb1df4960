using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Xceed.Chart.GLCore;

// GLCore's example: a device draws a small scene into a window, and dragging with the left mouse
// button turns it. With --png FILE the same scene is rendered into a bitmap and saved instead.

/// <summary>
/// The scene: a background, a floor and three primitives, seen through the camera.
/// </summary>
class SceneDevice : GLDevice
{
	public readonly GLCamera Camera = new GLCamera();

	public override void OnRender()
	{
		Camera.Activate();
		new GLBackgroundColor( this, Color.MidnightBlue ).Render();

		ActivatePolygonRendering();
		SetColor( 0.5f, 0.5f, 0.5f, 1f );
		Quad.v1 = new GLVector( -50, -30, 50 );
		Quad.v2 = new GLVector( 50, -30, 50 );
		Quad.v3 = new GLVector( 50, -30, -50 );
		Quad.v4 = new GLVector( -50, -30, -50 );
		Quad.Render();

		SetColor( 0.9f, 0.2f, 0.2f, 1f );
		Cone.Center = new GLVector( -30, -5, 0 );
		Cone.Dimensions = new GLVector( 20, 50, 20 );
		Cone.Render();

		SetColor( 0.2f, 0.8f, 0.2f, 1f );
		Cylinder.Center = new GLVector( 0, -10, 0 );
		Cylinder.Dimensions = new GLVector( 20, 40, 20 );
		Cylinder.Render();

		SetColor( 1f, 0.8f, 0.1f, 1f );
		InvertedCone.Center = new GLVector( 30, -10, 0 );
		InvertedCone.Dimensions = new GLVector( 25, 40, 25 );
		InvertedCone.Render();
		DeactivatePolygonRendering();
	}
}

/// <summary>
/// The control the device draws into. It gives GLCore its camera and the scene's size, and hands
/// the mouse events to the device, whose trackball drag operation turns the camera.
/// </summary>
class SceneView : Control, IFormControlCallback, ISceneDimensionsCallback
{
	readonly SceneDevice m_Device = new SceneDevice();

	public SceneView()
	{
		// The device's window covers the control, so X sends the control no exposures: it asks
		// for its own paints, when it gets the window and whenever it is resized.
		SetStyle( ControlStyles.ResizeRedraw, true );
		Camera.Device = m_Device;
		Camera.CreateNonSerializedObjects();
		Camera.SetSceneDimensionsCallback( this );
		Camera.Zoom = 100;
		Camera.PerspectiveAngle = 45;
		Camera.ViewingVolume = 200;
		Camera.RightMargin = 100;
		Camera.BottomMargin = 100;
		Camera.Elevation = 20;

		m_Device.FormControlCallback = this;
		GLInteractivityOperationsCollection operations = new GLInteractivityOperationsCollection();
		operations.Add( new GLTrackballDragOperation() );
		m_Device.AttachInteractivity( operations );
	}

	public GLCamera Camera { get { return m_Device.Camera; } }

	public SceneDevice Device { get { return m_Device; } }

	protected override void OnHandleCreated( EventArgs e )
	{
		base.OnHandleCreated( e );
		m_Device.Init( false, this, ClientSize, 24 );
		Invalidate();
	}

	protected override void OnPaint( PaintEventArgs e )
	{
		m_Device.Refresh();
	}

	protected override void OnPaintBackground( PaintEventArgs e )
	{
	}

	protected override void Dispose( bool disposing )
	{
		if( disposing )
			m_Device.Dispose();
		base.Dispose( disposing );
	}

	unsafe protected override void OnMouseDown( MouseEventArgs e )
	{
		bool bRelayToParent = false;
		m_Device.OnMouseDown( e, &bRelayToParent );
	}

	unsafe protected override void OnMouseMove( MouseEventArgs e )
	{
		bool bRelayToParent = false;
		m_Device.OnMouseMove( e, &bRelayToParent );
	}

	unsafe protected override void OnMouseUp( MouseEventArgs e )
	{
		bool bRelayToParent = false;
		m_Device.OnMouseUp( e, &bRelayToParent );
	}

	// The drag operation reads the camera through GLCore's callback; the view asks for no other
	// mouse events.
	public GLCamera GetCamera() { return Camera; }
	public void OnViewChange() { }
	public void OnRenderToBitmapChanged() { }
	public void OnMouseDownFCC( MouseEventArgs e ) { }
	public void OnMouseMoveFCC( MouseEventArgs e ) { }
	public void OnMouseUpFCC( MouseEventArgs e ) { }
	public void OnMouseWheelFCC( MouseEventArgs e ) { }
	public void OnMouseHoverFCC( EventArgs e ) { }
	public void OnMouseEnterFCC( EventArgs e ) { }
	public void OnMouseLeaveFCC( EventArgs e ) { }
	public bool RequiresMouseDown() { return false; }
	public bool RequiresMouseMove() { return false; }
	public bool RequiresMouseUp() { return false; }
	public bool RequiresMouseWheel() { return false; }
	public bool RequiresMouseHover() { return false; }
	public bool RequiresMouseEnter() { return false; }
	public bool RequiresMouseLeave() { return false; }

	// The scene fills a 100-unit cube around the origin.
	public GLVector GetSceneDimensions() { return new GLVector( 100, 100, 100 ); }
	public GLVector GetSceneOffset() { return new GLVector( 0, 0, 0 ); }
	public Size GetScene2DXMargin() { return Size.Empty; }
	public Size GetScene2DYMargin() { return Size.Empty; }
}

static class Program
{
	[STAThread]
	static void Main( string[] args )
	{
		if( args.Length == 2 && args[0] == "--png" )
		{
			using( SceneView view = new SceneView() )
			using( Bitmap bitmap = new Bitmap( 640, 480, PixelFormat.Format24bppRgb ) )
			{
				view.Device.Init( true, null, bitmap.Size, 24 );
				view.Device.RenderToBitmap( bitmap );
				bitmap.Save( args[1], ImageFormat.Png );
			}
			return;
		}

		Form form = new Form();
		form.Text = "GLCore example";
		form.ClientSize = new Size( 640, 480 );
		form.Controls.Add( new SceneView() { Dock = DockStyle.Fill } );
		Application.Run( form );
	}
}
