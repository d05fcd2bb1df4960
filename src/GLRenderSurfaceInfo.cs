/*
 * Describes a render surface by size, host control, bits per pixel and whether rendering goes to a
 * bitmap; == holds only when all four match, the control compared by reference.
 */
using System.Drawing;
using System.Windows.Forms;


namespace Xceed.Chart.GLCore
{
  internal struct GLRenderSurfaceInfo
  {
    #region Fields

    public Size m_SurfaceDimensions;
    public Control m_pOuterControl;
    public int m_nBitsPerPixel;
    public bool m_bRenderToBitmap;

    #endregion

    /// <summary>
    /// Turns bitmap rendering on; default(GLRenderSurfaceInfo) or a new array skips this
    /// constructor and leaves it false.
    /// </summary>
    public GLRenderSurfaceInfo()
    {
      m_SurfaceDimensions = new Size();
      m_pOuterControl = null;
      m_nBitsPerPixel = 0;
      m_bRenderToBitmap = true;
    }

    #region Operators overload
    public static bool operator==(GLRenderSurfaceInfo pInfo1, GLRenderSurfaceInfo pInfo2)
    {
      return  (pInfo1.m_SurfaceDimensions == pInfo2.m_SurfaceDimensions &&
               pInfo1.m_pOuterControl == pInfo2.m_pOuterControl &&
               pInfo1.m_nBitsPerPixel == pInfo2.m_nBitsPerPixel &&
               pInfo1.m_bRenderToBitmap == pInfo2.m_bRenderToBitmap);
    }

    public static bool operator!=(GLRenderSurfaceInfo pInfo1, GLRenderSurfaceInfo pInfo2)
    {
      return !(pInfo1 == pInfo2);
    }
    #endregion
  }
}
