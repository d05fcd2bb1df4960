/*
 * Builds the geometry for a gradient background drawn over the whole render surface. The
 * constructor allocates a managed 3x3 point grid and two native colour blocks, and Dispose
 * releases the native blocks through Clear. InitGradientPoints fills the grid from the device's
 * current surface size. InitObjectShift fills a four-entry table of 0/1 values chosen from the
 * gradient style and variant in m_GradientDescription, so that description must be set before it
 * is called.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Xceed.Chart.GLCore
{
	// Defines a gradient background.

	[
		ClassInterface(ClassInterfaceType.AutoDual)
	]
	public class GLBackgroundGradient : GLBackground
	{
		unsafe public GLBackgroundGradient( GLDevice pDevice ) : base( pDevice )
		{
			// The 3x3 grid of points and colours, and the colours at the centres of its four
			// quarters; Clear frees the native ones.
			m_arrPoints = new PointF[ 9 ];
			// AllocHGlobal does not zero memory, so these colour entries hold arbitrary values
			// until something writes them.
			m_arrColors = (GLInternalColor*)Marshal.AllocHGlobal( 9 * sizeof( GLInternalColor ) );
			m_arrCenterColors = (GLInternalColor*)Marshal.AllocHGlobal( 4 * sizeof( GLInternalColor ) );
		}

		protected GLGradientDescription m_GradientDescription;
		protected PointF[] m_arrPoints;
		protected unsafe GLInternalColor* m_arrColors;
		protected unsafe GLInternalColor* m_arrCenterColors;
		protected int[] m_arrObjectShift;
		protected static GLIndexArray c_arrIndices;

		// Public dispose function.

		public override void Dispose()
		{
			GC.SuppressFinalize(this);
			Clear();
		}

		// Clear the class.

		protected unsafe void Clear()
		{
			// Resetting each pointer to null after freeing it turns a second Clear, or Dispose
			// after Clear, into a no-op instead of a second free of the same block.
			if( this.m_arrColors != null )
			{
				Marshal.FreeHGlobal( (IntPtr)(void*)m_arrColors );
				this.m_arrColors = (GLInternalColor*)0;
			}
		
			if( this.m_arrCenterColors != null )
			{
				Marshal.FreeHGlobal( (IntPtr)(void*)m_arrCenterColors );
				this.m_arrCenterColors = (GLInternalColor*)0;
			}
		}

		/// <summary>
		/// Fills the grid row by row, so index = row * 3 + column: the corners are 0, 2, 6 and 8,
		/// the edge midpoints are 1, 3, 5 and 7, and the centre is 4. For a 200x100 surface, point
		/// 4 is (100, 50) and point 8 is (200, 100).
		/// </summary>
		protected void InitGradientPoints()
		{
			float xc;
			float yc;
			float fWidth;
			float fHeight;
			Size szSize;

			szSize = this.m_pDevice.RenderSurface.SurfaceDimensions;

			fHeight = szSize.Height;
			fWidth = szSize.Width;

			xc = fWidth * 0.5F;

			// -h/2 + h equals h/2, the vertical middle; for a height of 100 this gives 50.
			float fHalfHeight = ((-fHeight) * 0.5F);
			yc = fHalfHeight + fHeight;

			this.m_arrPoints[0].X = 0;
			this.m_arrPoints[0].Y = 0;

			this.m_arrPoints[1].X = xc;
			this.m_arrPoints[1].Y = 0;

			this.m_arrPoints[2].X = fWidth;
			this.m_arrPoints[2].Y = 0;

			this.m_arrPoints[3].X = 0;
			this.m_arrPoints[3].Y = yc;

			this.m_arrPoints[4].X = xc;
			this.m_arrPoints[4].Y = yc;

			this.m_arrPoints[5].X = fWidth;
			this.m_arrPoints[5].Y = yc;

			this.m_arrPoints[6].X = 0;
			this.m_arrPoints[6].Y = fHeight;

			this.m_arrPoints[7].X = xc;
			this.m_arrPoints[7].Y = fHeight;

			this.m_arrPoints[8].X = fWidth;
			this.m_arrPoints[8].Y = fHeight;
		}

		protected void InitObjectShift()
		{
			// A new array is allocated on every call, and unset ints start at zero, so styles that
			// reach the default branch get all four entries at 0.
			this.m_arrObjectShift = new int[4];
			switch ( m_GradientDescription.m_nStyle )
			{
				case GradientStyle.Horizontal:
				case GradientStyle.Vertical:
				case GradientStyle.DiagonalUp:
					this.m_arrObjectShift[3] = 0;
					this.m_arrObjectShift[2] = 0;
					this.m_arrObjectShift[1] = 0;
					this.m_arrObjectShift[0] = 0;
					return;

				case GradientStyle.DiagonalDown:
					this.m_arrObjectShift[3] = 1;
					this.m_arrObjectShift[2] = 1;
					this.m_arrObjectShift[1] = 1;
					this.m_arrObjectShift[0] = 1;
					return;

				case GradientStyle.FromCorner:
					if ((m_GradientDescription.m_nVariant == GradientVariant.Variant1) || (m_GradientDescription.m_nVariant == GradientVariant.Variant4))
					{
						this.m_arrObjectShift[3] = 1;
						this.m_arrObjectShift[2] = 1;
						this.m_arrObjectShift[1] = 1;
						this.m_arrObjectShift[0] = 1;
						return;
					}
					else
					{
						this.m_arrObjectShift[3] = 0;
						this.m_arrObjectShift[2] = 0;
						this.m_arrObjectShift[1] = 0;
						this.m_arrObjectShift[0] = 0;
						return;
					}

				// Only the first and last entries get 1 here, while DiagonalDown sets all four to
				// 1.
				case GradientStyle.FromCenter:
					this.m_arrObjectShift[3] = 1;
					this.m_arrObjectShift[0] = 1;
					this.m_arrObjectShift[2] = 0;
					this.m_arrObjectShift[1] = 0;
					return;

				default:
					return;
			}
		}
	}
}
