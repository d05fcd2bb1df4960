/*
 * Drives a device inside a real Windows Forms panel. The constructor shows the form, gives the
 * device the panel through Init and refreshes once, so each test starts with the scene already
 * drawn. Pixels are read back by binding a delegate to the surface's non-public GetPixelColor,
 * with the device's context selected around the call. The mouse tests attach interactivity
 * operations and call the device's handlers directly, then check capture, cursor and camera state.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xceed.Chart.GLCore;
using Xunit;

/// <summary>
/// A device drawing into a form's control: a lime square on black, in a 160x120 panel.
/// </summary>
public class WindowTests : IDisposable
{
	readonly Form m_Form = new Form();
	readonly Panel m_Panel = new Panel();
	readonly RenderTestDevice m_Device;

	public WindowTests()
	{
		m_Form.ClientSize = new Size( 160, 120 );
		m_Panel.Dock = DockStyle.Fill;
		m_Form.Controls.Add( m_Panel );
		m_Form.Show();
		// Processes the messages pending from Show before the panel's size is read for the device.
		Application.DoEvents();
		m_Device = new RenderTestDevice( m_Panel.ClientSize );
		m_Device.Scene = d => { d.Background( Color.Black ); d.FillQuad( Color.Lime, -25, -25, 25, 25 ); };
		// Init receives the panel; the first test expects the resulting surface to be a
		// GLWindowRenderSurface.
		m_Device.Init( false, m_Panel, m_Panel.ClientSize, 24 );
		m_Device.Refresh();
	}

	public void Dispose()
	{
		// The device is disposed before the form that holds its panel.
		m_Device.Dispose();
		m_Form.Dispose();
	}

	/// <summary>
	/// Its signature must match the private GetPixelColor exactly, or CreateDelegate throws.
	/// </summary>
	unsafe delegate void GetPixelColor( int nX, int nY, byte* arrPoint );

	/// <summary>
	/// The window's pixel at (x, y) from the top left, read back through the surface's GetPixelColor.
	/// </summary>
	unsafe Color WindowPixel( int x, int y )
	{
		byte* rgb = stackalloc byte[3];
		// Starting at 1 rather than 0 means a read that writes nothing gives (1, 1, 1), which
		// fails the checks for pure black.
		rgb[0] = rgb[1] = rgb[2] = 1;
		GetPixelColor getPixelColor = (GetPixelColor)Delegate.CreateDelegate( typeof( GetPixelColor ), m_Device.RenderSurface,
			typeof( GLRenderSurface ).GetMethod( "GetPixelColor", BindingFlags.NonPublic | BindingFlags.Instance ) );
		m_Device.SelectContext( true );
		// The row is flipped from a top-left origin to a bottom-up one: y = 2 in a 120-row surface
		// reads row 117.
		getPixelColor( x, m_Device.RenderSurface.SurfaceDimensions.Height - 1 - y, rgb );
		m_Device.SelectContext( false );
		return Color.FromArgb( rgb[0], rgb[1], rgb[2] );
	}

	// The stand-in's record of the captured window: SetCapture hands back the previous one.
	[DllImport( "libwin32.so" )]
	static extern IntPtr SetCapture( IntPtr hWnd );

	static IntPtr CapturedWindow()
	{
		// Releasing capture returns the current holder, which is then restored, so reading the
		// capture leaves it as it was.
		IntPtr hWnd = SetCapture( IntPtr.Zero );
		SetCapture( hWnd );
		return hWnd;
	}

	[Fact]
	public void DeviceInAControlRendersItsSceneIntoTheWindow()
	{
		Assert.IsType<GLWindowRenderSurface>( m_Device.RenderSurface );
		Assert.Equal( Color.Lime.ToArgb(), WindowPixel( 80, 60 ).ToArgb() );
		Assert.Equal( Color.Black.ToArgb(), WindowPixel( 2, 2 ).ToArgb() );
	}

	[Fact]
	public void RefreshRepaints()
	{
		m_Device.Scene = d => d.Background( Color.Red );
		m_Device.Refresh();
		Assert.Equal( Color.Red.ToArgb(), WindowPixel( 80, 60 ).ToArgb() );
	}

	[Fact]
	public void ResizingTheControlResizesTheWindowAndTheSurface()
	{
		// The resize reaches the surface only through the form's messages. Afterwards the square
		// must still sit at the middle, (160, 120), of the 320 by 240 window.
		m_Form.ClientSize = new Size( 320, 240 );
		Application.DoEvents();
		Assert.Equal( new Size( 320, 240 ), m_Device.RenderSurface.SurfaceDimensions );
		m_Device.Refresh();
		Assert.Equal( Color.Lime.ToArgb(), WindowPixel( 160, 120 ).ToArgb() );
		Assert.Equal( Color.Black.ToArgb(), WindowPixel( 319, 239 ).ToArgb() );
	}

	[Fact]
	public unsafe void DragCapturesTheMouseAndSetsTheCursor()
	{
		m_Device.FormControlCallback = new TestFormCallback { Camera = m_Device.Camera };
		GLInteractivityOperationsCollection operations = new GLInteractivityOperationsCollection();
		operations.Add( new GLTrackballDragOperation() );
		m_Device.AttachInteractivity( operations );
		bool bRelay = false;
		float fRotation = m_Device.Camera.Rotation;

		// A left press at (80, 20) must capture the mouse into the surface's inner window and set
		// the move cursor. The drag to (110, 20) must change the rotation, and the release must
		// clear capture and restore the default cursor.
		m_Device.OnMouseDown( new MouseEventArgs( MouseButtons.Left, 1, 80, 20, 0 ), &bRelay );
		Assert.Equal( (IntPtr)( (GLWindowRenderSurface)m_Device.RenderSurface ).InnerHWND, CapturedWindow() );
		Assert.Equal( Cursors.SizeAll, Cursor.Current );
		m_Device.OnMouseMove( new MouseEventArgs( MouseButtons.Left, 0, 110, 20, 0 ), &bRelay );
		Assert.NotEqual( fRotation, m_Device.Camera.Rotation );
		m_Device.OnMouseUp( new MouseEventArgs( MouseButtons.Left, 1, 110, 20, 0 ), &bRelay );
		Assert.Equal( IntPtr.Zero, CapturedWindow() );
		Assert.Equal( Cursors.Default, Cursor.Current );
	}

	[Fact]
	public unsafe void HitTestRendersTheSelectionMapAndComesBackToTheWindow()
	{
		TestSink sink = new TestSink( null, 1 );
		m_Device.Scene = d => { d.Background( Color.Black ); d.SetEventSink( sink, 7 ); d.FillQuad( Color.Lime, -25, -25, 25, 25 ); };
		m_Device.FormControlCallback = new TestFormCallback { Camera = m_Device.Camera };
		GLInteractivityOperationsCollection operations = new GLInteractivityOperationsCollection();
		operations.Add( new GLCursorChangeInteractivityOperation() );
		m_Device.AttachInteractivity( operations );
		GLRenderSurface pWindowSurface = m_Device.RenderSurface;
		bool bRelay = false;

		// A move over the square's centre must show the hand cursor and leave the window surface
		// in place, and a later refresh must still draw the lime square into the window.
		m_Device.OnMouseMove( new MouseEventArgs( MouseButtons.None, 0, 80, 60, 0 ), &bRelay );
		Assert.Equal( Cursors.Hand, Cursor.Current );
		Assert.Same( pWindowSurface, m_Device.RenderSurface );
		m_Device.Refresh();
		Assert.Equal( Color.Lime.ToArgb(), WindowPixel( 80, 60 ).ToArgb() );
	}
}
