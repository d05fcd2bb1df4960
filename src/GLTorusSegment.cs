using System;

namespace Xceed.Chart.GLCore
{
	/// <summary>
	/// A segment of a torus around Center, between the begin and end angles: m_fRadius1 is the
	/// distance from the centre to the tube's axis, m_fRadius2 the tube's radius, and the tube is
	/// drawn over the elevation angles from m_fElevationAngleBegin to m_fElevationAngleEnd.
	/// </summary>
	public class GLTorusSegment : GLSegmentPrimitive
	{
		protected float m_fRadius1;
		protected float m_fRadius2;
		protected float m_fElevationAngleBegin;
		protected float m_fElevationAngleEnd;

		public GLTorusSegment()
		{
		}

		protected void DrawSegmentQuads( float fBegin, float fEnd )
		{
			throw new NotImplementedException();
		}
	}
}
