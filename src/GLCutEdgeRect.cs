using Xceed.Chart.Utilities;

namespace Xceed.Chart.GLCore
{
	public class GLCutEdgeRect : GLAxisParallelPrimitive
	{
		protected float m_fEdgePercent;

		public GLCutEdgeRect()
		{
			this.m_fEdgePercent = 25f;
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
		/// Edge length is EdgePercent/50 of the smaller half-side, capped at that half-side. For
		/// 10x4 at 25%: 25 * 2 * 0.02 = 1. From 50% up the cut reaches the full half-side.
		/// </summary>
		protected float CalcEdgeSize()
		{
			float num;
			float num2;
			float num3 = this.Dimensions.x * 0.5f;
			num2 = this.Dimensions.y * 0.5f;
			// When both sides are equal, the else branch uses the half-width.
			if (num3 > num2)
			{
				num = this.m_fEdgePercent * num2 * 0.02f;
				if (num > num2)
				{
					num = num2;
				}
			}
			else
			{
				num = this.m_fEdgePercent * num3 * 0.02f;
				if (num > num3)
				{
					num = num3;
				}
			}
			return num;
		}
	}
}
