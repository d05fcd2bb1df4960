using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;

namespace Xceed.Chart.GLCore
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public partial class GLAdvancedGradientCreator
	{
		protected void DrawGradient( Bitmap bmp, int nIterSize, GLAdvancedGradientDescription desc ) { throw new System.NotImplementedException(); }

		//*********************************************************************
		// Create
		// pDescription     -> Contains the background color, and Gradient points
		// szBitmap			-> Contains the real texture size wanted
		// bDither			-> Indicates if the final texture should be dithered
		//
		// This will take the information in the given description, to generate
		// an advanced gradient texture.
		// It will be squared internaly in some cases and resizing might be 
		// needed.
		//*********************************************************************
		public Bitmap Create(GLAdvancedGradientDescription AdvancedGradientDescription , Size szBitmap,Boolean  bDither )
		{
			// Draws directly only when the bitmap is square and no dithering is asked for.
			// Otherwise it draws a square of the larger side and scales it down. For example,
			// 256x128 draws 256x256 and then scales it to 256x128.
			System.Int32 nIterSize;
			Bitmap oTexture;
			System.Boolean bResize;

			if( (szBitmap.Width == szBitmap.Height) && !bDither)
			{
				nIterSize = szBitmap.Width;
				bResize = false;
			}
			else
			{
				if( szBitmap.Width >= szBitmap.Height)
				{
					nIterSize = szBitmap.Width;
				}
				else
				{
					nIterSize = szBitmap.Height;
				}
				bResize = true;
			}
			
			oTexture = new Bitmap(nIterSize,nIterSize,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			
			//Draw the gradient
			DrawGradient(oTexture,nIterSize,AdvancedGradientDescription);

			//Resize if needed
			if(bResize)
			{
				Bitmap oOriginalBitmap;

				//Initial squared bitmap to resize
				oOriginalBitmap = oTexture;
				
				//Final bitmap
				oTexture = new Bitmap(szBitmap.Width,szBitmap.Height,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				
				//Do the resize
				Graphics pGraphics = Graphics.FromImage(oTexture);
				// Stretches the square image onto the requested rectangle, distorting round spots
				// into ellipses when the sides differ.
				pGraphics.DrawImage(oOriginalBitmap,0,0,szBitmap.Width,szBitmap.Height);
				pGraphics.Dispose();
				
				//Free initial squared buffer
				oOriginalBitmap.Dispose();
			}

			// The caller owns the returned bitmap and must dispose it.
			return oTexture;
		}
	}
}
