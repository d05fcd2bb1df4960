using System;
using System.Drawing;

namespace Xceed.Chart.GLCore
{
	public partial class GLDevice
	{
		protected void InitDeviceParams() { throw new NotImplementedException(); }

		public void Render() { throw new NotImplementedException(); }

		protected void RenderLargeBitmap( Bitmap pBitmap ) { throw new NotImplementedException(); }
	}

	public partial class GLCamera
	{
		public void ProjectFloat( ref GLVector vIn, ref GLVector vOut ) { throw new NotImplementedException(); }

		public void ProjectInt( ref GLVector vIn, ref GLVector vOut ) { throw new NotImplementedException(); }

		protected void StoreProjectionInternal() { throw new NotImplementedException(); }

		protected void InternalActivate( bool bEnableJittering ) { throw new NotImplementedException(); }
	}

	public unsafe partial struct GLVertexArray
	{
		public void Init( int nSize ) { throw new NotImplementedException(); }

		public void Flush() { throw new NotImplementedException(); }

		public void Free() { throw new NotImplementedException(); }
	}

	public unsafe partial struct GLMatrix
	{
		public GLMatrix* AllocateGLMatrix( int nWidth, int nHeight ) { throw new NotImplementedException(); }

		public void ZeroMatrix() { throw new NotImplementedException(); }

		public void SetElement( int nRow, int nColumn, float fValue ) { throw new NotImplementedException(); }

		public float* GetMatrix() { throw new NotImplementedException(); }
	}
}
