/*
 * Renders two-colour gradients into GDI+ bitmaps for six styles (horizontal, vertical, two
 * diagonals, from a corner, from the centre), each with variants that swap the two colours or
 * change where they meet. CreateGradient stores the description in m_GradientDescription. It then
 * fills a 3x3 grid of key colours, picks a split diagonal for each grid quarter and derives each
 * quarter's centre colour, in that order because each step reads fields the earlier ones wrote.
 * Next it draws on a square canvas with the style's Draw method, which builds every line or square
 * colour from the two description colours through GetColor. A non-square or dithered request is
 * drawn square at the larger side and then scaled to the requested size. All working state lives
 * in instance fields, so each call overwrites what the previous call left.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Xceed.Chart.GLCore
{
	[
	ClassInterface( ClassInterfaceType.AutoDual )
	]
	public partial class GLGradientCreator
	{
		/// <summary>
		/// One entry per quarter of the 3x3 colour grid, [row, column]: 1 splits the quarter along
		/// its top-left to bottom-right diagonal, 0 along the other one, so that the diagonal runs
		/// where the colour is constant. The rules are those of GLBackgroundGradient.InitObjectShift.
		/// </summary>
		protected void InitObjectShift()
		{
			// A fresh array is allocated on each call, so every quarter starts at 0 and only the
			// cases below set 1s. Horizontal, Vertical, DiagonalUp, and FromCorner variants 2 and
			// 3 keep all four at 0.
			m_arrObjectShift = new int[ 2, 2 ];
			switch ( m_GradientDescription.m_nStyle )
			{
				case GradientStyle.DiagonalDown:
					m_arrObjectShift[ 0, 0 ] = m_arrObjectShift[ 0, 1 ] = m_arrObjectShift[ 1, 0 ] = m_arrObjectShift[ 1, 1 ] = 1;
					break;
				case GradientStyle.FromCorner:
					if ( m_GradientDescription.m_nVariant == GradientVariant.Variant1 || m_GradientDescription.m_nVariant == GradientVariant.Variant4 )
						m_arrObjectShift[ 0, 0 ] = m_arrObjectShift[ 0, 1 ] = m_arrObjectShift[ 1, 0 ] = m_arrObjectShift[ 1, 1 ] = 1;
					break;
				case GradientStyle.FromCenter:
					// Every diagonal chosen here passes through the centre cell 4. The top-left
					// and bottom-right quarters meet it along the top-left to bottom-right
					// diagonal, and the other two quarters along the opposite diagonal.
					m_arrObjectShift[ 0, 0 ] = m_arrObjectShift[ 1, 1 ] = 1;
					break;
			}
		}

		/// <summary>
		/// The centre of each quarter of the grid takes the middle colour of the two corners on the
		/// diagonal that InitObjectShift chose for it.
		/// </summary>
		protected void InitCenterPoints()
		{
			// Reads both m_arrColors and m_arrObjectShift, so InitGradientColors and
			// InitObjectShift must run first; before any InitObjectShift call the shift array is
			// null and the indexing throws.
			for ( int nRow = 0; nRow < 2; nRow++ )
				for ( int nColumn = 0; nColumn < 2; nColumn++ )
				{
					// nTopLeft is the quarter's top-left cell in the row*3+column grid; +1, +3 and
					// +4 are its top-right, bottom-left and bottom-right cells. Example: row 1,
					// column 0 gives 3, so shift 1 pairs cells 3 and 7 and shift 0 pairs cells 4
					// and 6.
					int nTopLeft = nRow * 3 + nColumn;
					Color rgbColor1 = m_arrColors[ ( m_arrObjectShift[ nRow, nColumn ] == 1 ) ? nTopLeft : nTopLeft + 1 ];
					Color rgbColor2 = m_arrColors[ ( m_arrObjectShift[ nRow, nColumn ] == 1 ) ? nTopLeft + 4 : nTopLeft + 3 ];
					// Results are stored at row*2+column, so the array holds top-left, top-right,
					// bottom-left, bottom-right in that order.
					m_arrCenterColors[ nRow * 2 + nColumn ] = GetMiddleColor( ref rgbColor1, ref rgbColor2 );
				}
		}

		// Methods
		public GLGradientCreator()
		{
			// Nine slots for the 3x3 grid and four for the quarter centres; m_arrObjectShift is
			// not allocated here and stays null until InitObjectShift runs.
			this.m_arrColors = new Color[ 9 ];
			this.m_arrCenterColors = new Color[ 4 ];
			this.m_arrPoints = new Point[ 9 ];
			this.m_nGradientStep = 0;
		}

		/// <summary>
		/// Draws the gradient on a square canvas of side nSize and returns a new bitmap that the
		/// caller owns and must dispose. The description is copied into the instance, so the
		/// creator keeps state between calls and is not reentrant.
		/// </summary>
		public Bitmap CreateGradient( ref GLGradientDescription rGradientDescription, Size szBitmap, bool bDither )
		{
			// The three Init steps must keep this order because InitCenterPoints reads what the
			// other two write; the Draw methods below take their colours from the description
			// through GetColor.
			this.m_GradientDescription = rGradientDescription;
			this.InitGradientColors();
			this.InitObjectShift();
			this.InitCenterPoints();
			Graphics pGraphics = null;
			Bitmap pBitmap = null;
			int nSize;
			bool bResize = false;
			// bDither is read only here: when set, even a square target takes the draw-then-scale
			// path, so its pixels pass through DrawImage.
			if ( ( szBitmap.Width == szBitmap.Height ) &&
				!bDither )
			{
				nSize = szBitmap.Width;
			}
			else
			{
				// The larger side wins. For example, 300x120 gives nSize 300, the gradient is
				// drawn on 300x300 and later squeezed to 300x120, so its vertical extent shrinks
				// by 120/300.
				if ( szBitmap.Width >= szBitmap.Height ) nSize = szBitmap.Width;
				else nSize = szBitmap.Height;
				bResize = true;
			}
			pBitmap = new Bitmap( nSize, nSize, System.Drawing.Imaging.PixelFormat.Format32bppArgb );
			pGraphics = Graphics.FromImage( pBitmap );

			// A style with no case here draws nothing, and the bitmap is returned undrawn.
			switch ( m_GradientDescription.m_nStyle )
			{
				case GradientStyle.Horizontal:
					{
						this.DrawHorizontal( pGraphics, nSize );
						break;
					}
				case GradientStyle.Vertical:
					{
						this.DrawVertical( pGraphics, nSize );
						break;
					}
				case GradientStyle.DiagonalUp:
					{
						this.DrawDiagonalUp( pGraphics, nSize );
						break;
					}
				case GradientStyle.DiagonalDown:
					{
						this.DrawDiagonalDown( pGraphics, nSize );
						break;
					}
				case GradientStyle.FromCorner:
					{
						this.DrawFromCorner( pGraphics, nSize );
						break;
					}
				case GradientStyle.FromCenter:
					{
						this.DrawFromCenter( pGraphics, nSize );
						break;
					}
			}
			// The drawing surface is released before the variable is reused for the scaled copy.
			pGraphics.Dispose();
			Bitmap bmp;
			if ( bResize )
			{
				bmp = new Bitmap( szBitmap.Width, szBitmap.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb );
				pGraphics = Graphics.FromImage( bmp );
				// DrawImage with a destination size scales the square canvas to the requested
				// rectangle; the canvas is then disposed and only the scaled bitmap is returned.
				pGraphics.DrawImage( pBitmap, 0, 0, szBitmap.Width, szBitmap.Height );
				pGraphics.Dispose();
				pBitmap.Dispose();
			}
			else
			{
				// Without resizing, the canvas itself is returned and stays undisposed.
				bmp = pBitmap;
			}
			return bmp;
		}

		/// <summary>
		/// Linear interpolation of R, G and B from rgbColor1 at nCurrent 0 to rgbColor2 at nCurrent
		/// equal to nTotal, rounded by adding 0.5 before the int cast. Example: R from 0 to 255
		/// with nCurrent 1 and nTotal 2 gives 127.5 + 0.5 = 128. The cast truncates toward zero, so
		/// a falling channel rounds differently: -2.7 + 0.5 becomes -2. Every caller keeps nCurrent
		/// between 0 and nTotal, which keeps each channel within 0..255. FromArgb(r, g, b) returns
		/// an opaque colour, so the inputs' alpha is dropped.
		/// </summary>
		protected Color GetColor( int nCurrent, int nTotal, Color rgbColor1, Color rgbColor2 )
		{
			// The channel difference times nCurrent is computed in int; dividing by a float keeps
			// the fraction.
			float fStep = nTotal;
			int nRedShift = (int)( ( rgbColor2.R - rgbColor1.R ) * nCurrent / fStep + 0.5 ) + rgbColor1.R;
			int nGreenShift = (int)( ( rgbColor2.G - rgbColor1.G ) * nCurrent / fStep + 0.5 ) + rgbColor1.G;
			int nBlueShift = (int)( ( rgbColor2.B - rgbColor1.B ) * nCurrent / fStep + 0.5 ) + rgbColor1.B;
			return Color.FromArgb( nRedShift, nGreenShift, nBlueShift );
		}

		protected Color GetMiddleColor( ref Color Color1, ref Color Color2 )
		{
			// Averages all four channels, alpha included, with the +1 rounding halves up: 0 and
			// 255 give 128, and 10 and 13 give 12.
			return Color.FromArgb( (int) ( Convert.ToDouble( Color1.A + Color2.A + 1 ) / 2 ),
								   (int) ( Convert.ToDouble( Color1.R + Color2.R + 1 ) / 2 ),
								   (int) ( Convert.ToDouble( Color1.G + Color2.G + 1 ) / 2 ),
								   (int) ( Convert.ToDouble( Color1.B + Color2.B + 1 ) / 2 ) );
		}

		protected void InitGradientColors()
		{
			Color rgbColor1 = m_GradientDescription.m_rgbColor1;
			Color rgbColor2 = m_GradientDescription.m_rgbColor2;

			// Example with R 0 and 255: rgb1_2 is 128, rgb1_12 (a quarter of the way from colour
			// 1) is (0 + 128 + 1) / 2 = 64, and rgb12_2 (three quarters) is (255 + 128 + 1) / 2 =
			// 192.
			Color rgb1_2 = GetMiddleColor( ref rgbColor1, ref rgbColor2 );
			Color rgb1_12 = GetMiddleColor( ref rgbColor1, ref rgb1_2 );
			Color rgb12_2 = GetMiddleColor( ref rgbColor2, ref rgb1_2 );

			// Each case writes the grid in row*3+column order. A style or variant with no case
			// leaves the grid as the previous call set it, or Color.Empty on the first call.
			switch ( m_GradientDescription.m_nStyle )
			{
				case GradientStyle.Horizontal:
					{
						switch ( m_GradientDescription.m_nVariant )
						{
							// Rows are constant: colour 1 on top, the midpoint in the middle row,
							// colour 2 at the bottom, matching the top-to-bottom bands of
							// DrawHorizontal; variant 2 swaps the ends.
							case GradientVariant.Variant1:
								{
									m_arrColors[ 2 ] = rgbColor1;
									m_arrColors[ 1 ] = m_arrColors[ 2 ];
									m_arrColors[ 0 ] = m_arrColors[ 1 ];

									m_arrColors[ 5 ] = rgb1_2;
									m_arrColors[ 4 ] = m_arrColors[ 5 ];
									m_arrColors[ 3 ] = m_arrColors[ 4 ];

									m_arrColors[ 8 ] = rgbColor2;
									m_arrColors[ 7 ] = m_arrColors[ 8 ];
									m_arrColors[ 6 ] = m_arrColors[ 7 ];

									break;
								}
							case GradientVariant.Variant2:
								{
									m_arrColors[ 2 ] = rgbColor2;
									m_arrColors[ 1 ] = m_arrColors[ 2 ];
									m_arrColors[ 0 ] = m_arrColors[ 1 ];
									m_arrColors[ 5 ] = rgb1_2;
									m_arrColors[ 4 ] = m_arrColors[ 5 ];
									m_arrColors[ 3 ] = m_arrColors[ 4 ];
									m_arrColors[ 8 ] = rgbColor1;
									m_arrColors[ 7 ] = m_arrColors[ 8 ];
									m_arrColors[ 6 ] = m_arrColors[ 7 ];
									break;
								}
							// Variants 3 and 4 form a band: the outer rows share one colour and
							// the middle row holds the other, as in the two-half loops of
							// DrawHorizontal.
							case GradientVariant.Variant3:
								{
									m_arrColors[ 2 ] = rgbColor1;
									m_arrColors[ 1 ] = m_arrColors[ 2 ];
									m_arrColors[ 0 ] = m_arrColors[ 1 ];
									m_arrColors[ 5 ] = rgbColor2;
									m_arrColors[ 4 ] = m_arrColors[ 5 ];
									m_arrColors[ 3 ] = m_arrColors[ 4 ];
									m_arrColors[ 8 ] = rgbColor1;
									m_arrColors[ 7 ] = m_arrColors[ 8 ];
									m_arrColors[ 6 ] = m_arrColors[ 7 ];
									break;
								}
							case GradientVariant.Variant4:
								{
									m_arrColors[ 2 ] = rgbColor2;
									m_arrColors[ 1 ] = m_arrColors[ 2 ];
									m_arrColors[ 0 ] = m_arrColors[ 1 ];
									m_arrColors[ 5 ] = rgbColor1;
									m_arrColors[ 4 ] = m_arrColors[ 5 ];
									m_arrColors[ 3 ] = m_arrColors[ 4 ];
									m_arrColors[ 8 ] = rgbColor2;
									m_arrColors[ 7 ] = m_arrColors[ 8 ];
									m_arrColors[ 6 ] = m_arrColors[ 7 ];
									break;
								}
						}
						break;
					}
				case GradientStyle.Vertical:
					{
						switch ( m_GradientDescription.m_nVariant )
						{
							// Same layouts turned a quarter: columns 0, 1 and 2 (cells 0/3/6,
							// 1/4/7, 2/5/8) each take one colour.
							case GradientVariant.Variant1:
								{
									m_arrColors[ 6 ] = rgbColor1;
									m_arrColors[ 3 ] = m_arrColors[ 6 ];
									m_arrColors[ 0 ] = m_arrColors[ 3 ];

									m_arrColors[ 7 ] = rgb1_2;
									m_arrColors[ 4 ] = m_arrColors[ 7 ];
									m_arrColors[ 1 ] = m_arrColors[ 4 ];

									m_arrColors[ 8 ] = rgbColor2;
									m_arrColors[ 5 ] = m_arrColors[ 8 ];
									m_arrColors[ 2 ] = m_arrColors[ 5 ];
									break;
								}
							case GradientVariant.Variant2:
								{
									m_arrColors[ 6 ] = rgbColor2;
									m_arrColors[ 3 ] = m_arrColors[ 6 ];
									m_arrColors[ 0 ] = m_arrColors[ 3 ];

									m_arrColors[ 7 ] = rgb1_2;
									m_arrColors[ 4 ] = m_arrColors[ 7 ];
									m_arrColors[ 1 ] = m_arrColors[ 4 ];

									m_arrColors[ 8 ] = rgbColor1;
									m_arrColors[ 5 ] = m_arrColors[ 8 ];
									m_arrColors[ 2 ] = m_arrColors[ 5 ];
									break;
								}
							case GradientVariant.Variant3:
								{
									m_arrColors[ 6 ] = rgbColor1;
									m_arrColors[ 3 ] = m_arrColors[ 6 ];
									m_arrColors[ 0 ] = m_arrColors[ 3 ];

									m_arrColors[ 7 ] = rgbColor2;
									m_arrColors[ 4 ] = m_arrColors[ 7 ];
									m_arrColors[ 1 ] = m_arrColors[ 4 ];

									m_arrColors[ 8 ] = rgbColor1;
									m_arrColors[ 5 ] = m_arrColors[ 8 ];
									m_arrColors[ 2 ] = m_arrColors[ 5 ];
									break;
								}
							case GradientVariant.Variant4:
								{
									m_arrColors[ 6 ] = rgbColor2;
									m_arrColors[ 3 ] = m_arrColors[ 6 ];
									m_arrColors[ 0 ] = m_arrColors[ 3 ];

									m_arrColors[ 7 ] = rgbColor1;
									m_arrColors[ 4 ] = m_arrColors[ 7 ];
									m_arrColors[ 1 ] = m_arrColors[ 4 ];

									m_arrColors[ 8 ] = rgbColor2;
									m_arrColors[ 5 ] = m_arrColors[ 8 ];
									m_arrColors[ 2 ] = m_arrColors[ 5 ];
									break;
								}
						}
						break;
					}
				// Cells with equal row + column share a colour, stepping by quarters from cell 0
				// to cell 8; variant 1 gives colour 1, rgb1_12, the midpoint, rgb12_2, then colour
				// 2.
				case GradientStyle.DiagonalUp:
					{
						switch ( m_GradientDescription.m_nVariant )
						{
							case GradientVariant.Variant1:
								{
									m_arrColors[ 0 ] = rgbColor1;
									m_arrColors[ 3 ] = rgb1_12;
									m_arrColors[ 1 ] = m_arrColors[ 3 ];
									m_arrColors[ 6 ] = rgb1_2;
									m_arrColors[ 4 ] = m_arrColors[ 6 ];
									m_arrColors[ 2 ] = m_arrColors[ 4 ];
									m_arrColors[ 7 ] = rgb12_2;
									m_arrColors[ 5 ] = m_arrColors[ 7 ];
									m_arrColors[ 8 ] = rgbColor2;
									break;
								}
							case GradientVariant.Variant2:
								{
									m_arrColors[ 0 ] = rgbColor2;
									m_arrColors[ 3 ] = rgb12_2;
									m_arrColors[ 1 ] = m_arrColors[ 3 ];
									m_arrColors[ 6 ] = rgb1_2;
									m_arrColors[ 4 ] = m_arrColors[ 6 ];
									m_arrColors[ 2 ] = m_arrColors[ 4 ];
									m_arrColors[ 7 ] = rgb1_12;
									m_arrColors[ 5 ] = m_arrColors[ 7 ];
									m_arrColors[ 8 ] = rgbColor1;
									break;
								}
							// Variants 3 and 4 put the second-named colour along the anti-diagonal
							// 2, 4, 6 and repeat the first in cells 0 and 8.
							case GradientVariant.Variant3:
								{
									m_arrColors[ 0 ] = rgbColor1;
									m_arrColors[ 3 ] = rgb1_2;
									m_arrColors[ 1 ] = m_arrColors[ 3 ];
									m_arrColors[ 6 ] = rgbColor2;
									m_arrColors[ 4 ] = m_arrColors[ 6 ];
									m_arrColors[ 2 ] = m_arrColors[ 4 ];
									m_arrColors[ 7 ] = rgb1_2;
									m_arrColors[ 5 ] = m_arrColors[ 7 ];
									m_arrColors[ 8 ] = rgbColor1;
									break;
								}
							case GradientVariant.Variant4:
								{
									m_arrColors[ 0 ] = rgbColor2;
									m_arrColors[ 3 ] = rgb1_2;
									m_arrColors[ 1 ] = m_arrColors[ 3 ];
									m_arrColors[ 6 ] = rgbColor1;
									m_arrColors[ 4 ] = m_arrColors[ 6 ];
									m_arrColors[ 2 ] = m_arrColors[ 4 ];
									m_arrColors[ 7 ] = rgb1_2;
									m_arrColors[ 5 ] = m_arrColors[ 7 ];
									m_arrColors[ 8 ] = rgbColor2;
									break;
								}
						}
						break;
					}
				// Here cells with equal column minus row share a colour. Cells 0, 4 and 8 hold the
				// midpoint, and variant 1 runs from colour 1 at top-right cell 2 to colour 2 at
				// bottom-left cell 6.
				case GradientStyle.DiagonalDown:
					{
						switch ( m_GradientDescription.m_nVariant )
						{
							case GradientVariant.Variant1:
								{
									m_arrColors[ 6 ] = rgbColor2;
									m_arrColors[ 7 ] = rgb12_2;
									m_arrColors[ 3 ] = m_arrColors[ 7 ];
									m_arrColors[ 8 ] = rgb1_2;
									m_arrColors[ 4 ] = m_arrColors[ 8 ];
									m_arrColors[ 0 ] = m_arrColors[ 4 ];
									m_arrColors[ 5 ] = rgb1_12;
									m_arrColors[ 1 ] = m_arrColors[ 5 ];
									m_arrColors[ 2 ] = rgbColor1;
									break;
								}
							case GradientVariant.Variant2:
								{
									m_arrColors[ 6 ] = rgbColor1;
									m_arrColors[ 7 ] = rgb1_12;
									m_arrColors[ 3 ] = m_arrColors[ 7 ];
									m_arrColors[ 8 ] = rgb1_2;
									m_arrColors[ 4 ] = m_arrColors[ 8 ];
									m_arrColors[ 0 ] = m_arrColors[ 4 ];
									m_arrColors[ 5 ] = rgb12_2;
									m_arrColors[ 1 ] = m_arrColors[ 5 ];
									m_arrColors[ 2 ] = rgbColor2;
									break;
								}
							case GradientVariant.Variant3:
								{
									m_arrColors[ 6 ] = rgbColor1;
									m_arrColors[ 7 ] = rgb1_2;
									m_arrColors[ 3 ] = m_arrColors[ 7 ];
									m_arrColors[ 8 ] = rgbColor2;
									m_arrColors[ 4 ] = m_arrColors[ 8 ];
									m_arrColors[ 0 ] = m_arrColors[ 4 ];
									m_arrColors[ 5 ] = rgb1_2;
									m_arrColors[ 1 ] = m_arrColors[ 5 ];
									m_arrColors[ 2 ] = rgbColor1;
									break;
								}
							case GradientVariant.Variant4:
								{
									m_arrColors[ 6 ] = rgbColor2;
									m_arrColors[ 7 ] = rgb1_2;
									m_arrColors[ 3 ] = m_arrColors[ 7 ];
									m_arrColors[ 8 ] = rgbColor1;
									m_arrColors[ 4 ] = m_arrColors[ 8 ];
									m_arrColors[ 0 ] = m_arrColors[ 4 ];
									m_arrColors[ 5 ] = rgb1_2;
									m_arrColors[ 1 ] = m_arrColors[ 5 ];
									m_arrColors[ 2 ] = rgbColor2;
									break;
								}
						}
						break;
					}
				// Cells at the same max(row distance, column distance) from an anchor corner share
				// a colour. Variant 1 anchors colour 1 at cell 0, cells 1, 3 and 4 take the
				// midpoint and the outer cells take colour 2. Variants 2, 3 and 4 anchor at cells
				// 2, 6 and 8.
				case GradientStyle.FromCorner:
					{
						switch ( m_GradientDescription.m_nVariant )
						{
							case GradientVariant.Variant1:
								{
									m_arrColors[ 0 ] = rgbColor1;
									m_arrColors[ 4 ] = rgb1_2;
									m_arrColors[ 3 ] = m_arrColors[ 4 ];
									m_arrColors[ 1 ] = m_arrColors[ 3 ];
									m_arrColors[ 8 ] = rgbColor2;
									m_arrColors[ 7 ] = m_arrColors[ 8 ];
									m_arrColors[ 6 ] = m_arrColors[ 7 ];
									m_arrColors[ 5 ] = m_arrColors[ 6 ];
									m_arrColors[ 2 ] = m_arrColors[ 5 ];
									break;
								}
							case GradientVariant.Variant2:
								{
									m_arrColors[ 2 ] = rgbColor1;
									m_arrColors[ 5 ] = rgb1_2;
									m_arrColors[ 1 ] = m_arrColors[ 5 ];
									m_arrColors[ 4 ] = m_arrColors[ 1 ];
									m_arrColors[ 7 ] = rgbColor2;
									m_arrColors[ 3 ] = m_arrColors[ 7 ];
									m_arrColors[ 8 ] = m_arrColors[ 3 ];
									m_arrColors[ 0 ] = m_arrColors[ 8 ];
									m_arrColors[ 6 ] = m_arrColors[ 0 ];
									break;
								}
							case GradientVariant.Variant3:
								{
									m_arrColors[ 6 ] = rgbColor1;
									m_arrColors[ 7 ] = rgb1_2;
									m_arrColors[ 3 ] = m_arrColors[ 7 ];
									m_arrColors[ 4 ] = m_arrColors[ 3 ];
									m_arrColors[ 5 ] = rgbColor2;
									m_arrColors[ 1 ] = m_arrColors[ 5 ];
									m_arrColors[ 8 ] = m_arrColors[ 1 ];
									m_arrColors[ 0 ] = m_arrColors[ 8 ];
									m_arrColors[ 2 ] = m_arrColors[ 0 ];
									break;
								}
							case GradientVariant.Variant4:
								{
									m_arrColors[ 8 ] = rgbColor1;
									m_arrColors[ 7 ] = rgb1_2;
									m_arrColors[ 4 ] = m_arrColors[ 7 ];
									m_arrColors[ 5 ] = m_arrColors[ 4 ];
									m_arrColors[ 0 ] = rgbColor2;
									m_arrColors[ 2 ] = m_arrColors[ 0 ];
									m_arrColors[ 6 ] = m_arrColors[ 2 ];
									m_arrColors[ 1 ] = m_arrColors[ 6 ];
									m_arrColors[ 3 ] = m_arrColors[ 1 ];
									break;
								}
						}
						break;
					}
				case GradientStyle.FromCenter:
					{
						switch ( m_GradientDescription.m_nVariant )
						{
							// Every border cell takes colour 2 and only the centre cell 4 takes
							// colour 1; variant 2 swaps them. Variants 3 and 4 have no case, so
							// the grid keeps its previous contents.
							case GradientVariant.Variant1:
								{
									m_arrColors[ 8 ] = rgbColor2;
									m_arrColors[ 6 ] = m_arrColors[ 8 ];
									m_arrColors[ 2 ] = m_arrColors[ 6 ];
									m_arrColors[ 0 ] = m_arrColors[ 2 ];
									m_arrColors[ 7 ] = rgbColor2;
									m_arrColors[ 5 ] = m_arrColors[ 7 ];
									m_arrColors[ 3 ] = m_arrColors[ 5 ];
									m_arrColors[ 1 ] = m_arrColors[ 3 ];
									m_arrColors[ 4 ] = rgbColor1;
									break;
								}
							case GradientVariant.Variant2:
								{
									m_arrColors[ 8 ] = rgbColor1;
									m_arrColors[ 6 ] = m_arrColors[ 8 ];
									m_arrColors[ 2 ] = m_arrColors[ 6 ];
									m_arrColors[ 0 ] = m_arrColors[ 2 ];
									m_arrColors[ 7 ] = rgbColor1;
									m_arrColors[ 5 ] = m_arrColors[ 7 ];
									m_arrColors[ 3 ] = m_arrColors[ 5 ];
									m_arrColors[ 1 ] = m_arrColors[ 3 ];
									m_arrColors[ 4 ] = rgbColor2;
									break;
								}
						}
						break;
					}
			}
		}

		protected void DrawLine( Graphics pGraphics, Point pt1, Point pt2, Color rgbColor )
		{
			// A new one-pixel pen is made for each stroke and disposed right after, so no pen
			// outlives the call.
			Pen pPen = new Pen( rgbColor, 1f );
			pGraphics.DrawLine( pPen, pt1, pt2 );
			pPen.Dispose();
		}

		protected void DrawHorizontal( Graphics pGraphics, int nSize )
		{
			Color rgb;
			if ( m_GradientDescription.m_nVariant == GradientVariant.Variant1 || 
				 m_GradientDescription.m_nVariant == GradientVariant.Variant2 )
			{
				// Row i gets fraction i / nSize of the way, so row 0 is exactly the first colour
				// and the last row stops one step short of the second: with nSize 4 the rows take
				// 0, 1/4, 1/2 and 3/4.
				for ( int i = 0; i < nSize; i++ )
				{
					if ( m_GradientDescription.m_nVariant == GradientVariant.Variant1 )
						rgb = this.GetColor( i, nSize, m_GradientDescription.m_rgbColor1, m_GradientDescription.m_rgbColor2 );
					else
						rgb = this.GetColor( i, nSize, m_GradientDescription.m_rgbColor2, m_GradientDescription.m_rgbColor1 );
					// The line ends at x = nSize, one past the last pixel column, so each row is
					// filled to the right edge.
					this.DrawLine( pGraphics, new Point( 0, i ), new Point( nSize, i ), rgb );
				}
			}
			else if ( m_GradientDescription.m_nVariant == GradientVariant.Variant3 ||
					  m_GradientDescription.m_nVariant == GradientVariant.Variant4 )
			{
				// Example nSize 10: nHalfSize is 5, rows 0..5 run from start to end and rows 5..9
				// run back with j 0..4, stopping at 4/5. With nSize 9, nHalfSize is 4 and row 8
				// reaches start exactly. Both loops draw row nHalfSize in the same end colour.
				int nHalfSize = nSize / 2;
				Color rgbColorEnd;
				Color rgbColorStart;
				if ( m_GradientDescription.m_nVariant == GradientVariant.Variant3 )
				{
					rgbColorStart = m_GradientDescription.m_rgbColor1;
					rgbColorEnd = m_GradientDescription.m_rgbColor2;
				}
				else
				{
					rgbColorStart = m_GradientDescription.m_rgbColor2;
					rgbColorEnd = m_GradientDescription.m_rgbColor1;
				}
				for ( int i = nHalfSize; i >= 0; i-- )
				{
					rgb = this.GetColor( i, nHalfSize, rgbColorStart, rgbColorEnd );
					this.DrawLine( pGraphics, new Point( 0, i ), new Point( nSize, i ), rgb );
				}
				for ( int i = nHalfSize, j = 0; i < nSize; i++, j++ )
				{
					rgb = this.GetColor( j, nHalfSize, rgbColorEnd, rgbColorStart );
					this.DrawLine( pGraphics, new Point( 0, i ), new Point( nSize, i ), rgb );
				}
			}
		}

		protected void DrawVertical( Graphics pGraphics, int nSize )
		{
			Color rgb;
			// Same as DrawHorizontal with x and y swapped: column i is a vertical line at fraction
			// i / nSize.
			if ( m_GradientDescription.m_nVariant == GradientVariant.Variant1 ||
				 m_GradientDescription.m_nVariant == GradientVariant.Variant2 )
			{
				for ( int i = 0; i < nSize; i++ )
				{
					if ( m_GradientDescription.m_nVariant == GradientVariant.Variant1 )
						rgb = this.GetColor( i, nSize, m_GradientDescription.m_rgbColor1, m_GradientDescription.m_rgbColor2 );
					else
						rgb = this.GetColor( i, nSize, m_GradientDescription.m_rgbColor2, m_GradientDescription.m_rgbColor1 );

					this.DrawLine( pGraphics, new Point( i, 0 ), new Point( i, nSize ), rgb );
				}
			}
			else if ( m_GradientDescription.m_nVariant == GradientVariant.Variant3 ||
					  m_GradientDescription.m_nVariant == GradientVariant.Variant4 )
			{
				// Columns follow the row logic of DrawHorizontal's variants 3 and 4: the start
				// colour at the left and right edges, the end colour at column nHalfSize.
				int nHalfSize = nSize / 2;
				Color rgbColorEnd;
				Color rgbColorStart;
				if ( m_GradientDescription.m_nVariant == GradientVariant.Variant3 )
				{
					rgbColorStart = m_GradientDescription.m_rgbColor1;
					rgbColorEnd = m_GradientDescription.m_rgbColor2;
				}
				else
				{
					rgbColorStart = m_GradientDescription.m_rgbColor2;
					rgbColorEnd = m_GradientDescription.m_rgbColor1;
				}
				for ( int i = nHalfSize; i >= 0; i-- )
				{
					rgb = this.GetColor( i, nHalfSize, rgbColorStart, rgbColorEnd );
					this.DrawLine( pGraphics, new Point( i, 0 ), new Point( i, nSize ), rgb );
				}
				for ( int i = nHalfSize, j = 0; i < nSize; i++, j++ )
				{
					rgb = this.GetColor( j, nHalfSize, rgbColorEnd, rgbColorStart );
					this.DrawLine( pGraphics, new Point( i, 0 ), new Point( i, nSize ), rgb );
				}
			}
		}

		protected void DrawDiagonalUp( Graphics pGraphics, int nSize )
		{
			Color rgb;
			// rgb_line1 holds the end colours for the upper-left triangle and rgb_line2 those for
			// the lower-right one. Variants 1 and 2 split the range at its halfway colour
			// GetColor(1, 2, ...), so the canvas runs once from one colour to the other. Variants
			// 3 and 4 run each triangle over the full range, forming a band.
			Color[] rgb_line1 = new Color[ 2 ];
			Color[] rgb_line2 = new Color[ 2 ];
			switch ( m_GradientDescription.m_nVariant )
			{
				case GradientVariant.Variant1:
					rgb_line1[ 0 ] = m_GradientDescription.m_rgbColor1;
					rgb = this.GetColor( 1, 2, m_GradientDescription.m_rgbColor1, m_GradientDescription.m_rgbColor2 );
					rgb_line1[ 1 ] = rgb; rgb_line2[ 0 ] = rgb_line1[ 1 ];
					rgb_line2[ 1 ] = m_GradientDescription.m_rgbColor2;
					break;
				case GradientVariant.Variant2:
					rgb_line1[ 0 ] = m_GradientDescription.m_rgbColor2;
					rgb = this.GetColor( 1, 2, m_GradientDescription.m_rgbColor1, m_GradientDescription.m_rgbColor2 );
					rgb_line1[ 1 ] = rgb; rgb_line2[ 0 ] = rgb_line1[ 1 ];
					rgb_line2[ 1 ] = m_GradientDescription.m_rgbColor1;
					break;
				case GradientVariant.Variant3:
					rgb_line1[ 0 ] = m_GradientDescription.m_rgbColor1;
					rgb_line1[ 1 ] = m_GradientDescription.m_rgbColor2;
					rgb_line2[ 0 ] = m_GradientDescription.m_rgbColor2;
					rgb_line2[ 1 ] = m_GradientDescription.m_rgbColor1;
					break;
				case GradientVariant.Variant4:
					rgb_line1[ 0 ] = m_GradientDescription.m_rgbColor2;
					rgb_line1[ 1 ] = m_GradientDescription.m_rgbColor1;
					rgb_line2[ 0 ] = m_GradientDescription.m_rgbColor1;
					rgb_line2[ 1 ] = m_GradientDescription.m_rgbColor2;
					break;
			}
			// Line i joins (0, i) to (i + 1, -1), covering every pixel with x + y = i; ending at y
			// = -1 carries the stroke past row 0.
			for ( int i = 0; i < nSize; i++ )
			{
				rgb = this.GetColor( i, nSize, rgb_line1[ 0 ], rgb_line1[ 1 ] );
				this.DrawLine( pGraphics, new Point( 0, i ), new Point( i + 1, -1 ), rgb );
			}
			int nSizeStep = nSize - 1;
			for ( int i = 0; i < nSize; i++ )
			{
				rgb = this.GetColor( i, nSize, rgb_line2[ 0 ], rgb_line2[ 1 ] );
				this.DrawLine( pGraphics, new Point( i, nSizeStep ), new Point( nSize, i ), rgb );
			}
		}

		protected void DrawDiagonalDown( Graphics pGraphics, int nSize )
		{
			Color rgb;
			Color[] rgb_line1 = new Color[ 2 ];
			Color[] rgb_line2 = new Color[ 2 ];
			switch ( m_GradientDescription.m_nVariant )
			{
				case GradientVariant.Variant1:
					rgb_line1[ 0 ] = m_GradientDescription.m_rgbColor1;
					rgb = this.GetColor( 1, 2, m_GradientDescription.m_rgbColor1, m_GradientDescription.m_rgbColor2 );
					rgb_line1[ 1 ] = rgb; rgb_line2[ 0 ] = rgb_line1[ 1 ];
					rgb_line2[ 1 ] = m_GradientDescription.m_rgbColor2;
					break;
				case GradientVariant.Variant2:
					rgb_line1[ 0 ] = m_GradientDescription.m_rgbColor2;
					rgb = this.GetColor( 1, 2, m_GradientDescription.m_rgbColor1, m_GradientDescription.m_rgbColor2 );
					rgb_line1[ 1 ] = rgb; rgb_line2[ 0 ] = rgb_line1[ 1 ];
					rgb_line2[ 1 ] = m_GradientDescription.m_rgbColor1;
					break;
				case GradientVariant.Variant3:
					rgb_line1[ 0 ] = m_GradientDescription.m_rgbColor1;
					rgb_line1[ 1 ] = m_GradientDescription.m_rgbColor2;
					rgb_line2[ 0 ] = m_GradientDescription.m_rgbColor2;
					rgb_line2[ 1 ] = m_GradientDescription.m_rgbColor1;
					break;
				case GradientVariant.Variant4:
					rgb_line1[ 0 ] = m_GradientDescription.m_rgbColor2;
					rgb_line1[ 1 ] = m_GradientDescription.m_rgbColor1;
					rgb_line2[ 0 ] = m_GradientDescription.m_rgbColor1;
					rgb_line2[ 1 ] = m_GradientDescription.m_rgbColor2;
					break;
			}
			// i counts down from nSize while j counts up, so each pass strokes the diagonal x - y
			// = i above the main diagonal and its mirror y - x = i below it. At i = nSize both
			// strokes sit in corners with rgb_line1[0] and rgb_line2[1]. At i = 0 both lie on the
			// main diagonal with rgb_line1[1] and rgb_line2[0], which every variant makes equal.
			for ( int i = nSize, j = 0; i >= 0; i--, j++ )
			{
				rgb = this.GetColor( i, nSize, rgb_line1[ 1 ], rgb_line1[ 0 ] );
				this.DrawLine( pGraphics, new Point( i, 0 ), new Point( nSize, j ), rgb );
				rgb = this.GetColor( i, nSize, rgb_line2[ 0 ], rgb_line2[ 1 ] );
				this.DrawLine( pGraphics, new Point( 0, i ), new Point( j, nSize ), rgb );
			}
		}

		protected void DrawFromCorner( Graphics pGraphics, int nSize )
		{
			Color rgb;
			Point pt1;
			Point pt2;
			Point pt3;
			switch ( m_GradientDescription.m_nVariant )
			{
				case GradientVariant.Variant1:
					{
						// Each L has its corner at (i, i): row i from x 0 to i and column i from
						// above the top down to i. So every pixel with max(x, y) = i gets fraction
						// i / nSize, from colour 1 at the top-left toward colour 2.
						for ( int i = 0; i < nSize; i++ )
						{
							rgb = this.GetColor( i, nSize, m_GradientDescription.m_rgbColor1, m_GradientDescription.m_rgbColor2 );
							pt1 = new Point( 0, i );
							pt2 = new Point( i, i );
							this.DrawLine( pGraphics, pt1, pt2, rgb );
							pt3 = new Point( i, -1 );
							this.DrawLine( pGraphics, pt2, pt3, rgb );
						}
						break;
					}
				case GradientVariant.Variant2:
					{
						// The L shapes are anchored at the top-right corner. The last one, at i =
						// 0, is column 0.
						for ( int i = nSize, j = 0; i >= 0; i--, j++ )
						{
							// i = nSize gives exactly colour 1 at the top-right anchor and i = 0
							// gives colour 2.
							rgb = this.GetColor( i, nSize, m_GradientDescription.m_rgbColor2, m_GradientDescription.m_rgbColor1 );
							pt1 = new Point( i, 0 );
							pt2 = new Point( i, j );
							this.DrawLine( pGraphics, pt1, pt2, rgb );
							pt3 = new Point( nSize, j );
							this.DrawLine( pGraphics, pt2, pt3, rgb );
						}
						break;
					}
				case GradientVariant.Variant3:
					{
						// The L shapes are anchored at the bottom-left corner. j starts at nSize,
						// which is one pixel below the canvas, so the first L is partly clipped;
						// the last, at j = 0, is row 0.
						for ( int i = 0, j = nSize; i <= nSize; i++, j-- )
						{
							// Colour runs from colour 1 on the first, partly clipped L to exactly
							// colour 2 on row 0 at i = nSize.
							rgb = this.GetColor( i, nSize, m_GradientDescription.m_rgbColor1, m_GradientDescription.m_rgbColor2 );
							pt1 = new Point( i, j );
							pt2 = new Point( 0, j );
							this.DrawLine( pGraphics, pt2, pt1, rgb );
							this.DrawLine( pGraphics, pt1, new Point( i, nSize ), rgb );
						}
						break;
					}
				case GradientVariant.Variant4:
					{
						// The Ls share corners (i, i) on the main diagonal and reach right and
						// down, so they nest around the bottom-right corner. i = nSize gives
						// colour 1 there, and i = 0 paints row 0 and column 0 in colour 2.
						for ( int i = nSize; i >= 0; i-- )
						{
							rgb = this.GetColor( i, nSize, m_GradientDescription.m_rgbColor2, m_GradientDescription.m_rgbColor1 );
							pt1 = new Point( i, i );
							pt2 = new Point( nSize, i );
							this.DrawLine( pGraphics, pt2, pt1, rgb );
							pt3 = new Point( i, nSize );
							this.DrawLine( pGraphics, pt1, pt3, rgb );
						}
						break;
					}
			}
		}

		protected void DrawFromCenter( Graphics pGraphics, int nSize )
		{
			Color rgb;
			Color rgbCenterColor, rgbEdgeColor;
			int nCurrentX, nCurrentY, nStep;
			// Both branches set the same values, (nSize + 1) / 2, so 5 gives 3 and 4 gives 2.
			if ( nSize % 2 != 0 )
			{
				nCurrentX = ( nSize + 1 ) / 2;
				nCurrentY = nCurrentX;
				nStep = nCurrentY;
			}
			else
			{
				nCurrentX = ( nSize + 1 ) / 2;
				nCurrentY = nCurrentX;
				nStep = nCurrentY;
			}
			// Only variants 1 and 2 set these; any other variant leaves both as the default Color,
			// whose channels are 0, so GetColor returns opaque black for every square.
			rgbCenterColor = new Color();
			rgbEdgeColor = new Color();
			switch ( m_GradientDescription.m_nVariant )
			{
				case GradientVariant.Variant1:
					rgbCenterColor = m_GradientDescription.m_rgbColor1;
					rgbEdgeColor = m_GradientDescription.m_rgbColor2;
					break;
				case GradientVariant.Variant2:
					rgbCenterColor = m_GradientDescription.m_rgbColor2;
					rgbEdgeColor = m_GradientDescription.m_rgbColor1;
					break;
			}
			// Squares are painted largest first, so each smaller one overwrites the middle of the
			// last. nCurrentX grows by one per pass while nCurrentY stays fixed, so pass k (i =
			// nStep - k) fills the square at (k, k) with side 2i. Example nSize 5, nStep 3:
			// (0,0,6,6) is clipped to the canvas, then (1,1,4,4) and (2,2,2,2), and the i = 0
			// square at (3,3) has side 0.
			for ( int i = nStep; i >= 0; i-- )
			{
				// i = nStep gives the edge colour, and each smaller square moves 1/nStep toward
				// the centre colour.
				rgb = this.GetColor( i, nStep, rgbCenterColor, rgbEdgeColor );
				SolidBrush pBrush = new SolidBrush( rgb );
				int nRect_Size = i * 2, nRectX, nRectY;
				nRectX = nCurrentX - nStep;
				nRectY = ( nStep - nCurrentY ) + nRectX;
				pGraphics.FillRectangle( pBrush, nRectX, nRectY, nRect_Size, nRect_Size );
				pBrush.Dispose();
				nCurrentX += 1;
			}
		}

		// Fields
	protected int m_nGradientStep;
	/// <summary>
	/// Set by CreateGradient and read by every Init and Draw method for the style, the variant and
	/// the two end colours.
	/// </summary>
	protected GLGradientDescription m_GradientDescription;
	/// <summary>
	/// 3x3 key-colour grid indexed row*3+column, rewritten on each call by InitGradientColors.
	/// </summary>
	protected Color[] m_arrColors;
	/// <summary>
	/// Centre colour of each grid quarter, indexed row*2+column, written by InitCenterPoints.
	/// </summary>
	protected Color[] m_arrCenterColors;
	protected Point[] m_arrPoints;
	/// <summary>
	/// Diagonal choice for each quarter, [row, column], reallocated by InitObjectShift on each
	/// call.
	/// </summary>
	protected int[,] m_arrObjectShift;
	protected static int[,] c_arrIndices;
	}
}
