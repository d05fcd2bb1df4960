using System;

namespace Xceed.Chart.GLCore
{
	/// <summary>
	/// A segment of a torus around Center, between the begin and end angles: m_fRadius1 is the
	/// distance from the centre to the tube's axis, m_fRadius2 the tube's radius, and the tube is
	/// drawn over the elevation angles from m_fElevationAngleBegin to m_fElevationAngleEnd. The
	/// tube's axis stands m_fTubeOffsetZ in front of Center.
	/// </summary>
	public class GLTorusSegment : GLSegmentPrimitive
	{
		protected float m_fRadius1;
		protected float m_fRadius2;
		protected float m_fElevationAngleBegin;
		protected float m_fElevationAngleEnd;
		protected float m_fTubeOffsetZ;

		public GLTorusSegment()
		{
		}

		/// <summary>
		/// The band of the torus between the angles fBegin and fEnd (around the z axis), as quads
		/// over the elevation range in cElevationSteps steps. Elevation 0 is the outer equator and
		/// 3/2 pi the top of the tube (+z), so each vertex is at radius m_fRadius1 + m_fRadius2 *
		/// cos(elevation) and height m_fTubeOffsetZ - m_fRadius2 * sin(elevation), with the tube's
		/// normal.
		/// </summary>
		protected void DrawSegmentQuads( float fBegin, float fEnd )
		{
			float fStep = ( m_fElevationAngleEnd - m_fElevationAngleBegin ) / cElevationSteps;
			NativeMethods.glBegin( NativeMethods.GL_QUADS );
			for( int i = 0; i < cElevationSteps; i++ )
			{
				float fElevation1 = m_fElevationAngleBegin + i * fStep;
				float fElevation2 = fElevation1 + fStep;
				// Counter-clockwise seen from outside the tube.
				TorusVertex( fBegin, fElevation1 );
				TorusVertex( fBegin, fElevation2 );
				TorusVertex( fEnd, fElevation2 );
				TorusVertex( fEnd, fElevation1 );
			}
			NativeMethods.glEnd();
		}

		void TorusVertex( float fAngle, float fElevation )
		{
			float fCos = (float)Math.Cos( fElevation );
			float fSin = (float)Math.Sin( fElevation );
			float fX = (float)Math.Cos( fAngle );
			float fY = (float)Math.Sin( fAngle );
			NativeMethods.glNormal3f( fCos * fX, fCos * fY, -fSin );
			float fRadius = m_fRadius1 + m_fRadius2 * fCos;
			NativeMethods.glVertex3f( Center.x + fRadius * fX, Center.y + fRadius * fY, Center.z + m_fTubeOffsetZ - m_fRadius2 * fSin );
		}

		const int cElevationSteps = 8;
	}
}
