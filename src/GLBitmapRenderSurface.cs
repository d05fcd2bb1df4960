using System;

namespace Xceed.Chart.GLCore
{
	/// <summary>
	/// A render surface that draws into a bitmap in memory.
	/// </summary>
	public class GLBitmapRenderSurface : GLRenderSurface
	{
		public GLBitmapRenderSurface( GLDevice pDevice ) : base( pDevice )
		{
			throw new NotImplementedException();
		}
	}

	public class GLUtils
	{
		public static float Degree2Rad( float fDegrees ) { throw new NotImplementedException(); }
	}
}
