/*
 * Draws a flat octagon: an axis-parallel rectangle facing +z whose four corners are cut off by the
 * same length. That length comes from EdgePercent and the shorter side. Render asks CalcEdgeSize
 * for the length and then sends the eight corner points as one triangle fan. It sets a texture
 * face first only when the device has a current texture.
 */
using System.ComponentModel;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GLCore
{
	public class GLCutEdgeRect : GLAxisParallelPrimitive
	{
		/// <summary>
		/// Percent of the shorter full side that is cut from each corner; the constructor starts it
		/// at 25.
		/// </summary>
		protected float m_fEdgePercent;

		public GLCutEdgeRect()
		{
			this.m_fEdgePercent = 25f;
		}
		/// <summary>
		/// The rectangle of Dimensions.x by Dimensions.y around Center, facing +z, with each corner
		/// cut by CalcEdgeSize, as one polygon counter-clockwise from the left end of the bottom.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void Render()
		{
			float fEdge = this.CalcEdgeSize();
			float x0 = this.Center.x - this.Dimensions.x * 0.5f;
			float x1 = this.Center.x + this.Dimensions.x * 0.5f;
			float y0 = this.Center.y - this.Dimensions.y * 0.5f;
			float y1 = this.Center.y + this.Dimensions.y * 0.5f;
			float z = this.Center.z;
			if (this.m_pDevice.CurrentTexture != null)
			{
				this.SetSideTextureFace();
			}
			NativeMethods.glBegin(NativeMethods.GL_TRIANGLE_FAN);
			NativeMethods.glNormal3f(0f, 0f, 1f);
			NativeMethods.glVertex3f(x0 + fEdge, y0, z);
			NativeMethods.glVertex3f(x1 - fEdge, y0, z);
			NativeMethods.glVertex3f(x1, y0 + fEdge, z);
			NativeMethods.glVertex3f(x1, y1 - fEdge, z);
			NativeMethods.glVertex3f(x1 - fEdge, y1, z);
			NativeMethods.glVertex3f(x0 + fEdge, y1, z);
			NativeMethods.glVertex3f(x0, y1 - fEdge, z);
			NativeMethods.glVertex3f(x0, y0 + fEdge, z);
			NativeMethods.glEnd();
		}
		public float EdgePercent
		{
			get
			{
				return this.m_fEdgePercent;
			}
			set
			{
				this.m_fEdgePercent = value;
			}
		}
		/// <summary>
		/// Returns EdgePercent percent of the shorter full side (percent × half side × 0.02),
		/// capped at that half side so that two cuts on the same side can at most meet. Example:
		/// Dimensions 4 by 2 at 25 percent gives 25 × 1 × 0.02 = 0.5; at 60 percent it gives 1.2,
		/// which is capped to 1. Equal sides take the width branch, which gives the same result.
		/// </summary>
		protected float CalcEdgeSize()
		{
			float fEdge;
			float fHalfWidth = this.Dimensions.x * 0.5f;
			float fHalfHeight = this.Dimensions.y * 0.5f;
			if (fHalfWidth > fHalfHeight)
			{
				fEdge = this.m_fEdgePercent * fHalfHeight * 0.02f;
				if (fEdge > fHalfHeight)
				{
					fEdge = fHalfHeight;
				}
			}
			else
			{
				fEdge = this.m_fEdgePercent * fHalfWidth * 0.02f;
				if (fEdge > fHalfWidth)
				{
					fEdge = fHalfWidth;
				}
			}
			return fEdge;
		}
	}
}
