/*
 * A value type holding a gradient's style, variant and two colours. Its equality and
 * field-by-field copy take ref parameters, so no struct copy is made on the call.
 */
using System.Drawing;

namespace Xceed.Chart.GLCore
{
	public struct GLGradientDescription
	{
// Contains any information required for the creation of a
// gradient texture.

	//*********************************************************************
	// Initialisation
	//*********************************************************************
		public GLGradientDescription(
			GradientStyle nStyle, GradientVariant nVariant, Color rgbColor1, Color rgbColor2)
		{
			m_nStyle = nStyle;
			m_nVariant = nVariant;
			m_rgbColor1 = rgbColor1;
			m_rgbColor2 = rgbColor2;
		}

		public GradientStyle m_nStyle;
		public GradientVariant m_nVariant;
		public Color m_rgbColor1;
		public Color m_rgbColor2;

	#region Overloaded operators

	//---------------------------------------------------------------------
	//   operator ==
	//---------------------------------------------------------------------
		public static bool op_Equality(ref GLGradientDescription rOp1, ref GLGradientDescription rOp2)
		{
			// Equal only when all four fields match. Colours use Color's == operator, so a named
			// colour and the same ARGB value built with FromArgb count as different.
			if( rOp1.m_nStyle == rOp2.m_nStyle )
			{
				if( rOp1.m_nVariant == rOp2.m_nVariant )
				{
					if( rOp1.m_rgbColor1 == rOp2.m_rgbColor1 )
					{
						if( rOp1.m_rgbColor2 == rOp2.m_rgbColor2 )
						{
							return true;
						}
					}
				}
			}
			return false;
		}
				
	//---------------------------------------------------------------------
	//   operator =
	//---------------------------------------------------------------------
		public static ref GLGradientDescription op_Assign(ref GLGradientDescription rOp1, ref GLGradientDescription rOp2)
		{
			// Writes into the caller's variable and returns a reference to it, so the result can
			// be used as an assignment target.
			rOp1.m_nStyle = rOp2.m_nStyle;
			rOp1.m_nVariant = rOp2.m_nVariant;
			rOp1.m_rgbColor1 = rOp2.m_rgbColor1;
			rOp1.m_rgbColor2 = rOp2.m_rgbColor2;
			return ref rOp1;
		}

	#endregion // Overloaded operators
	};
}
