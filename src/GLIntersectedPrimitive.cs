namespace Xceed.Chart.GLCore;

public class GLIntersectedPrimitive : GLAxisParallelPrimitive
{
	public float m_fIntersectCoord1;

	public float m_fIntersectCoord2;

	public bool m_bInverted;

	/// <summary>
	/// Clips the intersect range to the bar's vertical extent and works out the half-widths in x
	/// and z at each end, treating the shape as tapering linearly over its height.
	/// </summary>
	protected unsafe void PrepareRenderInfo(GLIntersectedPrimitiveInfo* ri)
	{
		float fTop = this.Dimensions.y * 0.5f + this.Center.y;
		float fBottom = this.Center.y - this.Dimensions.y * 0.5f;
		float fMin;
		float fMax;
		if (this.m_fIntersectCoord1 < this.m_fIntersectCoord2)
		{
			fMin = this.m_fIntersectCoord1;
		}
		else
		{
			fMin = this.m_fIntersectCoord2;
		}
		if (this.m_fIntersectCoord1 > this.m_fIntersectCoord2)
		{
			fMax = this.m_fIntersectCoord1;
		}
		else
		{
			fMax = this.m_fIntersectCoord2;
		}
		// Keeps the range inside top and bottom even when both coordinates lie outside the bar.
		if (fMin > fTop)
		{
			fMin = fTop;
		}
		if (fMax < fBottom)
		{
			fMax = fBottom;
		}
		float fBegin = ((!(fMin > fBottom)) ? fBottom : fMin);
		((float*)ri)[0] = fBegin;
		float fEnd = ((!(fMax < fTop)) ? fTop : fMax);
		((float*)ri)[1] = fEnd;
		// A zero height would divide by zero below, so the full half-size goes to one end and zero
		// to the other.
		if (this.Dimensions.y == 0f)
		{
			if (this.m_bInverted)
			{
				((float*)ri)[2] = this.Dimensions.x * 0.5f;
				((float*)ri)[3] = this.Dimensions.z * 0.5f;
				((float*)ri)[4] = 0f;
				((float*)ri)[5] = 0f;
			}
			else
			{
				((float*)ri)[2] = 0f;
				((float*)ri)[3] = 0f;
				((float*)ri)[4] = this.Dimensions.x * 0.5f;
				((float*)ri)[5] = this.Dimensions.z * 0.5f;
			}
		}
		else
		{
			// Half-width per unit of height, e.g. x 4 and height 2 give 1, so a point 1 unit along
			// has half-width 1.
			float fXRatio = this.Dimensions.x / (this.Dimensions.y * 2f);
			float fZRatio = this.Dimensions.z / (this.Dimensions.y * 2f);
			if (this.m_bInverted)
			{
				float fDistance = fEnd - fBottom;
				((float*)ri)[2] = fDistance * fXRatio;
				((float*)ri)[3] = fDistance * fZRatio;
				fDistance = fBegin - fBottom;
				((float*)ri)[4] = fDistance * fXRatio;
				((float*)ri)[5] = fDistance * fZRatio;
			}
			else
			{
				float fDistance = fTop - fEnd;
				((float*)ri)[2] = fDistance * fXRatio;
				((float*)ri)[3] = fDistance * fZRatio;
				fDistance = fTop - fBegin;
				((float*)ri)[4] = fDistance * fXRatio;
				((float*)ri)[5] = fDistance * fZRatio;
			}
		}
	}
}
