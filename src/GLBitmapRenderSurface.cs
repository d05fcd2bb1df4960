using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Xceed.Chart.GLCore
{
	/// <summary>
	/// A render surface that draws into a bitmap in memory.
	/// </summary>
	public class GLBitmapRenderSurface : GLRenderSurface
	{
		public GLBitmapRenderSurface( GLDevice pDevice ) : base( pDevice )
		{
		}

		// Memory DC and the DIB section selected into it
		unsafe protected HDC__* m_hMemDC;
		unsafe protected HBITMAP__* m_hBitmap;
		unsafe protected void* m_hOldBitmap;
		unsafe protected byte* m_pBits;
		// Size of the DIB: the surface, or one portion of it when large bitmaps go on portions
		protected Size m_szBitmapDimensions;
		protected Bitmap m_pCachedBitmap;
		protected Graphics m_pCachedGraphics;

		/// <summary>
		/// The DIB is 32 bits (GDI+ draws into 32-bit pixels only, see GetCachedGraphicsObject),
		/// bottom-up.
		/// </summary>
		unsafe public override void Init( Control pOuterControl, Size rcSurfaceDimensions, int nColorDepth )
		{
			base.Init( pOuterControl, rcSurfaceDimensions, nColorDepth );

			m_szBitmapDimensions = m_szSurfaceDimensions;
			if( m_pDevice.RenderLargeBitmapsOnPortions )
			{
				Size szMax = m_pDevice.GetMaxBitmapSize();
				m_szBitmapDimensions = new Size( Math.Min( m_szBitmapDimensions.Width, szMax.Width ), Math.Min( m_szBitmapDimensions.Height, szMax.Height ) );
			}

			HDC__* hScreenDC = NativeMethods.GetDC( null );
			m_hMemDC = NativeMethods.CreateCompatibleDC( hScreenDC );
			NativeMethods.ReleaseDC( null, hScreenDC );

			tagBITMAPINFO bmi = new tagBITMAPINFO();
			bmi.bmiHeader.biSize = (uint)sizeof( tagBITMAPINFOHEADER );
			bmi.bmiHeader.biWidth = m_szBitmapDimensions.Width;
			bmi.bmiHeader.biHeight = m_szBitmapDimensions.Height;
			bmi.bmiHeader.biPlanes = 1;
			bmi.bmiHeader.biBitCount = 32;
			bmi.bmiHeader.biCompression = 0;		// BI_RGB

			void* pBits;
			m_hBitmap = NativeMethods.CreateDIBSection( m_hMemDC, &bmi, 0, &pBits, null, 0 );
			m_pBits = (byte*)pBits;
			m_hOldBitmap = NativeMethods.SelectObject( m_hMemDC, m_hBitmap );

			CreateGLContext( m_hMemDC, 0x08, 32 );	// PFD_DRAW_TO_BITMAP
		}

		unsafe public override void Activate()
		{
			// Activations nest: only the outermost one makes the context current.
			if( m_nActivateCount++ == 0 )
			{
				if( m_pPaletteManager != null )
					m_pPaletteManager.ApplyPalette( m_hMemDC, m_bSelectionMode ? 0 : 1 );

				NativeMethods.wglMakeCurrent( m_hMemDC, m_hGLContext );
			}
		}

		unsafe public override void Deactivate()
		{
			m_nActivateCount--;

			// Releasing the context finishes the frame into the DIB's bits.
			if( m_nActivateCount == 0 )
				NativeMethods.wglMakeCurrent( null, null );
		}

		public Size BitmapDimensions
		{
			get
			{
				return m_szBitmapDimensions;
			}
		}

		/// <summary>
		/// Copies the DIB into the locked 24-bit bitmap data with its top-left at (nLeft, nTop),
		/// clipped to the bitmap.
		/// </summary>
		unsafe internal void CopyPixels( BitmapData pBitmapData, int nLeft, int nTop )
		{
			int nWidth = Math.Min( m_szBitmapDimensions.Width, pBitmapData.Width - nLeft );
			int nBottom = Math.Min( nTop + m_szBitmapDimensions.Height, pBitmapData.Height );

			for( int nRow = nTop; nRow < nBottom; nRow++ )
			{
				// The DIB is bottom-up and its lowest row is the portion's lowest row.
				byte* pSource = m_pBits + ( nTop + m_szBitmapDimensions.Height - 1 - nRow ) * m_szBitmapDimensions.Width * 4;
				byte* pTarget = (byte*)pBitmapData.Scan0 + nRow * pBitmapData.Stride + nLeft * 3;

				for( int nColumn = 0; nColumn < nWidth; nColumn++, pSource += 4, pTarget += 3 )
				{
					pTarget[0] = pSource[0];
					pTarget[1] = pSource[1];
					pTarget[2] = pSource[2];
				}
			}
		}

		internal override void GetSurfaceInfo( ref GLRenderSurfaceInfo pRenderSurfaceInfo )
		{
			pRenderSurfaceInfo.m_bRenderToBitmap = true;
			pRenderSurfaceInfo.m_pOuterControl = m_pOuterControl;
			pRenderSurfaceInfo.m_SurfaceDimensions = this.SurfaceDimensions;
			pRenderSurfaceInfo.m_nBitsPerPixel = m_nBitsPerPixel;
		}

		unsafe internal override void GetPixelColor( int nX, int nY, byte* arrPoint )
		{
			GetBitmapPixelColorHDC( m_hMemDC, nX, nY, arrPoint );
		}

		// The position of the DIB's top-left corner in the surface, when it holds a portion.
		internal override int GetViewportOffsetX( int nXValue )
		{
			return -m_nViewportOffsetX;
		}

		internal override int GetViewportOffsetY( int nYValue )
		{
			return m_szSurfaceDimensions.Height - m_szBitmapDimensions.Height + m_nViewportOffsetY;
		}

		/// <summary>
		/// A Graphics over the DIB's bits (a bottom-up bitmap, so the stride is negative).
		/// </summary>
		unsafe internal override Graphics GetCachedGraphicsObject()
		{
			if( m_pCachedGraphics == null )
			{
				int nStride = m_szBitmapDimensions.Width * 4;
				m_pCachedBitmap = new Bitmap( m_szBitmapDimensions.Width, m_szBitmapDimensions.Height, -nStride, PixelFormat.Format32bppRgb, (IntPtr)( m_pBits + ( m_szBitmapDimensions.Height - 1 ) * nStride ) );
				m_pCachedGraphics = Graphics.FromImage( m_pCachedBitmap );
			}
			return m_pCachedGraphics;
		}

		unsafe protected override void Clear()
		{
			base.Clear();

			if( m_pCachedGraphics != null )
			{
				m_pCachedGraphics.Dispose();
				m_pCachedGraphics = null;
				m_pCachedBitmap.Dispose();
				m_pCachedBitmap = null;
			}

			if( m_hMemDC != null )
			{
				NativeMethods.SelectObject( m_hMemDC, m_hOldBitmap );
				NativeMethods.DeleteObject( m_hBitmap );
				NativeMethods.DeleteDC( m_hMemDC );
				m_hMemDC = null;
				m_hBitmap = null;
			}
		}
	}

	public class GLUtils
	{
		public static float Degree2Rad( float fDegrees )
		{
			return fDegrees * (float)Math.PI / 180.0F;
		}
	}
}
