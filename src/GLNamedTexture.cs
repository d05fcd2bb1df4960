/*
 * Builds a texture from a bitmap and tags it with a name, so textures compare by name, border
 * color and border flag rather than by image content.
 */
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Xceed.Chart.GLCore {
	/// <summary>
	/// Internal class used by GLRenderer for named texture management.
	/// </summary>
	[ClassInterface( ClassInterfaceType.AutoDual )]
	public class GLNamedTexture : GLTexture {
		public GLNamedTexture( GLDevice pDevice ) : base( pDevice ) { }


		protected string m_pName;


		public void Create( string pName, Bitmap pBitmap, [MarshalAs( UnmanagedType.U1 )] bool bHasBorder, Color BorderColor, InterpolationMode nInterpolationMode, GLTextureImportMode nImportMode )
		{
			// The name is set after CreateFromBitmap, so if that call throws, the name keeps its
			// previous value.
			this.CreateFromBitmap( pBitmap, bHasBorder, BorderColor, nInterpolationMode );
			this.m_pName = pName;
		}

		[return: MarshalAs( UnmanagedType.U1 )]
		public override bool Equals( object pObject )
		{
			GLNamedTexture pNamed = pObject as GLNamedTexture;
			// Null, or an object of any other type, is never equal.
			if( pNamed == null )
				return false;

			return( ( pNamed.m_pName == this.m_pName )
				&& ( pNamed.BorderColor == this.BorderColor )
				&& ( pNamed.HasBorder == this.HasBorder ) );
		}


		public string Name
		{
			get { return this.m_pName; }
		}

	}

}
