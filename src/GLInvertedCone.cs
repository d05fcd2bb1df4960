/*
 * Draws an inverted cone and its base, split into pieces by LevelOfDetail. Without a texture, one
 * call draws both. With a texture, the cone and the base are drawn separately so that each can get
 * its own texture face.
 */
using System;
using System.ComponentModel;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GLCore
{
	public partial class GLInvertedCone : GLAxisParallelPrimitive
	{
		protected int m_nLevelOfDetail;

		public GLInvertedCone() : base()
		{
			this.m_nLevelOfDetail = 16;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override unsafe void Render()
		{
			if (this.m_pDevice.CurrentTexture == null)
			{
				this.DrawConeAndBase();
			}
			else
			{
				GLPrimitive.DisableTextureCoordinates(this.m_pArray);
				this.SetConeTextureFace();
				this.DrawCone();
				// Draws the cone before the base gets its own texture face.
				GLPrimitive.DiffuseMaterial(this.m_pArray);
				this.SetBaseTextureFace();
				this.DrawBase();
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
				// LevelOfDetail is kept in 1..85, so the pi-over-detail step never divides by
				// zero.
				if (value <= 0)
				{
					value = 1;
				}
				else if (value > 85)
				{
					value = 85;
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
