using System;
using System.Drawing;

namespace Xceed.Chart.GLCore
{
	/// <summary>
	/// A point of an advanced gradient: a colour that fades out from its position. X, Y and Size
	/// are percents of the bitmap's side, Angle is in degrees.
	/// </summary>
	[Serializable]
	public class GLAdvancedGradientPoint
	{
		public Color Color;
		public int X;
		public int Y;
		public int Angle;
		public int Size;
		public PointShape Shape;

		public GLAdvancedGradientPoint()
		{
		}

		public GLAdvancedGradientPoint( Color rgbColor, int x, int y, int angle, int size, PointShape shape )
		{
			Color = rgbColor;
			X = x;
			Y = y;
			Angle = angle;
			Size = size;
			Shape = shape;
		}

		/// <summary>
		/// Two nulls are equal, a single null is not; otherwise every value must match.
		/// </summary>
		public static bool op_Equality( GLAdvancedGradientPoint pPoint1, GLAdvancedGradientPoint pPoint2 )
		{
			if( (object)pPoint1 == null || (object)pPoint2 == null )
				return (object)pPoint1 == (object)pPoint2;

			return pPoint1.Color == pPoint2.Color && pPoint1.X == pPoint2.X && pPoint1.Y == pPoint2.Y &&
				pPoint1.Angle == pPoint2.Angle && pPoint1.Size == pPoint2.Size && pPoint1.Shape == pPoint2.Shape;
		}

		public static GLAdvancedGradientPoint op_Assign( GLAdvancedGradientPoint pTarget, GLAdvancedGradientPoint pSource )
		{
			pTarget.Color = pSource.Color;
			pTarget.X = pSource.X;
			pTarget.Y = pSource.Y;
			pTarget.Angle = pSource.Angle;
			pTarget.Size = pSource.Size;
			pTarget.Shape = pSource.Shape;
			return pTarget;
		}
	}
}
