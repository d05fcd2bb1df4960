/*
 * Clears the OpenGL colour and depth buffers to one colour, which is stored as four floats in the
 * 0 to 1 range.
 */
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using Microsoft.VisualC;

namespace Xceed.Chart.GLCore
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class GLBackgroundColor : GLBackground
	{
	//*********************************************************************
	// Initialisation
	//********************************************************************
		public GLBackgroundColor( GLDevice pDevice, System.Drawing.Color rgbColor)
			: base( pDevice )
		{
			this.SetColor(rgbColor);
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public override void Render()
		{
			// In selection mode the buffers are cleared without loading this colour, so whatever
			// clear colour earlier GL calls left in place is used.
			if( m_pDevice.RenderMode == GLRenderMode.rmSelection )
			{
				// Clear
				NativeMethods.glClear( NativeMethods.GL_COLOR_BUFFER_BIT | NativeMethods.GL_DEPTH_BUFFER_BIT);
			}
			else
			{
				// Set the clear color
				NativeMethods.glClearColor( m_fRed, m_fGreen, m_fBlue, m_fAlpha);

				// Clear
				NativeMethods.glClear( NativeMethods.GL_COLOR_BUFFER_BIT | NativeMethods.GL_DEPTH_BUFFER_BIT);
			}
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void SetColor( System.Drawing.Color rgbColor)
		{
			// Each 0 to 255 channel is scaled into OpenGL's 0 to 1 range; for example, R = 128
			// gives about 0.502.
			m_fRed = rgbColor.R * (1f / 255f);
			m_fGreen = rgbColor.G * (1f / 255f);
			m_fBlue = rgbColor.B * (1f / 255f);
			// Alpha is always 1, so the alpha of rgbColor is ignored.
			m_fAlpha = 1f;
		}

		protected float m_fRed;
		protected float m_fGreen;
		protected float m_fBlue;
		protected float m_fAlpha;
	};
}
