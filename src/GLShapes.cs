/*
 * Adds geometry to three solids: each appends its side as a frustum and its caps as discs to the
 * shared vertex array m_pArray, with the angular step from GetIncrementAngleFromLOD, and sets the
 * side and cap texture faces at matching heights. A cap sits half of Dimensions.y below or above
 * Center.y, and the cylinder also draws its two outlines as GL line loops.
 */
using System;

namespace Xceed.Chart.GLCore
{
	public partial class GLCone
	{
		/// <summary>
		/// Both calls append to the same array, so this order is the order of their vertices in it.
		/// </summary>
		protected unsafe void DrawConeAndBase()
		{
			DrawCone();
			DrawBase();
		}
		protected unsafe void DrawCone()
		{
			NativeMethods.VertexArrayAppendFrustum( m_pArray, ref Center, ref Dimensions, 1f, 0f, GetIncrementAngleFromLOD() );
		}
		protected unsafe void DrawBase()
		{
			NativeMethods.VertexArrayAppendDisc( m_pArray, ref Center, ref Dimensions, Center.y - Dimensions.y * 0.5f, false, GetIncrementAngleFromLOD() );
		}
		protected void SetConeTextureFace()
		{
			SetSideTextureFace();
		}
		protected void SetBaseTextureFace()
		{
			SetCapTextureFace( Center.y - Dimensions.y * 0.5f );
		}
	}

	public partial class GLInvertedCone
	{
		protected unsafe void DrawConeAndBase()
		{
			DrawCone();
			DrawBase();
		}
		protected unsafe void DrawCone()
		{
			// GLCone's frustum factors 1 and 0 are swapped here, and the base moves from the
			// bottom to the top with the other flag.
			NativeMethods.VertexArrayAppendFrustum( m_pArray, ref Center, ref Dimensions, 0f, 1f, GetIncrementAngleFromLOD() );
		}
		protected unsafe void DrawBase()
		{
			NativeMethods.VertexArrayAppendDisc( m_pArray, ref Center, ref Dimensions, Center.y + Dimensions.y * 0.5f, true, GetIncrementAngleFromLOD() );
		}
		protected void SetConeTextureFace()
		{
			SetSideTextureFace();
		}
		protected void SetBaseTextureFace()
		{
			SetCapTextureFace( Center.y + Dimensions.y * 0.5f );
		}
	}

	public partial class GLCylinder
	{
		protected unsafe void DrawTube()
		{
			NativeMethods.VertexArrayAppendFrustum( m_pArray, ref Center, ref Dimensions, 1f, 1f, GetIncrementAngleFromLOD() );
		}
		protected unsafe void DrawTaps()
		{
			// Computed once, so both discs use the same step.
			float fIncrementAngle = GetIncrementAngleFromLOD();
			NativeMethods.VertexArrayAppendDisc( m_pArray, ref Center, ref Dimensions, Center.y - Dimensions.y * 0.5f, false, fIncrementAngle );
			NativeMethods.VertexArrayAppendDisc( m_pArray, ref Center, ref Dimensions, Center.y + Dimensions.y * 0.5f, true, fIncrementAngle );
		}
		protected void SetTubeTextureFace()
		{
			SetSideTextureFace();
		}
		protected void SetTapsTextureFace()
		{
			// The planes of a cap's face do not depend on its height, so the top's face maps the
			// bottom tap too.
			SetCapTextureFace( Center.y + Dimensions.y * 0.5f );
		}
		/// <summary>
		/// The outlines of the bottom and the top, each a loop of points fIncrementAngle apart.
		/// </summary>
		protected void WireBorders( float fIncrementAngle )
		{
			// With fIncrementAngle = pi/10, nSteps is round(20) = 20 points per loop; a step that
			// does not divide 2 pi makes the loop's closing segment shorter or longer than the
			// others.
			int nSteps = (int)Math.Round( 2.0 * Math.PI / fIncrementAngle );
			for( int nSide = -1; nSide <= 1; nSide += 2 )
			{
				float y = Center.y + nSide * Dimensions.y * 0.5f;
				NativeMethods.glBegin( NativeMethods.GL_LINE_LOOP );
				for( int i = 0; i < nSteps; i++ )
					NativeMethods.glVertex3f( Center.x + Dimensions.x * 0.5f * (float)Math.Cos( i * fIncrementAngle ), y, Center.z + Dimensions.z * 0.5f * (float)Math.Sin( i * fIncrementAngle ) );
				NativeMethods.glEnd();
			}
		}
	}
}
