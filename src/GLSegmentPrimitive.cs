/*
 * Holds a center and the begin and end angles of a segment primitive.
 */
namespace Xceed.Chart.GLCore;

public class GLSegmentPrimitive : GLPrimitive
{
	public unsafe GLVector Center;

	protected float m_fBeginAngle;

	protected float m_fEndAngle;

	public void SetAngles(float fBegin, float fEnd)
	{
		this.m_fBeginAngle = fBegin;
		this.m_fEndAngle = fEnd;
	}
}
