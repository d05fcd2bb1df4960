/*
 * Thin wrappers over immediate-mode glBegin, glEnd and glColor4f. BeginLines is the only instance
 * method, since it reads the device's two-stage flag before starting GL_LINES. Color scales 0–255
 * channels to 0–1, so 255 becomes 1.0 and 128 about 0.502.
 */
namespace Xceed.Chart.GLCore
{
	/// <summary>
	/// Summary description for GLSurfacePolygon.
	/// </summary>
	public class GLSurfacePolygon : GLPrimitive
	{
		public GLSurfacePolygon()
		{
		}
		public void BeginLines()
		{
			if( m_pDevice.m_bRenderLinesOnTwoStages )
				EnableColorAndDepth();
			NativeMethods.glBegin( NativeMethods.GL_LINES );
		}
		public static void BeginTriangles()
		{
			NativeMethods.glBegin( NativeMethods.GL_TRIANGLES );
		}
		public static void BeginFan()
		{
			NativeMethods.glBegin( NativeMethods.GL_TRIANGLE_FAN );
		}
		public static void End()
		{
			NativeMethods.glEnd();
		}
		public static void Color( System.Drawing.Color c, float fAlpha )
		{
			NativeMethods.glColor4f( c.R / 255.0f, c.G / 255.0f, c.B / 255.0f, fAlpha );
		}
		public static void Color( System.Drawing.Color c )
		{
			NativeMethods.glColor4f( c.R / 255.0f, c.G / 255.0f, c.B / 255.0f, c.A / 255.0f );
		}
	}
}
