using System;

namespace Xceed.Chart.GLCore
{
	/// <summary>
	/// Draws a connected polyline from an unmanaged vertex buffer; n vertices give n - 1 segments.
	/// </summary>
	public class GLLineStrip : GLPrimitive, System.IDisposable
	{
		public void Init( GLDevice pDevice, int nMaxVertices ) { throw new NotImplementedException(); }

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
			// Both passes draw the same vertices, so the count is reset only after the second
			// draw.
			if( m_pDevice.m_bRenderLinesOnTwoStages )
			{
				EnableLineColorPass();
				Module1.glVertexPointer( 3, Module1.GL_FLOAT, 0, m_pArrVertex );
				Module1.glDrawArrays( Module1.GL_LINE_STRIP, 0, m_nVertexCount );
				EnableLineDepthPass();
			}
			Module1.glVertexPointer( 3, Module1.GL_FLOAT, 0, m_pArrVertex );
			Module1.glDrawArrays( Module1.GL_LINE_STRIP, 0, m_nVertexCount );
			m_nVertexCount = 0;
		}
		
		unsafe protected void FreeUnmanagedResources()
		{
			if( m_pArrVertex != null )
			{
				Module1.delete_array( m_pArrVertex );
				m_pArrVertex = null;
			}
		}
	}
}
