using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Xceed.Chart.GLCore
{
    // Defines a background consisting of a texture applied to a quad measuring
    // the size of the rendering context.

	[
	ClassInterface(ClassInterfaceType.AutoDual)
	]
	public class GLBackgroundTexture : GLBackground
    {
        // Texture that will be used to build the texture background.

        protected GLTexture m_pTexture;

        // Texture mapper describing the mapping of the texture onto quad.

        protected GLTextureMapper m_pTextureMapper;

        // Constructs a GLBackground object from the device pDevice, texture used to render the quad and texture mapper

		public GLBackgroundTexture( GLDevice pDevice, GLTexture pTexture, GLTextureMapper pTextureMapper ): base( pDevice )
		{
			m_pTexture = pTexture;
			// The background takes a reference on the texture, and Dispose releases it. A null
			// texture throws here.
			m_pTexture.AddRef();
			m_pTextureMapper = pTextureMapper;
        }

        // Public dispose function.

        public override void Dispose()
        {
            GC.SuppressFinalize(this);

            // The texture is released only once, because the field is cleared after Release, so a
            // second Dispose does nothing.
            if( this.m_pTexture != null )
            {
                this.m_pTexture.Release();
                this.m_pTexture = null;
            }
        }

        // Clears the buffers and renders the texture over the whole surface.
		
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public override void Render()
		{
			GLQuad q;
			Size szSurfaceSize;

			szSurfaceSize = m_pDevice.RenderSurface.SurfaceDimensions;
		
			// Only immediate mode draws the quad; other render modes just clear the color and
			// depth buffers.
			if( m_pDevice.RenderMode != GLRenderMode.rmImage )
		    {
			    NativeMethods.glClear( NativeMethods.GL_COLOR_BUFFER_BIT|NativeMethods.GL_DEPTH_BUFFER_BIT );
		    }
		    else
		    {
			    NativeMethods.glDisable( NativeMethods.GL_DEPTH_TEST );
			    NativeMethods.glDisable( NativeMethods.GL_LIGHTING );
			    NativeMethods.glClear( NativeMethods.GL_DEPTH_BUFFER_BIT );
			    // Depth writes and depth testing are turned off so the background never hides the
			    // geometry drawn after it. Both are turned back on at the end.
			    NativeMethods.glDepthMask( 0 );		
			    m_pDevice.SetTexture( m_pTexture, m_pTextureMapper );
			    NativeMethods.glColor3f( 1.0F, 1.0F, 1.0F );
			    q = m_pDevice.Quad;
			    // The quad reaches one pixel past every edge of the surface, so rounding leaves no
			    // uncovered border.
			    q.v1.x = -1;
			    q.v1.y = -1;
			    q.v1.z = 0.5F;
			    q.v2.x = -1;
			    q.v2.y = szSurfaceSize.Height + 1;
			    q.v2.z = 0.5F;
			    q.v3.x = szSurfaceSize.Width + 1;
			    q.v3.y = szSurfaceSize.Height + 1;
			    q.v3.z = 0.5F;
			    q.v4.x = szSurfaceSize.Width + 1;
			    q.v4.y = -1;
			    q.v4.z = 0.5F;

                if (null != m_pDevice.CurrentTexture)
                {
                    // Texture generation planes come from three corners of the quad, so the
                    // texture is stretched over the whole surface.
                    m_pDevice.CurrentTexture.SetTextureGenerationPlanes(ref q.v2, ref q.v1, ref q.v3);
                }
			    q.Render();
			    NativeMethods.glDepthMask( 1 );
			    NativeMethods.glEnable( NativeMethods.GL_DEPTH_TEST );			
		    }
        }
    }
}
