using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Xceed.Chart.GLCore
{
	/// <summary>
	/// An object that the device's collections share between their users by reference count.
	/// </summary>
	public class GLSharedObject : IDisposable
	{
		protected int m_nReferenceCount;

		public int ReferenceCount { get { return m_nReferenceCount; } }

		public void AddRef() { m_nReferenceCount++; }

		public void Release() { m_nReferenceCount--; }

		public virtual void ClearGLResources() { }

		public virtual void CreateGLResources() { }

		public virtual void Dispose() { GC.SuppressFinalize( this ); }
	}

	/// <summary>
	/// A GL texture made from a bitmap. The texture keeps its own copy of the bitmap, so that the GL
	/// texture can be built again in another context after ClearGLResources.
	/// </summary>
	public class GLTexture : GLSharedObject
	{
		protected GLDevice m_pDevice;
		// The bitmap at the texture's size; with a border, framed by a pixel of m_BorderColor.
		protected Bitmap m_pBitmap;
		protected bool m_bHasBorder;
		protected Color m_BorderColor;
		protected InterpolationMode m_nInterpolationMode;
		protected uint m_nTextureName;

		public GLTexture( GLDevice pDevice )
		{
			m_pDevice = pDevice;
		}

		/// <summary>
		/// A texture whose GL texture was cleared by a context switch is built again in the current
		/// context before it is bound.
		/// </summary>
		public void Activate()
		{
			if( m_nTextureName == 0 )
				CreateGLResources();

			NativeMethods.glEnable( NativeMethods.GL_TEXTURE_2D );
			NativeMethods.glBindTexture( NativeMethods.GL_TEXTURE_2D, m_nTextureName );
		}

		/// <summary>
		/// Each side becomes the smallest power of two that holds it, at most the device's maximum
		/// texture size; the bitmap is stretched to that size with the given interpolation mode,
		/// which also chooses the texture's filter.
		/// </summary>
		public void CreateFromBitmap( Bitmap pBitmap, bool bHasBorder, Color borderColor, InterpolationMode nInterpolationMode )
		{
			int nMaxSize = m_pDevice.GetMaxTextureSize();
			int nWidth = 1, nHeight = 1;
			while( nWidth < pBitmap.Width && nWidth < nMaxSize )
				nWidth *= 2;
			while( nHeight < pBitmap.Height && nHeight < nMaxSize )
				nHeight *= 2;

			m_bHasBorder = bHasBorder;
			m_BorderColor = borderColor;
			m_nInterpolationMode = nInterpolationMode;

			int nBorder = bHasBorder ? 1 : 0;
			m_pBitmap = new Bitmap( nWidth + 2 * nBorder, nHeight + 2 * nBorder, PixelFormat.Format32bppArgb );
			Graphics pGraphics = Graphics.FromImage( m_pBitmap );
			pGraphics.Clear( borderColor );
			pGraphics.CompositingMode = CompositingMode.SourceCopy;
			pGraphics.InterpolationMode = nInterpolationMode;
			pGraphics.DrawImage( pBitmap, nBorder, nBorder, nWidth, nHeight );
			pGraphics.Dispose();

			CreateGLResources();
		}

		/// <summary>
		/// Like CreateFromBitmap, with the pixels of transparentColor made fully transparent when
		/// bTransparent is set.
		/// </summary>
		public void CreateFromRGBBitmap( Bitmap pBitmap, bool bHasBorder, Color transparentColor, bool bTransparent )
		{
			Bitmap pCopy = new Bitmap( pBitmap );
			if( bTransparent )
				pCopy.MakeTransparent( transparentColor );
			CreateFromBitmap( pCopy, bHasBorder, Color.Transparent, InterpolationMode.Default );
			pCopy.Dispose();
		}

		/// <summary>
		/// v1 gets the texture coordinates (0, 0), v3 (1, 0) and v2 (0, 1): s runs from v1 to v3 and
		/// t from v1 to v2, so the bitmap's bottom edge lies along v1-v3 and its top at v2. The
		/// planes are set for the texture mode of the device's texture mapper.
		/// </summary>
		public void SetTextureGenerationPlanes( ref GLVector v1, ref GLVector v2, ref GLVector v3 )
		{
			GLVector vS = new GLVector();
			GLVector vT = new GLVector();
			vS.Subtract( ref v3, ref v1 );
			vT.Subtract( ref v2, ref v1 );

			// The s plane is parallel to vT and to the face normal, and its gradient along vS is 1
			// over vS; the t plane likewise. So the points need not make a right angle.
			GLVector vNormal = vS.CrossProduct( ref vT );
			float fScale = 1f / vNormal.GetLengthSquare();
			GLVector vPlaneS = vT.CrossProduct( ref vNormal );
			GLVector vPlaneT = vNormal.CrossProduct( ref vS );

			SetTextureGenerationPlane( NativeMethods.GL_S, ref vPlaneS, fScale, ref v1 );
			SetTextureGenerationPlane( NativeMethods.GL_T, ref vPlaneT, fScale, ref v1 );
		}

		unsafe public void SetTextureGenerationPlanes( GLInternalVector* v1, GLInternalVector* v2, GLInternalVector* v3 )
		{
			GLVector vector1 = new GLVector( v1->x, v1->y, v1->z );
			GLVector vector2 = new GLVector( v2->x, v2->y, v2->z );
			GLVector vector3 = new GLVector( v3->x, v3->y, v3->z );
			SetTextureGenerationPlanes( ref vector1, ref vector2, ref vector3 );
		}

		unsafe protected void SetTextureGenerationPlane( uint nCoordinate, ref GLVector vPlane, float fScale, ref GLVector vOrigin )
		{
			int nMode = m_pDevice.TextureMapper.GetGLTextureMode();
			float* arrPlane = stackalloc float[ 4 ];
			arrPlane[ 0 ] = vPlane.x * fScale;
			arrPlane[ 1 ] = vPlane.y * fScale;
			arrPlane[ 2 ] = vPlane.z * fScale;
			arrPlane[ 3 ] = -vPlane.DotProduct( ref vOrigin ) * fScale;

			NativeMethods.glTexGeni( nCoordinate, NativeMethods.GL_TEXTURE_GEN_MODE, nMode );
			// A sphere map takes no plane.
			if( nMode == NativeMethods.GL_OBJECT_LINEAR )
				NativeMethods.glTexGenfv( nCoordinate, NativeMethods.GL_OBJECT_PLANE, arrPlane );
			else if( nMode == NativeMethods.GL_EYE_LINEAR )
				NativeMethods.glTexGenfv( nCoordinate, NativeMethods.GL_EYE_PLANE, arrPlane );
		}

		/// <summary>
		/// Builds the GL texture from the kept bitmap in the current context; the texture that was
		/// bound stays bound.
		/// </summary>
		unsafe public override void CreateGLResources()
		{
			int nBoundTexture;
			uint nTextureName;
			NativeMethods.glGetIntegerv( NativeMethods.GL_TEXTURE_BINDING_2D, &nBoundTexture );
			NativeMethods.glGenTextures( 1, &nTextureName );
			m_nTextureName = nTextureName;
			NativeMethods.glBindTexture( NativeMethods.GL_TEXTURE_2D, nTextureName );

			int nFilter = (int)( ( m_nInterpolationMode == InterpolationMode.NearestNeighbor ) ? NativeMethods.GL_NEAREST : NativeMethods.GL_LINEAR );
			int nWrap = (int)( m_bHasBorder ? NativeMethods.GL_CLAMP : NativeMethods.GL_REPEAT );
			NativeMethods.glTexParameteri( NativeMethods.GL_TEXTURE_2D, NativeMethods.GL_TEXTURE_MIN_FILTER, nFilter );
			NativeMethods.glTexParameteri( NativeMethods.GL_TEXTURE_2D, NativeMethods.GL_TEXTURE_MAG_FILTER, nFilter );
			NativeMethods.glTexParameteri( NativeMethods.GL_TEXTURE_2D, NativeMethods.GL_TEXTURE_WRAP_S, nWrap );
			NativeMethods.glTexParameteri( NativeMethods.GL_TEXTURE_2D, NativeMethods.GL_TEXTURE_WRAP_T, nWrap );

			// GL takes the bottom row first, so the rows are copied in reverse.
			BitmapData pData = m_pBitmap.LockBits( new Rectangle( Point.Empty, m_pBitmap.Size ), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb );
			byte[] arrPixels = new byte[ pData.Stride * pData.Height ];
			for( int nRow = 0; nRow < pData.Height; nRow++ )
				Marshal.Copy( pData.Scan0 + ( pData.Height - 1 - nRow ) * pData.Stride, arrPixels, nRow * pData.Stride, pData.Stride );
			fixed( byte* pPixels = arrPixels )
				NativeMethods.glTexImage2D( NativeMethods.GL_TEXTURE_2D, 0, (int)NativeMethods.GL_RGBA, pData.Width, pData.Height, m_bHasBorder ? 1 : 0,
					NativeMethods.GL_BGRA_EXT, NativeMethods.GL_UNSIGNED_BYTE, pPixels );
			m_pBitmap.UnlockBits( pData );

			NativeMethods.glBindTexture( NativeMethods.GL_TEXTURE_2D, (uint)nBoundTexture );
		}

		unsafe public override void ClearGLResources()
		{
			uint nTextureName = m_nTextureName;
			if( nTextureName != 0 )
			{
				NativeMethods.glDeleteTextures( 1, &nTextureName );
				m_nTextureName = 0;
			}
		}

		public override void Dispose()
		{
			base.Dispose();
			if( m_pBitmap != null )
			{
				m_pBitmap.Dispose();
				m_pBitmap = null;
			}
		}

		public Color BorderColor { get { return m_BorderColor; } }

		public bool HasBorder { get { return m_bHasBorder; } }
	}
}
