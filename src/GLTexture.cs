using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Xceed.Chart.GLCore
{
	/// <summary>
	/// An object that the device's collections share between their users by reference count.
	/// </summary>
	public class GLSharedObject : IDisposable
	{
		protected int m_nReferenceCount;

		public int ReferenceCount { get { return m_nReferenceCount; } }

		public void AddRef() { throw new NotImplementedException(); }

		public void Release() { throw new NotImplementedException(); }

		public virtual void ClearGLResources() { throw new NotImplementedException(); }

		public virtual void CreateGLResources() { throw new NotImplementedException(); }

		public virtual void Dispose() { throw new NotImplementedException(); }
	}

	/// <summary>
	/// A GL texture made from a bitmap.
	/// </summary>
	public class GLTexture : GLSharedObject
	{
		public GLTexture( GLDevice pDevice ) { throw new NotImplementedException(); }

		public void Activate() { throw new NotImplementedException(); }

		public void CreateFromBitmap( Bitmap pBitmap, bool bHasBorder, Color borderColor, InterpolationMode nInterpolationMode ) { throw new NotImplementedException(); }

		public void CreateFromRGBBitmap( Bitmap pBitmap, bool bHasBorder, Color transparentColor, bool bTransparent ) { throw new NotImplementedException(); }

		public void SetTextureGenerationPlanes( ref GLVector v1, ref GLVector v2, ref GLVector v3 ) { throw new NotImplementedException(); }

		unsafe public void SetTextureGenerationPlanes( GLInternalVector* v1, GLInternalVector* v2, GLInternalVector* v3 ) { throw new NotImplementedException(); }

		public Color BorderColor { get { throw new NotImplementedException(); } }

		public bool HasBorder { get { throw new NotImplementedException(); } }
	}
}
