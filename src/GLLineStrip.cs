/*
 * Queues the points of one polyline in a native vertex buffer and draws them with glDrawArrays as
 * GL_LINE_STRIP. Init must run before AddVertex. RenderBorder draws the queued points, in two
 * passes when the device asks for it, and empties the buffer; Dispose frees the buffer.
 */
using System;

namespace Xceed.Chart.GLCore
{
	public class GLLineStrip : GLPrimitive, System.IDisposable
	{
		/// <summary>
		/// Makes room for nMaxVertices vertices; the strip starts empty.
		/// </summary>
		unsafe public void Init( GLDevice pDevice, int nMaxVertices )
		{
			Init( pDevice );
			m_nMaxVertices = nMaxVertices;
			m_nVertexCount = 0;
			m_pArrVertex = (GLInternalVector*)NativeMethods.new_array( (uint)( nMaxVertices * sizeof( GLInternalVector ) ) );
		}

		unsafe protected GLInternalVector* m_pArrVertex;
		protected int m_nVertexCount;
		protected int m_nMaxVertices;

		unsafe public GLLineStrip()
		{
			m_pArrVertex = null;
		}
		public virtual void Dispose()
		{
			System.GC.SuppressFinalize( this );
			FreeUnmanagedResources();
		}
		unsafe public override void RenderBorder()
		{
			// Two-stage mode draws the strip in the color pass, then switches to the depth pass
			// for the draw below.
			if( m_pDevice.m_bRenderLinesOnTwoStages )
			{
				EnableLineColorPass();
				NativeMethods.glVertexPointer( 3, NativeMethods.GL_FLOAT, 0, m_pArrVertex );
				NativeMethods.glDrawArrays( NativeMethods.GL_LINE_STRIP, 0, m_nVertexCount );
				EnableLineDepthPass();
			}
			NativeMethods.glVertexPointer( 3, NativeMethods.GL_FLOAT, 0, m_pArrVertex );
			NativeMethods.glDrawArrays( NativeMethods.GL_LINE_STRIP, 0, m_nVertexCount );
			m_nVertexCount = 0;
		}
		
		/// <summary>
		/// Adds the next point of the polyline. A full buffer is drawn first and starts again from
		/// its last point, so the line stays connected.
		/// </summary>
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		unsafe public void AddVertex( float x, float y, float z )
		{
			if( m_nVertexCount == m_nMaxVertices )
			{
				// RenderBorder resets the count, so the last point is saved first. With room for
				// 4, the fifth point draws points 0 to 3, and the buffer then holds the old point
				// 3 at index 0 and the new point at index 1.
				GLInternalVector vLast = m_pArrVertex[m_nVertexCount - 1];
				RenderBorder();
				m_pArrVertex[0] = vLast;
				m_nVertexCount = 1;
			}
			GLInternalVector* pVertex = m_pArrVertex + m_nVertexCount;
			pVertex->x = x; pVertex->y = y; pVertex->z = z;
			m_nVertexCount++;
		}
		
		unsafe protected void FreeUnmanagedResources()
		{
			if( m_pArrVertex != null )
			{
				NativeMethods.delete_array( m_pArrVertex );
				m_pArrVertex = null;
			}
		}
	}
}
