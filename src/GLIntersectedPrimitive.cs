/*
 * Works out the part of a tapering primitive's height that lies between two cut coordinates, and
 * its half-sizes at both ends of that part, for drawing the slice.
 */
namespace Xceed.Chart.GLCore;

public class GLIntersectedPrimitive : GLAxisParallelPrimitive
{
	public float m_fIntersectCoord1;

	public float m_fIntersectCoord2;

	public bool m_bInverted;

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
		// The cut span is clipped to the primitive's vertical extent; cuts lying wholly above or
		// below collapse to the top or the bottom.
		if (fMin > fTop)
		{
			fMin = fTop;
		}
		if (fMax < fBottom)
		{
			fMax = fBottom;
		}
		float fBegin = (fMin > fBottom) ? fMin : fBottom;
		ri->begin = fBegin;
		float fEnd = (fMax < fTop) ? fMax : fTop;
		ri->end = fEnd;
		if (this.Dimensions.y == 0f)
		{
			if (this.m_bInverted)
			{
				ri->halfX1 = this.Dimensions.x * 0.5f;
				ri->halfZ1 = this.Dimensions.z * 0.5f;
				ri->halfX2 = 0f;
				ri->halfZ2 = 0f;
			}
			else
			{
				ri->halfX1 = 0f;
				ri->halfZ1 = 0f;
				ri->halfX2 = this.Dimensions.x * 0.5f;
				ri->halfZ2 = this.Dimensions.z * 0.5f;
			}
		}
		else
		{
			// The half-size shrinks linearly to zero at the top, or at the bottom when inverted.
			// For example, with center y 0, height 10, width 4 and cuts at 2 and -8: begin is -5,
			// end is 2, halfX1 = (5 - 2) * 0.2 = 0.6 at end, and halfX2 = 10 * 0.2 = 2 at begin.
			float fXRatio = this.Dimensions.x / (this.Dimensions.y * 2f);
			float fZRatio = this.Dimensions.z / (this.Dimensions.y * 2f);
			if (this.m_bInverted)
			{
				float fDistance = fEnd - fBottom;
				ri->halfX1 = fDistance * fXRatio;
				ri->halfZ1 = fDistance * fZRatio;
				fDistance = fBegin - fBottom;
				ri->halfX2 = fDistance * fXRatio;
				ri->halfZ2 = fDistance * fZRatio;
			}
			else
			{
				float fDistance = fTop - fEnd;
				ri->halfX1 = fDistance * fXRatio;
				ri->halfZ1 = fDistance * fZRatio;
				fDistance = fTop - fBegin;
				ri->halfX2 = fDistance * fXRatio;
				ri->halfZ2 = fDistance * fZRatio;
			}
		}
	}
}
