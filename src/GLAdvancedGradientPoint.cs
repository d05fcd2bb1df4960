using System;
using System.Drawing;

namespace Xceed.Chart.GLCore
{
	/// <summary>
	/// A point of an advanced gradient: a colour that fades out from its position.
	/// </summary>
	[Serializable]
	public class GLAdvancedGradientPoint
	{
		public GLAdvancedGradientPoint() { throw new NotImplementedException(); }

		public GLAdvancedGradientPoint( Color rgbColor, int x, int y, int angle, int size, PointShape shape ) { throw new NotImplementedException(); }

		public static bool op_Equality( GLAdvancedGradientPoint pPoint1, GLAdvancedGradientPoint pPoint2 ) { throw new NotImplementedException(); }

		public static GLAdvancedGradientPoint op_Assign( GLAdvancedGradientPoint pTarget, GLAdvancedGradientPoint pSource ) { throw new NotImplementedException(); }
	}
}
