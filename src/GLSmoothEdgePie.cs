/*
 * Draws one pie slice with rounded front and back rims in OpenGL immediate mode, using
 * GLTorusSegment's center, begin and end angles, radii, tube offset and elevation angles. Render
 * derives the tube radius from the depth and edge percent. It then draws the two flat faces, the
 * outer wall, the two rounded rims through DrawSegmentQuads and the two cut sides, setting texture
 * planes between passes when a texture is current. The faces, the wall and the rims share one
 * angle step, so their vertices meet along the seams.
 */
using System;
using System.ComponentModel;

namespace Xceed.Chart.GLCore
{
	//---------------------------------------------------------------------
	/// <summary>
	/// This is a 3D pie class with a smooth torus edge
	/// </summary>
	//---------------------------------------------------------------------
	public class GLSmoothEdgePie : GLTorusSegment
	{
		//------------------------------------------------------
		public float m_fRadius;
		//------------------------------------------------------
		public float m_fDepth;
		//------------------------------------------------------
		protected int m_nEdgePercent;
		//------------------------------------------------------

		//------------------------------------------------------
		public GLSmoothEdgePie()
		{
			// With these defaults the rim tube radius is 0.25 and the faces reach out to 0.75.
			m_fDepth = 1;
			m_fRadius = 1;
			m_nEdgePercent = 25;
		}
		//------------------------------------------------------
		public int EdgePercent
		{
			get
			{
				return m_nEdgePercent;
			}
			set
			{
				// Clamped to 0 through 50. At 50 the tube radius equals half the depth, so the
				// outer wall between the rims has zero height.
				if( value < 0 )
					value = 0;
				else if( value > 50 )
					value = 50;
				m_nEdgePercent = value;
			}
		}
		//------------------------------------------------------
		/// <summary>
		/// The slice between the angles of SetAngles (around the z axis), m_fDepth deep around
		/// Center.z, its front and back rims rounded by EdgePercent percent of the depth: the front
		/// and back faces, the outer side, the two rounded edges and the two inner sides, drawn
		/// directly (what the device's array holds is drawn first).
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		unsafe public override void Render()
		{
			// The rounded edge's tube, and the faces' radius inside it.
			m_fRadius2 = m_fDepth * m_nEdgePercent / 100f;
			// Depth 1 and 25 percent give m_fRadius2 0.25; radius 1 then leaves m_fRadius1 0.75
			// for the faces and the inner sides.
			m_fRadius1 = m_fRadius - m_fRadius2;
			GLPrimitive.DisableTextureCoordinates( m_pArray );
			if( m_pDevice.CurrentTexture != null )
			{
				// The faces show the texture over the square around the whole pie.
				GLVector vFace1 = new GLVector( Center.x - m_fRadius, Center.y - m_fRadius, Center.z );
				// Lower-left, upper-left and lower-right corners of the square of side 2 × radius
				// around Center, at Center.z.
				GLVector vFace2 = new GLVector( vFace1.x, Center.y + m_fRadius, Center.z );
				GLVector vFace3 = new GLVector( Center.x + m_fRadius, vFace1.y, Center.z );
				m_pDevice.CurrentTexture.SetTextureGenerationPlanes( ref vFace1, ref vFace2, ref vFace3 );
			}
			// The faces must be drawn while the face planes are set, because the planes are
			// replaced below before the outer wall is drawn.
			DrawSlices( true );
			if( m_pDevice.CurrentTexture != null )
			{
				// The outer side's face serves the rounded edges and the inner sides too.
				GLInternalVector v1, v2, v3;
				// v1 and v3 are the rim points at the begin and end angles;
				// SetOuterSidesTextureFace fills v2 and lowers both of them to the back face.
				GetVectorFromAngle( &v1, m_fBeginAngle );
				GetVectorFromAngle( &v3, m_fEndAngle );
				SetOuterSidesTextureFace( &v1, &v2, &v3 );
			}
			DrawSlices( false );
			// Each rounded edge's tube stands where the inner sides put it, at z1 and z3.
			m_fTubeOffsetZ = m_fDepth / 2.0f - m_fRadius2;
			// With depth 1 and tube 0.25 the offset is 0.25: the top rim sits at +0.25 with
			// elevations 3π/2 to 2π, and the bottom rim at −0.25 with elevations 0 to π/2.
			SetTopEdgeElevations();
			DrawSmoothEdge( cIncrementAngle );
			m_fTubeOffsetZ = -m_fTubeOffsetZ;
			SetBottomEdgeElevations();
			DrawSmoothEdge( cIncrementAngle );
			DrawBeginAngleInnerSides();
			DrawEndAngleInnerSides();
		}
		//------------------------------------------------------
		/// <summary>
		/// The front and back faces (bFaces), or the outer side between the rounded edges, in the
		/// steps in which DrawSmoothEdge draws the edges, so that the parts meet at their vertices.
		/// </summary>
		unsafe protected void DrawSlices( bool bFaces )
		{
			// Half the depth, and the half height of the outer wall between the rims: 0.5 and 0.25
			// with the defaults.
			float fDepth = m_fDepth / 2.0f;
			float fSide = fDepth - m_fRadius2;
			GLInternalVector v1, v2;
			// The faces are triangles fanned from the center, two per step, and the outer wall is
			// one quad per step.
			NativeMethods.glBegin( bFaces ? NativeMethods.GL_TRIANGLES : NativeMethods.GL_QUADS );
			// Math.Min clips the last step: from 0 to 0.2 rad the steps end at about 0.087, 0.175
			// and then 0.2.
			for( float fBegin = m_fBeginAngle; fBegin < m_fEndAngle; fBegin += cIncrementAngle )
			{
				float fEnd = Math.Min( fBegin + cIncrementAngle, m_fEndAngle );
				if( bFaces )
				{
					// Face points lie on m_fRadius1 so that the face edge meets the inner side of
					// the rim tube.
					GetFaceVectorFromAngle( &v1, fBegin );
					GetFaceVectorFromAngle( &v2, fEnd );
					NativeMethods.glNormal3f( 0, 0, 1 );
					NativeMethods.glVertex3f( Center.x, Center.y, Center.z + fDepth );
					NativeMethods.glVertex3f( v1.x, v1.y, v1.z + fDepth );
					NativeMethods.glVertex3f( v2.x, v2.y, v2.z + fDepth );
					// The back triangle lists its corners in reverse order, so its winding matches
					// the −z normal.
					NativeMethods.glNormal3f( 0, 0, -1 );
					NativeMethods.glVertex3f( Center.x, Center.y, Center.z - fDepth );
					NativeMethods.glVertex3f( v2.x, v2.y, v2.z - fDepth );
					NativeMethods.glVertex3f( v1.x, v1.y, v1.z - fDepth );
				}
				else
				{
					GetVectorFromAngle( &v1, fBegin );
					GetVectorFromAngle( &v2, fEnd );
					// Each vertex gets its own radial normal, so shading runs smoothly across
					// steps. The corners go begin-back, end-back, end-front, begin-front.
					NativeMethods.glNormal3f( ( float )Math.Cos( fBegin ), ( float )Math.Sin( fBegin ), 0 );
					NativeMethods.glVertex3f( v1.x, v1.y, v1.z - fSide );
					NativeMethods.glNormal3f( ( float )Math.Cos( fEnd ), ( float )Math.Sin( fEnd ), 0 );
					NativeMethods.glVertex3f( v2.x, v2.y, v2.z - fSide );
					NativeMethods.glVertex3f( v2.x, v2.y, v2.z + fSide );
					NativeMethods.glNormal3f( ( float )Math.Cos( fBegin ), ( float )Math.Sin( fBegin ), 0 );
					NativeMethods.glVertex3f( v1.x, v1.y, v1.z + fSide );
				}
			}
			NativeMethods.glEnd();
		}
		//------------------------------------------------------
		protected void DrawSmoothEdge( float fIncrementAngle )
		{
			float fBegin;
			float fEnd;

			// Full steps are drawn while fEnd stays below the end angle, and the call after the
			// loop draws the remainder. From 0 to 0.2 rad that is 0–0.087, 0.087–0.175, then
			// 0.175–0.2. A slice narrower than one step is drawn by that last call alone.
			for( fBegin = m_fBeginAngle, fEnd = fBegin + fIncrementAngle;
				fEnd < m_fEndAngle ;
				fBegin = fEnd, fEnd += fIncrementAngle )
				DrawSegmentQuads( fBegin, fEnd );
			DrawSegmentQuads( fBegin, m_fEndAngle );
		}
		//------------------------------------------------------
		protected void DrawBeginAngleInnerSides()
		{
			// Closes the cut at the begin angle with three quads from the center out to
			// m_fRadius1, stacked z1–z4, z3–z1 and z2–z3, plus a quad from m_fRadius1 to the rim
			// between z3 and z1. With the defaults and Center.z 0, z4 is 0.5, z1 is 0.25, z3 is
			// −0.25 and z2 is −0.5.
			float x1, y1, z1, z2, z3, z4, xOuter, yOuter, fSideAngle, fSin, fDepth, fCos;
			fDepth = m_fDepth / 2.0f;
			fCos = ( float )Math.Cos( m_fBeginAngle );
			fSin = ( float )Math.Sin( m_fBeginAngle );
			z4 = Center.z + fDepth;
			z1 = Center.z + ( fDepth - m_fRadius2 );
			z3 = Center.z - ( fDepth - m_fRadius2 );
			z2 = Center.z - fDepth;
			x1 = Center.x + m_fRadius1 * fCos;
			y1 = Center.y + m_fRadius1 * fSin;
			xOuter = Center.x + m_fRadius * fCos;
			yOuter = Center.y + m_fRadius * fSin;
			// Begin angle minus 90 degrees points out of the slice on its begin side; at begin
			// angle 0 the normal is (0, −1, 0).
			fSideAngle = m_fBeginAngle - ( float )Math.PI / 2;
			NativeMethods.glNormal3f( ( float )Math.Cos( fSideAngle ), ( float )Math.Sin( fSideAngle ), 0 );
			NativeMethods.glBegin( NativeMethods.GL_QUADS );
			NativeMethods.glVertex3f( Center.x, Center.y, z1 );
			NativeMethods.glVertex3f( x1, y1, z1 );
			NativeMethods.glVertex3f( x1, y1, z4 );
			NativeMethods.glVertex3f( Center.x, Center.y, z4 );
			NativeMethods.glVertex3f( Center.x, Center.y, z3 );
			NativeMethods.glVertex3f( x1, y1, z3 );
			NativeMethods.glVertex3f( x1, y1, z1 );
			NativeMethods.glVertex3f( Center.x, Center.y, z1 );
			NativeMethods.glVertex3f( Center.x, Center.y, z2 );
			NativeMethods.glVertex3f( x1, y1, z2 );
			NativeMethods.glVertex3f( x1, y1, z3 );
			NativeMethods.glVertex3f( Center.x, Center.y, z3 );
			NativeMethods.glVertex3f( x1, y1, z3 );
			NativeMethods.glVertex3f( xOuter, yOuter, z3 );
			NativeMethods.glVertex3f( xOuter, yOuter, z1 );
			NativeMethods.glVertex3f( x1, y1, z1 );
			NativeMethods.glEnd();
		}
		//------------------------------------------------------
		protected void DrawEndAngleInnerSides()
		{
			float x1, y1, z1, z2, z3, z4, xOuter, yOuter, fSideAngle, fSin, fDepth, fCos;
			fDepth = m_fDepth / 2.0f;
			fCos = ( float )Math.Cos( m_fEndAngle );
			fSin = ( float )Math.Sin( m_fEndAngle );
			z4 = Center.z + fDepth;
			z1 = Center.z + ( fDepth - m_fRadius2 );
			z3 = Center.z - ( fDepth - m_fRadius2 );
			z2 = Center.z - fDepth;
			x1 = Center.x + m_fRadius1 * fCos;
			y1 = Center.y + m_fRadius1 * fSin;
			xOuter = Center.x + m_fRadius * fCos;
			yOuter = Center.y + m_fRadius * fSin;
			// The end side faces the other way, at end angle plus 90 degrees, and its quads list
			// their corners in the opposite order to the begin side's.
			fSideAngle = m_fEndAngle + ( float )Math.PI / 2;
			NativeMethods.glNormal3f( ( float )Math.Cos( fSideAngle ), ( float )Math.Sin( fSideAngle ), 0 );
			NativeMethods.glBegin( NativeMethods.GL_QUADS );
			NativeMethods.glVertex3f( Center.x, Center.y, z4 );
			NativeMethods.glVertex3f( x1, y1, z4 );
			NativeMethods.glVertex3f( x1, y1, z1 );
			NativeMethods.glVertex3f( Center.x, Center.y, z1 );
			NativeMethods.glVertex3f( Center.x, Center.y, z1 );
			NativeMethods.glVertex3f( x1, y1, z1 );
			NativeMethods.glVertex3f( x1, y1, z3 );
			NativeMethods.glVertex3f( Center.x, Center.y, z3 );
			NativeMethods.glVertex3f( Center.x, Center.y, z3 );
			NativeMethods.glVertex3f( x1, y1, z3 );
			NativeMethods.glVertex3f( x1, y1, z2 );
			NativeMethods.glVertex3f( Center.x, Center.y, z2 );
			NativeMethods.glVertex3f( x1, y1, z1 );
			NativeMethods.glVertex3f( xOuter, yOuter, z1 );
			NativeMethods.glVertex3f( xOuter, yOuter, z3 );
			NativeMethods.glVertex3f( x1, y1, z3 );
			NativeMethods.glEnd();
		}
		//------------------------------------------------------
		unsafe protected void SetOuterSidesTextureFace( GLInternalVector* v1, GLInternalVector* v2, GLInternalVector* v3 )
		{
			float fDepth = m_fDepth / 2.0f;
			// v2 copies v1 before v1 is lowered, so v2 ends half the depth above Center.z while v1
			// and v3 end half the depth below.
			v2->x = v1->x;
			v2->y = v1->y;
			v2->z = v1->z + fDepth;
			v1->z -= fDepth;
			v3->z -= fDepth;
			m_pDevice.CurrentTexture.SetTextureGenerationPlanes( v1, v2, v3 );
		}
		//------------------------------------------------------
		unsafe protected void GetFaceVectorFromAngle( GLInternalVector* v, float fAngle )
		{
			// Unlike GetVectorFromAngle, which uses the full radius, this uses the face radius;
			// both leave z at Center.z for the caller to offset.
			v->x = Center.x + ( float )Math.Cos( fAngle ) * m_fRadius1;
			v->y = Center.y + ( float )Math.Sin( fAngle ) * m_fRadius1;
			v->z = Center.z;
		}
		//------------------------------------------------------
		unsafe protected void GetVectorFromAngle( GLInternalVector* v, float fAngle )
		{
			v->x = Center.x + ( float )Math.Cos( fAngle ) * m_fRadius;
			v->y = Center.y + ( float )Math.Sin( fAngle ) * m_fRadius;
			v->z = Center.z;
		}
		//------------------------------------------------------
		protected void SetTopEdgeElevations()
		{
			m_fElevationAngleBegin = 3f * (float)Math.PI / 2f;
			m_fElevationAngleEnd = 2f * (float)Math.PI;
		}
		//------------------------------------------------------
		protected void SetBottomEdgeElevations()
		{
			m_fElevationAngleBegin = 0f;
			m_fElevationAngleEnd = (float)Math.PI / 2f;
		}
		//------------------------------------------------------
		// The angle step of the faces, the outer side and the rounded edges: 5 degrees.
		const float cIncrementAngle = ( float )Math.PI / 36;
	}
}
