/*
 * Draws a cylinder as a tube with optional end caps, plus its wire border, split into pieces by
 * LevelOfDetail. Render sets a texture face before the tube, and again before the caps, only when
 * the device has a current texture. The caps are skipped when m_bDrawTaps is false.
 */
using System;
using System.ComponentModel;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GLCore
{
	public partial class GLCylinder : GLAxisParallelPrimitive
	{
		public bool m_bDrawTaps;
		protected int m_nLevelOfDetail;

		public GLCylinder() : base()
		{
			this.m_nLevelOfDetail = 16;
			this.m_bDrawTaps = true;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override unsafe void Render()
		{
			if (this.m_pDevice.CurrentTexture == null)
			{
				GLPrimitive.DisableTextureCoordinates(this.m_pArray);
				this.DrawTube();
				if (this.m_bDrawTaps)
				{
					this.DrawTaps();
				}
			}
			else
			{
				GLPrimitive.DisableTextureCoordinates(this.m_pArray);
				this.SetTubeTextureFace();
				this.DrawTube();
				if (this.m_bDrawTaps)
				{
					this.SetTapsTextureFace();
					this.DrawTaps();
				}
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void RenderBorder()
		{
			float fIncrementAngle = this.GetIncrementAngleFromLOD();
			// In two-stage mode the wires are drawn twice: once under the color pass, then again
			// after the depth pass is enabled.
			if (this.m_pDevice.m_bRenderLinesOnTwoStages)
			{
				GLPrimitive.EnableLineColorPass();
				this.WireBorders(fIncrementAngle);
				GLPrimitive.EnableLineDepthPass();
			}
			this.WireBorders(fIncrementAngle);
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
				else if (value > 255)
				{
					value = 255;
				}
				this.m_nLevelOfDetail = value;
			}
		}
		/// <summary>
		/// The angle step is pi divided by the level of detail, so the default 16 gives pi/16 and a
		/// full turn takes 32 steps. LevelOfDetail keeps the divisor in 1..255, so this never
		/// divides by zero.
		/// </summary>
		protected float GetIncrementAngleFromLOD()
		{
			return (float)Math.PI / this.m_nLevelOfDetail;
		}
	}
}
