using System;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GLCore
{
	public class GLIntersectedCone : GLIntersectedPrimitive
	{
		protected int m_nLevelOfDetail;

		public GLIntersectedCone() 
		{
			// Clamped to 1..170 by the setter below. Step angle is PI / LevelOfDetail.
			this.m_nLevelOfDetail = 17;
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
			return (float)Math.PI / (float)this.m_nLevelOfDetail;
		}
	}
}
