using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.GLCore
{
	/// <summary>
	/// Summary description for GLWindowRenderSurface.
	/// </summary>
	public class GLWindowRenderSurface : GLRenderSurface
	{
		public GLWindowRenderSurface( GLDevice pDevice ) : base( pDevice )
		{
			throw new System.NotImplementedException();
		}

		/// <summary>
		/// Static, so every window surface in the process shares one handle map.
		/// </summary>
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
			// Activations nest: only the outermost one applies the palette and makes the context
			// current.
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

				Module1.wglMakeCurrent( m_hInnerWndDC, m_hGLContext );
			}
		}
		//------------------------------------------------------
		unsafe public override void Deactivate()
		{
			// Only the last matching Deactivate releases the context and presents the frame.
			m_nActivateCount--;

			if( m_nActivateCount == 0 )
			{
				// Finish rendering
				Module1.wglMakeCurrent( null, null );
				// The buffers are swapped after the context is released; Activate and Deactivate
				// must stay paired or this never runs.
				Module1.SwapBuffers( m_hInnerWndDC );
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
			System.Drawing.Rectangle rectClient = m_pOuterControl.ClientRectangle;
			m_szSurfaceDimensions = new Size( rectClient.Width, rectClient.Height );
			// The inner window is kept the size of the outer control's client area.
			Module1.MoveWindow( m_hInnerWnd, 0, 0, rectClient.Width, rectClient.Height, 1 );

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
			m_pDevice.ClearGLResources();
			base.Clear();
		}
		//-----------------------
		unsafe internal override void Resize( Size size )
		{
			if( m_hInnerWnd != null )
				Module1.MoveWindow( m_hInnerWnd, 0, 0, size.Width, size.Height, 1 );
			// Clear the cached mouse states
			m_pDevice.ClearSelectionState();
		}
		//------------------------------------------------------
		unsafe public override void Refresh()
		{
			if( m_hInnerWnd != null )
				Module1.InvalidateRect( m_hInnerWnd, null, 1 );
		}
		//------------------------------------------------------
		unsafe public override void CaptureMouse()
		{
			if( m_hInnerWnd != null )
				Module1.SetCapture( m_hInnerWnd );
		}
		//------------------------------------------------------
		public override void SetCursor( Cursor pCursor )
		{
			Cursor.Current = pCursor;
		}
		//------------------------------------------------------
		unsafe public override void ReleaseMouseCapture()
		{
			if( m_hInnerWnd != null )
				Module1.ReleaseCapture();
		}
		//------------------------------------------------------
		unsafe internal override void GetPixelColor( int nX, int nY, byte* arrPoint )
		{
			// Pack pixels byte by byte so that data will be aligned
			Module1.glPixelStorei( Module1.GL_PACK_ALIGNMENT, 1 );
			// Dithering is turned back on afterwards whatever its state was before.
			Module1.glDisable( Module1.GL_DITHER );							// no dithering
			Module1.glReadPixels( nX, nY, 1, 1, Module1.GL_RGB, Module1.GL_UNSIGNED_BYTE, arrPoint );
			Module1.glEnable( Module1.GL_DITHER );							// dithering now enabled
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
