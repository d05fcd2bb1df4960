using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.VisualC;
using System.Drawing;

namespace Xceed.Chart.GLCore
{
	/// <summary>
	/// A GLTexture whose image is an advanced gradient, together with the description it was built
	/// from.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class GLAdvancedGradientTexture : GLTexture
	{
		public GLAdvancedGradientTexture( GLDevice pDevice ) : base( pDevice )
		{
			// Without a callback, filling the copy in Create releases no texture.
			m_pDescription = new GLAdvancedGradientDescription( null );
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void Create(GLAdvancedGradientDescription rDescription,Boolean bHasBorder, Color BorderColor)
		{
			GLAdvancedGradientCreator GradientCreator = new GLAdvancedGradientCreator();
			Bitmap oTextureMap;
			Size szSize;
	
			// Because the size is square and dithering is off, Create draws straight into the
			// bitmap with no resize pass.
			szSize = new Size(256,256);
			
			// The bitmap is generated from rDescription before that description is copied into
			// m_pDescription.
			oTextureMap = GradientCreator.Create(rDescription,szSize ,false);

			//Update the gradient description
			GLAdvancedGradientDescription.op_Assign(this.m_pDescription,rDescription);

			//Update the texture
			// m_pDescription now holds a copy of rDescription, so later changes to rDescription do
			// not alter what this texture reports.
			this.CreateFromBitmap(oTextureMap,bHasBorder,
				BorderColor,System.Drawing.Drawing2D.InterpolationMode.Default);

			// Create handed ownership of the bitmap to this method, so it is disposed once the
			// texture has been built from it.
			oTextureMap.Dispose();
		}
		
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public GLAdvancedGradientDescription AdvancedGradientDescription
		{
			// Returns the stored instance, not a copy.
			get{return this.m_pDescription;}
		}

		protected GLAdvancedGradientDescription m_pDescription;
	}
}
