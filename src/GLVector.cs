using System;

namespace Xceed.Chart.GLCore
{
	/// <summary>
	/// Simple 3-space vector class
	/// </summary>
	[Serializable]
	public struct GLVector
	{
		public float x;
		public float y;
		public float z;

		public GLVector( float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public void SetXYZ( float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float X
		{
			get{return x;}
			set{x=value;}
		}
		
		public float Y
		{
			get{return y;}
			set{y=value;}
		}

		public float Z
		{
			get{return z;}
			set{z=value;}
		}

		/// <summary>
		/// Adds v1 with v2, returns nothing
		/// </summary>
		public void Add(ref GLVector v1, ref GLVector v2 )
		{
			// Passing this as v1 is safe because each component reads only its own inputs.
			x = v1.x + v2.x;
			y = v1.y + v2.y;
			z = v1.z + v2.z;
		}

		/// <summary>
		/// Subtract v2 from v1, returns nothing
		/// </summary>
		public void Subtract(ref GLVector v1, ref GLVector v2 )
		{
			x = v1.x - v2.x;
			y = v1.y - v2.y;
			z = v1.z - v2.z;
		}

		/// <summary>
		/// Multiply a vector by a scalar, returns nothing
		/// </summary>
		public void Multiply(ref GLVector v, float fMul )
		{
			x = v.x * fMul;
			y = v.y * fMul;
			z = v.z * fMul;
		}

		/// <summary>
		/// Divide a vector by a scalar, returns nothing
		/// </summary>
		public void Divide(ref GLVector v, float fDiv )
		{
			float	fInv;
		
			// This takes one reciprocal and then three multiplies. A zero divisor makes the
			// components infinite or NaN.
			fInv = 1.0f / fDiv;
		
			x = v.x * fInv;
			y = v.y * fInv;
			z = v.z * fInv;
		}

		/// <summary>
		/// Invert a vector, returns nothing
		/// </summary>
		public void Invert()
		{
			x = -x;
			y = -y;
			z = -z;
		}

		/// <summary>
		/// Return the length of the vector
		/// </summary>

		public float GetLength()
		{
			// For example, (3,4,0) has length 5.
			return (float) Math.Sqrt( z * z + y * y + x * x );
		}

		/// <summary>
		/// Return the length of the vector, squared
		/// </summary>
		public float GetLengthSquare()
		{
			return z * z + y * y + x * x;
		}
	
		/// <summary>
		/// returns dot product
		/// </summary>
		public float DotProduct(ref GLVector rWith )
		{
			return rWith.z * z + rWith.y * y + rWith.x * x;
		}

		/// <summary>
		/// Returns the cross product with rWith
		/// </summary>
		public GLVector	CrossProduct(ref GLVector rWith )
		{
			GLVector	rkReturn;
			rkReturn = new GLVector();
			
			// This is this × rWith. Reversing the operands negates the result.
			rkReturn.x = rWith.z * y - rWith.y * z;
			rkReturn.y = rWith.x * z - rWith.z * x;
			rkReturn.z = rWith.y * x - rWith.x * y;
			return rkReturn;
		}

		/// <summary>
		/// Sets an vector to the cross product of two vectors
		/// </summary>
		public void CrossProductOf(ref GLVector vA, ref GLVector vB )
		{
			// Not safe when this is passed as vA or vB: each component reads the others, which may
			// already be overwritten, so the result must go to a separate vector.
			x = vA.y * vB.z - vA.z * vB.y;
			y = vA.z * vB.x - vA.x * vB.z;
			z = vA.x * vB.y - vA.y * vB.x;
		}

		/// <summary>
		/// Given three points in space, determine the outward surface normal such
		/// that the visible face is pointed by the thumb of a right-hand using the
		/// first, second, and third point in a counter-clockwise fashion
		/// </summary>
		public void CalculateNormal( ref GLVector v1, ref GLVector v2, ref GLVector v3)
		{
			// The edges run from v3 to v1 and from v3 to v2, and their order sets the sign:
			// swapping v1 and v2 flips the normal. Collinear or repeated points give a zero cross
			// product, which Normalize leaves as zero.
			GLVector vAr, vAl, vCross;
			vAr = new GLVector();
			vAl = new GLVector();
			vCross = new GLVector();
			
			// Calculate vectors
			vAr.Subtract(ref v1, ref v3);			
			vAl.Subtract(ref v2, ref v3);
			
			vCross.CrossProductOf( ref vAr, ref vAl);
			
			x = vCross.x;
			y = vCross.y;
			z = vCross.z;
			
			Normalize();
		}

		/// <summary>
		/// Same as the above, except no normalization at the end...
		/// </summary>
		public void CalculateNormalNN( ref GLVector v1, ref GLVector v2, ref GLVector v3)
		{
			GLVector vAr, vAl;
			vAr = new GLVector();
			vAl = new GLVector();
			
			// Calculate vectors
			vAr.Subtract(ref v1, ref v3);			
			vAl.Subtract(ref v2, ref v3);
			
			// This is the same cross product vAr × vAl written out inline. Its length is twice the
			// triangle's area.
			x = vAl.z * vAr.y - vAr.z * vAl.y;
			y = vAr.z * vAl.x - vAl.z * vAr.x;
			z = vAl.y * vAr.x - vAr.y * vAl.x;
		}

		/// <summary>
		/// Normalize a vector
		/// </summary>
		public void Normalize( float fUnitLength )
		{
			float fLength = GetLength();
			// A zero-length vector is left unchanged instead of turning into NaN. Callers must
			// allow for a zero result. For example, (3,4,0) with fUnitLength 2 gives (1.2,1.6,0).
			if( fLength != 0 )
			{
				float	fInv = 1.0f / fLength;
				x = x * fUnitLength * fInv;
				y = y * fUnitLength * fInv;
				z = z * fUnitLength * fInv;
			}
		}
		
		public void Normalize()
		{
			float	fInv;
			float	fLength = GetLength();
			if( fLength != 0 )
			{
				fInv = 1.0f / fLength;
				x = x * fInv;
				y = y * fInv;
				z = z * fInv;
			}
		}

		/// <summary>
		/// Calls glNormal3f with this vector, convenience
		/// </summary>
		public void RenderNormal()
		{
			// glNormal3f sets the current normal, so call this before the glVertex3f calls it
			// should apply to.
			NativeMethods.glNormal3f( x, y, z );
		}
		public void RenderVertex()
		{
			NativeMethods.glVertex3f( x, y, z );
		}
	}
}
