/*
 * Builds a texture from a generated two-color pattern and records the pattern type and colors
 * used, which the read-only properties then expose.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Xceed.Chart.GLCore {

	/// <summary>
	/// Internal class used by GLRenderer for texture management.
	/// </summary>
	[ClassInterface( ClassInterfaceType.AutoDual )]
	public class GLPatternTexture : GLTexture {
		public GLPatternTexture( GLDevice pDevice ) : base( pDevice ) { }


		protected PatternType m_nType;
		protected Color m_Color1;
		protected Color m_Color2;


		public void Create( PatternType nPatternType, Color Color1, Color Color2,
			[MarshalAs( UnmanagedType.U1 )] bool bHasBorder, Color BorderColor )
		{
			// The fields are set before the bitmap is built, so they change even if pattern
			// creation throws.
			this.m_nType = nPatternType;
			this.m_Color1 = Color1;
			this.m_Color2 = Color2;

			// The pattern is always drawn into a fixed 64 by 64 pixel bitmap.
			Bitmap pPatternBitmap = new Xceed.Chart.GLCore.GLPatternCreator().CreatePattern(
				nPatternType,
				Color1,
				Color2,
				new Size( 64, 64 ),
				false );


			// Nearest-neighbor sampling keeps the pattern's hard pixel edges; the temporary bitmap
			// is disposed right after this call.
			this.CreateFromBitmap( pPatternBitmap, bHasBorder, BorderColor, InterpolationMode.NearestNeighbor );
			pPatternBitmap.Dispose();
		}


		public PatternType Type
		{
			get { return this.m_nType; }
		}

		public Color Color1
		{
			get { return m_Color1; }
		}

		public Color Color2
		{
			get { return m_Color2; }
		}

	}

}
