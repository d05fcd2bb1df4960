/*
 * Renders into a native child window created inside a Windows Forms control. Init registers a
 * window class whose procedure finds the surface through a static handle map, forwarding WM_PAINT
 * to the device's Render and WM_DESTROY to resource cleanup. Init then creates the window, gets
 * its DC and builds a double-buffered GL context on it. Activate and Deactivate nest, making the
 * context current only for the outermost pair and swapping buffers on release. Clear or Dispose
 * unhooks the resize handler, destroys the window and drops its map entry.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Xceed.Chart.GLCore
{
	/// <summary>
	/// A render surface that draws into a child window filling the outer control.
	/// </summary>
	public class GLWindowRenderSurface : GLRenderSurface
	{
		unsafe public GLWindowRenderSurface( GLDevice pDevice ) : base( pDevice )
		{
			m_hInnerWnd = null;
			m_hInnerWndDC = null;
		}

		unsafe delegate IntPtr WNDPROC( HWND__* hWnd, uint nMessage, UIntPtr wParam, IntPtr lParam );

		/// <summary>
		/// Kept in a static field so the native side's pointer to it stays valid.
		/// </summary>
		unsafe static WNDPROC g_pWndProc = new WNDPROC( WindowProc );

		/// <summary>
		/// Every message, handled or not, returns zero. Messages sent before Init stores the handle
		/// in the map, such as those during CreateWindowExA, find no entry because a SortedList
		/// returns null for a missing key, and they are ignored.
		/// </summary>
		unsafe static IntPtr WindowProc( HWND__* hWnd, uint nMessage, UIntPtr wParam, IntPtr lParam )
		{
			GLWindowRenderSurface pRenderSurface = g_pmapHWNDToRenderSurface[(long)hWnd] as GLWindowRenderSurface;

			if( pRenderSurface != null )
			{
				switch( nMessage )
				{
				case 0x000F:	// WM_PAINT
					pRenderSurface.OnPaint( nMessage, (uint)wParam, (int)lParam );
					break;
				case 0x0002:	// WM_DESTROY
					pRenderSurface.OnDestroy( nMessage, (uint)wParam, (int)lParam );
					break;
				}
			}

			return IntPtr.Zero;
		}

		/// <summary>
		/// Registers the window class once per process, then makes an inner child window that fills
		/// the outer control and a GL context on its DC.
		/// </summary>
		unsafe public override void Init( Control pOuterControl, Size rcSurfaceDimensions, int nColorDepth )
		{
			base.Init( pOuterControl, rcSurfaceDimensions, nColorDepth );

			if( GLDevice.m_sGLWindowClassName == null )
			{
				// The static class name doubles as the registered-once flag. Its ANSI buffer stays
				// allocated because the later CreateWindowExA calls pass it.
				GLDevice.m_sGLWindowClassName = (sbyte*)Marshal.StringToHGlobalAnsi( "GLCoreWindow" );

				tagWNDCLASSA wc = new tagWNDCLASSA();
				// CS_OWNDC gives each window a private DC, so the one fetched after creation stays
				// valid for the GL context.
				wc.style = 0x0020 | 0x0002 | 0x0001;	// CS_OWNDC | CS_HREDRAW | CS_VREDRAW
				wc.lpfnWndProc = (void*)Marshal.GetFunctionPointerForDelegate( g_pWndProc );
				wc.hCursor = NativeMethods.LoadCursorA( null, (sbyte*)32512 );	// IDC_ARROW
				wc.lpszClassName = GLDevice.m_sGLWindowClassName;
				NativeMethods.RegisterClassA( &wc );
			}

			// WS_CHILD | WS_VISIBLE | WS_CLIPSIBLINGS | WS_CLIPCHILDREN
			m_hInnerWnd = NativeMethods.CreateWindowExA( 0, GLDevice.m_sGLWindowClassName, null, 0x56000000, 0, 0, m_szSurfaceDimensions.Width, m_szSurfaceDimensions.Height, (HWND__*)pOuterControl.Handle, null, null, null );
			g_pmapHWNDToRenderSurface[(long)m_hInnerWnd] = this;
			m_hInnerWndDC = NativeMethods.GetDC( m_hInnerWnd );

			CreateGLContext( m_hInnerWndDC, 0x04 | 0x01, m_nBitsPerPixel );	// PFD_DRAW_TO_WINDOW | PFD_DOUBLEBUFFER

			// The matching -= in Clear uses a new delegate, which still removes this one because
			// delegates compare by target and method.
			pOuterControl.Resize += new EventHandler( OnResize );
		}

		/// <summary>
		/// Destroying the inner window sends WM_DESTROY, whose handler frees the GL resources and
		/// the context while the window still exists.
		/// </summary>
		unsafe protected override void Clear()
		{
			if( m_hInnerWnd != null )
			{
				m_pOuterControl.Resize -= new EventHandler( OnResize );
				NativeMethods.DestroyWindow( m_hInnerWnd );
				// The map entry is removed only after DestroyWindow, so the WM_DESTROY that
				// DestroyWindow sends still reaches OnDestroy.
				g_pmapHWNDToRenderSurface.Remove( (long)m_hInnerWnd );
				m_hInnerWnd = null;
				m_hInnerWndDC = null;
			}

			base.Clear();
		}

		static internal SortedList g_pmapHWNDToRenderSurface = new SortedList();
		// Window or bitmap handles
		unsafe protected HWND__* m_hInnerWnd;
		// DC Handles
		unsafe protected HDC__* m_hInnerWndDC;

		//------------------------------------------------------
		public override void Dispose()
		{
			System.GC.SuppressFinalize( this );
			Clear();
		}
		// **********************
		//	Rendering functions
		// **********************
		unsafe public override void Activate()
		{
			// Nested calls only count. Activate, Activate, Deactivate, Deactivate makes the
			// context current once, then releases it and swaps buffers on the last call. The
			// palette uses mode 1 normally and mode 0 in selection mode.
			if( m_nActivateCount++ == 0 )
			{
				if( m_pPaletteManager != null )
				{
					int nMode;

					// Flip mode
					if( !m_bSelectionMode )
						nMode = 1;
					else
						nMode = 0;

					m_pPaletteManager.ApplyPalette( m_hInnerWndDC, nMode );
				}

				NativeMethods.wglMakeCurrent( m_hInnerWndDC, m_hGLContext );
			}
		}
		//------------------------------------------------------
		unsafe public override void Deactivate()
		{
			m_nActivateCount--;

			if( m_nActivateCount == 0 )
			{
				// Finish rendering
				NativeMethods.wglMakeCurrent( null, null );
				NativeMethods.SwapBuffers( m_hInnerWndDC );
			}
		}

		unsafe public HWND__* InnerHWND
		{
			get
			{
				return m_hInnerWnd;
			}
		}
		//------------------------------------------------------
		unsafe public virtual void OnResize( object sender, EventArgs e )
		{
			// Keeps the inner window at the outer control's client size and records that size; the
			// cached mouse states are cleared after every size change.
			System.Drawing.Rectangle rectClient = m_pOuterControl.ClientRectangle;
			m_szSurfaceDimensions = new Size( rectClient.Width, rectClient.Height );
			NativeMethods.MoveWindow( m_hInnerWnd, 0, 0, rectClient.Width, rectClient.Height, 1 );

			// Clear the cached mouse states
			m_pDevice.ClearSelectionState();
		}
		//------------------------------------------------------
		internal void OnPaint( uint message, uint wParam, int lParam )
		{
			m_pDevice.Render();
		}
		//------------------------------------------------------
		internal void OnDestroy( uint message, uint wParam, int lParam )
		{
			// The device's GL resources are released before base.Clear runs.
			m_pDevice.ClearGLResources();
			base.Clear();
		}
		//-----------------------
		unsafe internal override void Resize( Size size )
		{
			// Unlike OnResize, this moves the window to the given size without updating
			// m_szSurfaceDimensions.
			if( m_hInnerWnd != null )
				NativeMethods.MoveWindow( m_hInnerWnd, 0, 0, size.Width, size.Height, 1 );
			// Clear the cached mouse states
			m_pDevice.ClearSelectionState();
		}
		//------------------------------------------------------
		unsafe public override void Refresh()
		{
			if( m_hInnerWnd != null )
				NativeMethods.InvalidateRect( m_hInnerWnd, null, 1 );
		}
		//------------------------------------------------------
		unsafe public override void CaptureMouse()
		{
			if( m_hInnerWnd != null )
				NativeMethods.SetCapture( m_hInnerWnd );
		}
		//------------------------------------------------------
		public override void SetCursor( Cursor pCursor )
		{
			// Sets the application's current Windows Forms cursor rather than a cursor tied to the
			// inner window.
			Cursor.Current = pCursor;
		}
		//------------------------------------------------------
		unsafe public override void ReleaseMouseCapture()
		{
			if( m_hInnerWnd != null )
				NativeMethods.ReleaseCapture();
		}
		//------------------------------------------------------
		unsafe internal override void GetPixelColor( int nX, int nY, byte* arrPoint )
		{
			// Pack pixels byte by byte so that data will be aligned
			NativeMethods.glPixelStorei( NativeMethods.GL_PACK_ALIGNMENT, 1 );
			NativeMethods.glDisable( NativeMethods.GL_DITHER );							// no dithering
			// Reads one RGB pixel, so arrPoint needs 3 bytes; as with any glReadPixels call, nY
			// counts up from the bottom edge.
			NativeMethods.glReadPixels( nX, nY, 1, 1, NativeMethods.GL_RGB, NativeMethods.GL_UNSIGNED_BYTE, arrPoint );
			NativeMethods.glEnable( NativeMethods.GL_DITHER );							// dithering now enabled
		}
		//------------------------------------------------------
		internal override void GetSurfaceInfo( ref GLRenderSurfaceInfo pRenderSurfaceInfo )
		{
			pRenderSurfaceInfo.m_bRenderToBitmap = false;
			pRenderSurfaceInfo.m_pOuterControl = m_pOuterControl;
			pRenderSurfaceInfo.m_SurfaceDimensions = this.SurfaceDimensions;
			pRenderSurfaceInfo.m_nBitsPerPixel = m_nBitsPerPixel;
		}
		//------------------------------------------------------
		unsafe internal virtual HDC__* GetRenderSurfaceHDC()
		{
			return m_hInnerWndDC;
		}
	}
}
