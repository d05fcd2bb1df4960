using System;
using System.ComponentModel;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GLCore
{
	public class GLSphere : GLAxisParallelPrimitive, IDisposable
	{
		/// <summary>
		/// Keeps the level of detail.
		/// </summary>
		public void Init( GLDevice pDevice, int nLevelOfDetail )
		{
			Init( pDevice );
			m_nLevelOfDetail = nLevelOfDetail;
		}

		/// <summary>
		/// The ellipsoid in Center with Dimensions, in slices around the y axis and stacks from the
		/// top down. Each level of detail halves the quarter turn, as subdividing an octahedron's
		/// faces would: the device's 4 gives steps of pi/32.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		unsafe public override void Render()
		{
			GLSphereSegment segment;
			NativeMethods.VectorFromGLVector( &segment.center, ref Center );
			NativeMethods.VectorSet( &segment.radius, Dimensions.x * 0.5f, Dimensions.y * 0.5f, Dimensions.z * 0.5f );
			NativeMethods.SphereSegmentSetSliceRange( &segment, 0f, 2f * (float)Math.PI );
			NativeMethods.SphereSegmentSetStackRange( &segment, 0f, (float)Math.PI );
			if( m_pDevice.CurrentTexture != null )
				SetSideTextureFace();
			NativeMethods.SphereSegmentRenderSlices( &segment, (float)Math.PI / ( 2 << m_nLevelOfDetail ) );
		}

		unsafe protected GLInternalVector* m_pArrVertex;
		protected int         m_nVertexCount;
		protected int         m_nLevelOfDetail;

		unsafe public GLSphere()
		{ 
			// No vertex array exists until one is built, so Dispose does nothing before that.
			this.m_nLevelOfDetail = 0;
			this.m_nVertexCount   = 0;
			this.m_pArrVertex     = null;
		}

		virtual public void Dispose()
		{		
			// Finalization is suppressed before the array is freed.
			System.GC.SuppressFinalize(this);
			FreeUnmanagedResources();
		}
		unsafe protected void FreeUnmanagedResources()
		{
			// The pointer is cleared after destroying it, so a repeated Dispose does not free the
			// array twice.
			if(this.m_pArrVertex != null)
			{
				NativeMethods.delete_array(m_pArrVertex);
				m_pArrVertex = null; 
			}
		}
	}
}
