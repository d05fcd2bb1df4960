/*
 * Draws the part of a cone that lies inside an intersected range, as a frustum side plus flat
 * caps. Render gets the range ends and the half sizes of the two rings from PrepareRenderInfo. It
 * builds a center and a height that span that range. It then appends the frustum and each valid
 * cap to the vertex array, setting texture faces only when a texture is current.
 */
using System;
using System.ComponentModel;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GLCore
{
	public class GLIntersectedCone : GLIntersectedPrimitive
	{
		protected int m_nLevelOfDetail;

		public GLIntersectedCone() 
		{
			this.m_nLevelOfDetail = 17;
		}
		/// <summary>
		/// The side of the cone between the range's begin and end, as a frustum whose rings have the
		/// half sizes PrepareRenderInfo gives (in scales of the cone's base), and a cap at each end
		/// that is not a tip.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override unsafe void Render()
		{
			GLIntersectedPrimitiveInfo ri;
			this.PrepareRenderInfo(&ri);
			float fIncrementAngle = this.GetIncrementAngleFromLOD();
			GLVector vCenter = new GLVector(this.Center.x, (ri.begin + ri.end) * 0.5f, this.Center.z);
			GLVector vDimensions = new GLVector(this.Dimensions.x, ri.end - ri.begin, this.Dimensions.z);
			bool bTexture = this.m_pDevice.CurrentTexture != null;
			if (bTexture)
			{
				GLPrimitive.DisableTextureCoordinates(this.m_pArray);
				this.SetSideTextureFace();
			}
			float fBaseHalfX = this.Dimensions.x * 0.5f;
			// Each ring scale is a ring's half width divided by the base half width. For example,
			// a base 2 wide with halfX2 of 0.5 gives a scale of 0.5 for the first ring argument.
			NativeMethods.VertexArrayAppendFrustum(this.m_pArray, ref vCenter, ref vDimensions, ri.halfX2 / fBaseHalfX, ri.halfX1 / fBaseHalfX, fIncrementAngle);
			if (NativeMethods.PrimitiveInfoFirstValid(&ri))
			{
				if (bTexture)
				{
					this.SetCapTextureFace(ri.end);
				}
				// The cap at ri.end takes the first ring's half sizes, doubled into full widths,
				// with zero height.
				vDimensions = new GLVector(ri.halfX1 * 2f, 0f, ri.halfZ1 * 2f);
				NativeMethods.VertexArrayAppendDisc(this.m_pArray, ref vCenter, ref vDimensions, ri.end, true, fIncrementAngle);
			}
			if (NativeMethods.PrimitiveInfoSecondValid(&ri))
			{
				if (bTexture)
				{
					this.SetCapTextureFace(ri.begin);
				}
				// The cap at ri.begin takes the second ring's half sizes in the same way.
				vDimensions = new GLVector(ri.halfX2 * 2f, 0f, ri.halfZ2 * 2f);
				NativeMethods.VertexArrayAppendDisc(this.m_pArray, ref vCenter, ref vDimensions, ri.begin, false, fIncrementAngle);
			}
		}
		public int LevelOfDetail
		{
			get
			{
				return this.m_nLevelOfDetail;
			}
			set
			{
				if (value <= 0)
				{
					value = 1;
				}
				else if (value > 170)
				{
					value = 170;
				}
				this.m_nLevelOfDetail = value;
			}
		}
		protected float GetIncrementAngleFromLOD()
		{
			return (float)Math.PI / this.m_nLevelOfDetail;
		}
	}
}
