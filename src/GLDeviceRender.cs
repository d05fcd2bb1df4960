using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Xceed.Chart.GLCore
{
	public partial class GLDevice
	{
		unsafe protected void InitDeviceParams()
		{
			int nValue;

			NativeMethods.glGetIntegerv( NativeMethods.GL_MAX_TEXTURE_SIZE, &nValue );
			m_nMaxTextureSize = nValue;
			NativeMethods.glGetIntegerv( NativeMethods.GL_MAX_LIGHTS, &nValue );
			m_nMaxLightsCount = nValue;
		}

		/// <summary>
		/// With jittering (image mode only, so selection colours stay exact) the scene is drawn
		/// JitteringSteps times, each shifted by a jitter offset on a circle whose diameter is
		/// JitteringDeviation pixels, and the passes are averaged in the accumulation buffer.
		/// </summary>
		public void Render()
		{
			try
			{
				this.SelectContext( true );

				Size szSurface = m_pRenderSurface.SurfaceDimensions;
				m_pRenderSurface.SetViewport( 0, 0, szSurface.Width, szSurface.Height );

				if( m_bEnableJittering && m_nRenderMode == GLRenderMode.rmImage )
				{
					NativeMethods.glClear( NativeMethods.GL_ACCUM_BUFFER_BIT );

					for( int nStep = 0; nStep < m_nJitteringSteps; nStep++ )
					{
						double dAngle = 2.0 * Math.PI * nStep / m_nJitteringSteps;
						m_fJitterOffsetX = (float)( Math.Cos( dAngle ) * m_fJitteringDeviation * 0.5 );
						m_fJitterOffsetY = (float)( Math.Sin( dAngle ) * m_fJitteringDeviation * 0.5 );

						InnerRender();
						NativeMethods.glAccum( NativeMethods.GL_ACCUM, 1.0f / m_nJitteringSteps );
					}

					NativeMethods.glAccum( NativeMethods.GL_RETURN, 1.0f );
					m_fJitterOffsetX = 0f;
					m_fJitterOffsetY = 0f;
				}
				else
					InnerRender();
			}
			finally
			{
				this.SelectContext( false );
			}
		}

		/// <summary>
		/// The bitmap surface's pixels are the whole bitmap, or a portion of it when the surface was
		/// made smaller (see GetMaxBitmapSize); portions are rendered left to right, top to bottom,
		/// by moving the surface's viewport offsets, and each is copied into its place.
		/// </summary>
		unsafe protected void RenderLargeBitmap( Bitmap pBitmap )
		{
			GLBitmapRenderSurface pSurface = (GLBitmapRenderSurface)m_pRenderSurface;
			Size szPortion = pSurface.BitmapDimensions;
			BitmapData pBitmapData = pBitmap.LockBits( new Rectangle( 0, 0, pBitmap.Width, pBitmap.Height ), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb );

			try
			{
				for( int nTop = 0; nTop < pBitmap.Height; nTop += szPortion.Height )
				{
					for( int nLeft = 0; nLeft < pBitmap.Width; nLeft += szPortion.Width )
					{
						// GL counts rows from the bottom: the portion's lowest row is moved to row 0.
						pSurface.ViewportOffsetX = -nLeft;
						pSurface.ViewportOffsetY = nTop + szPortion.Height - pBitmap.Height;
						Render();
						pSurface.CopyPixels( pBitmapData, nLeft, nTop );
					}
				}
			}
			finally
			{
				pSurface.ViewportOffsetX = 0;
				pSurface.ViewportOffsetY = 0;
				pBitmap.UnlockBits( pBitmapData );
			}
		}

		/// <summary>
		/// The largest bitmap drawn in one pass when RenderLargeBitmapsOnPortions is set: the screen
		/// with MaxBitmapSizeEqualsScreen, else MaxBitmapWidth by MaxBitmapHeight.
		/// </summary>
		unsafe internal Size GetMaxBitmapSize()
		{
			if( !m_bMaxBitmapSizeEqualsScreen )
				return new Size( m_nMaxBitmapWidth, m_nMaxBitmapHeight );

			HDC__* hScreenDC = NativeMethods.GetDC( null );
			// Indexes 8 and 10 are HORZRES and VERTRES, the screen's size in pixels.
			Size szScreen = new Size( NativeMethods.GetDeviceCaps( hScreenDC, 8 ), NativeMethods.GetDeviceCaps( hScreenDC, 10 ) );
			NativeMethods.ReleaseDC( null, hScreenDC );
			return szScreen;
		}
	}

	public partial class GLCamera
	{
		/// <summary>
		/// Projects through the stored matrices to pixels from the viewport's top-left corner, Y
		/// growing downward.
		/// </summary>
		unsafe public void ProjectFloat( ref GLVector vIn, ref GLVector vOut )
		{
			double dX, dY, dZ;

			fixed( double* pModel = m_StoredModelMatrix.m, pProjection = m_StoredProjectionMatrix.m )
			fixed( int* pViewport = m_StoredViewport.v )
			{
				NativeMethods.gluProject( vIn.x, vIn.y, vIn.z, pModel, pProjection, pViewport, &dX, &dY, &dZ );
				vOut.x = (float)( dX - pViewport[0] );
				vOut.y = (float)( pViewport[3] - ( dY - pViewport[1] ) );
				vOut.z = (float)dZ;
			}
		}

		public void ProjectInt( ref GLVector vIn, ref GLVector vOut )
		{
			ProjectFloat( ref vIn, ref vOut );
			vOut.x = (float)Math.Round( vOut.x );
			vOut.y = (float)Math.Round( vOut.y );
		}

		unsafe protected void StoreProjectionInternal()
		{
			fixed( double* pModel = m_StoredModelMatrix.m, pProjection = m_StoredProjectionMatrix.m )
			fixed( int* pViewport = m_StoredViewport.v )
			{
				NativeMethods.glGetDoublev( NativeMethods.GL_MODELVIEW_MATRIX, pModel );
				NativeMethods.glGetDoublev( NativeMethods.GL_PROJECTION_MATRIX, pProjection );
				NativeMethods.glGetIntegerv( NativeMethods.GL_VIEWPORT, pViewport );
			}
		}

		/// <summary>
		/// With the fit or stretch strategy the scene's bound cube is measured at unit scale, scaled
		/// to the view inside the margins and moved to the margins' centre; zoom applies on top.
		/// </summary>
		unsafe protected void InternalActivate( bool bEnableJittering )
		{
			Size szSurface = m_pDevice.RenderSurface.SurfaceDimensions;
			m_fSurfaceWidth = szSurface.Width;
			m_fSurfaceHeight = szSurface.Height;
			SetViewport();

			float fScaleX = 1.0F;
			float fScaleY = 1.0F;
			Point ptOffsetInPixels = new Point( 0, 0 );

			if( m_nMarginFitStrategy != MarginFitStrategy.None && m_nProjectionType != GLProjectionType.OrthogonalViewport )
			{
				GLBoundCube pBoundCube = new GLBoundCube();
				pBoundCube.m_arrSceneCube = new GLVector[ 8 ];
				pBoundCube.ConstructBoundCube( m_pSceneDimensionsCallback.GetSceneDimensions(), m_pSceneDimensionsCallback.GetSceneOffset() );

				ApplyProjection( false, ptOffsetInPixels, 1.0F, 1.0F, true );
				StoreProjectionInternal();
				RectangleF rCube = pBoundCube.GetCubeBoundRectangle( this );
				Size szBoundCubeSize = new Size( (int)rCube.Width, (int)rCube.Height );

				if( m_nMarginFitStrategy == MarginFitStrategy.Fit )
				{
					ApplyFitStrategy( CalculateCameraViewSize(), szBoundCubeSize, &fScaleX );
					fScaleY = fScaleX;
				}
				else
					ApplyStretchStrategy( CalculateCameraViewSize(), szBoundCubeSize, &fScaleX, &fScaleY );

				ptOffsetInPixels = GetOffsetInPixels( fScaleX, fScaleY, pBoundCube );
			}

			ApplyProjection( bEnableJittering, ptOffsetInPixels, fScaleX, fScaleY, false );
			StoreProjectionInternal();
		}
	}

	public unsafe partial struct GLVertexArray
	{
		public void Init( int nSize )
		{
			fixed( GLVertexArray* pThis = &this )
				NativeMethods.VertexArrayConstruct( pThis );

			vertices = (GLInternalVector*)NativeMethods.new_array( (uint)( nSize * sizeof( GLInternalVector ) ) );
			normals = (GLInternalVector*)NativeMethods.new_array( (uint)( nSize * sizeof( GLInternalVector ) ) );
			texcoords = (GLInternal2DVector*)NativeMethods.new_array( (uint)( nSize * sizeof( GLInternal2DVector ) ) );
			capacity = nSize;
		}

		public void Flush()
		{
			fixed( GLVertexArray* pThis = &this )
				NativeMethods.VertexArrayFlush( pThis );
		}

		public void Free()
		{
			fixed( GLVertexArray* pThis = &this )
				NativeMethods.VertexArrayFree( pThis );
		}
	}

	public unsafe partial struct GLMatrix
	{
		/// <summary>
		/// Makes this (uninitialised) memory a zeroed nWidth x nHeight matrix and returns it.
		/// </summary>
		public GLMatrix* AllocateGLMatrix( int nWidth, int nHeight )
		{
			fixed( GLMatrix* pThis = &this )
			{
				NativeMethods.MatrixInitialize( pThis );
				NativeMethods.MatrixResize( pThis, nWidth, nHeight );
				return pThis;
			}
		}

		public void ZeroMatrix()
		{
			fixed( GLMatrix* pThis = &this )
				NativeMethods.MatrixClear( pThis );
		}

		/// <summary>
		/// The data is kept column after column, as glMultMatrixf reads it.
		/// </summary>
		public void SetElement( int nRow, int nColumn, float fValue )
		{
			data[ nColumn * height + nRow ] = fValue;
		}

		public float* GetMatrix()
		{
			fixed( GLMatrix* pThis = &this )
				return NativeMethods.MatrixData( pThis );
		}
	}
}
