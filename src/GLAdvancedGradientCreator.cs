using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Xceed.Chart.GLCore
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public partial class GLAdvancedGradientCreator
	{
		/// <summary>
		/// Fills the bitmap with the background colour, then draws each point in turn over it: its
		/// shape, of half-width Size percent of the side, centred on its position and turned by its
		/// angle, fading from the point's colour at the centre to transparent at the edge. A line
		/// (vertical at angle 0) crosses the whole bitmap and fades across its width only.
		/// </summary>
		protected void DrawGradient( Bitmap bmp, int nIterSize, GLAdvancedGradientDescription desc )
		{
			Graphics pGraphics = Graphics.FromImage( bmp );
			pGraphics.Clear( desc.BackgroundColor );

			for( int i = 0; i < desc.Points.Count; i++ )
			{
				GLAdvancedGradientPoint pPoint = desc.Points[ i ] as GLAdvancedGradientPoint;
				float fSize = pPoint.Size * nIterSize / 100f;
				Color rgbEdge = Color.FromArgb( 0, pPoint.Color );
				GraphicsPath pPath = new GraphicsPath();
				Brush pBrush;

				if( pPoint.Shape == PointShape.Line )
				{
					pPath.AddRectangle( new RectangleF( -fSize, -2 * nIterSize, 2 * fSize, 4 * nIterSize ) );
					LinearGradientBrush pLineBrush = new LinearGradientBrush( new PointF( -fSize, 0 ), new PointF( fSize, 0 ), rgbEdge, rgbEdge );
					ColorBlend blend = new ColorBlend( 3 );
					blend.Colors = new Color[] { rgbEdge, pPoint.Color, rgbEdge };
					blend.Positions = new float[] { 0f, 0.5f, 1f };
					pLineBrush.InterpolationColors = blend;
					pBrush = pLineBrush;
				}
				else
				{
					if( pPoint.Shape == PointShape.Circle )
						pPath.AddEllipse( -fSize, -fSize, 2 * fSize, 2 * fSize );
					else
						pPath.AddRectangle( new RectangleF( -fSize, -fSize, 2 * fSize, 2 * fSize ) );
					PathGradientBrush pPathBrush = new PathGradientBrush( pPath );
					pPathBrush.CenterPoint = PointF.Empty;
					pPathBrush.CenterColor = pPoint.Color;
					pPathBrush.SurroundColors = new Color[] { rgbEdge };
					pBrush = pPathBrush;
				}

				pGraphics.ResetTransform();
				pGraphics.TranslateTransform( pPoint.X * nIterSize / 100f, pPoint.Y * nIterSize / 100f );
				pGraphics.RotateTransform( pPoint.Angle );
				pGraphics.FillPath( pBrush, pPath );
				pBrush.Dispose();
				pPath.Dispose();
			}

			pGraphics.Dispose();
		}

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
