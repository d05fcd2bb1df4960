/*
 * Batches line segments in a native vertex buffer and draws them with glDrawArrays as GL_LINES.
 * Init must run before AddLine, which copies two vertices per line into the buffer and flushes
 * through RenderBorder when the buffer is full. RenderBorder draws whatever is queued and empties
 * the batch, and Dispose releases the buffer.
 */
using System;

namespace Xceed.Chart.GLCore
{
	public class GLLineArray : GLPrimitive, System.IDisposable
	{
		/// <summary>
		/// Makes room for nMaxLines lines (two vertices each); the batch starts empty.
		/// </summary>
		unsafe public void Init( GLDevice pDevice, int nMaxLines )
		{
			Init( pDevice );
			m_nMaxLines = nMaxLines;
			m_nLinesCount = 0;
			// Two vertices per line: nMaxLines 100 gives room for 200 vertices.
			m_pArrVertex = (GLInternalVector*)NativeMethods.new_array( (uint)( nMaxLines * 2 * sizeof( GLInternalVector ) ) );
		}

		unsafe protected GLInternalVector* m_pArrVertex;
		protected int m_nLinesCount;
		protected int m_nMaxLines;

		unsafe public GLLineArray()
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
			// GL_LINES takes vertex pairs, so 3 queued lines draw 6 vertices.
			int	nElements = m_nLinesCount << 1;
			// In two-stage mode the lines are drawn once in the color pass, then the depth pass is
			// enabled and the draw below repeats them.
			if( m_pDevice.m_bRenderLinesOnTwoStages )
			{
				EnableLineColorPass();
				NativeMethods.glVertexPointer( 3, NativeMethods.GL_FLOAT, 0, m_pArrVertex );
				NativeMethods.glDrawArrays( NativeMethods.GL_LINES, 0, nElements );
				EnableLineDepthPass();
			}

			NativeMethods.glVertexPointer( 3, NativeMethods.GL_FLOAT, 0, m_pArrVertex );
			NativeMethods.glDrawArrays( NativeMethods.GL_LINES, 0, nElements );
			// Resetting the count lets RenderBorder double as the flush that AddLine uses when the
			// buffer is full.
			m_nLinesCount = 0;
		}
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		unsafe public void AddLine( float x1, float y1, float z1, float x2, float y2, float z2 )
		{
			// A full buffer is drawn and emptied first, so the 101st line of a 100-line batch
			// lands in slot 0.
			if( m_nLinesCount == m_nMaxLines )
				RenderBorder();

			GLInternalVector* pCurrentVertex = ( GLInternalVector* )
				( ( byte* )m_pArrVertex + m_nLinesCount * sizeof( GLInternalVector ) * 2 );

			pCurrentVertex->x = x1; pCurrentVertex->y = y1; pCurrentVertex->z = z1; pCurrentVertex++;
			pCurrentVertex->x = x2; pCurrentVertex->y = y2; pCurrentVertex->z = z2; pCurrentVertex++;
			m_nLinesCount++;
		}
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		unsafe public void AddLine( ref GLVector v1, ref GLVector v2 )
		{
			if( m_nLinesCount == m_nMaxLines )
				RenderBorder();

			GLInternalVector* pCurrentVertex = ( GLInternalVector* )
				( ( byte* )m_pArrVertex + m_nLinesCount * sizeof( GLInternalVector ) * 2 );

			pCurrentVertex->x = v1.x; pCurrentVertex->y = v1.y; pCurrentVertex->z = v1.z; pCurrentVertex++;
			pCurrentVertex->x = v2.x; pCurrentVertex->y = v2.y; pCurrentVertex->z = v2.z; pCurrentVertex++;
			m_nLinesCount++;
		}
		unsafe protected void FreeUnmanagedResources()
		{
			// The null check makes a second Dispose, or one without Init, do nothing.
			if( m_pArrVertex != null )
			{
				NativeMethods.delete_array( m_pArrVertex );
				m_pArrVertex = null;
			}
		}
	}
}
