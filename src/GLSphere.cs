using System;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GLCore
{
	public class GLSphere : GLAxisParallelPrimitive, IDisposable
	{
		/// <summary>
		/// Keeps the level of detail. The sphere has no drawing of its own, so no vertex array is built.
		/// </summary>
		public void Init( GLDevice pDevice, int nLevelOfDetail )
		{
			Init( pDevice );
			m_nLevelOfDetail = nLevelOfDetail;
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
				Module1.delete_array((void*) m_pArrVertex);
				m_pArrVertex = null; 
			}
		}
	}
}
