/*
 * A cone drawn in one call without a texture, or with one as side then base, each with its own
 * array setup and texture mapping.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Xceed.Chart.GLCore
{
  public partial class GLCone:GLAxisParallelPrimitive
  {
    public GLCone()
    {
      m_nLevelOfDetail = 17;
    }
  	
    [EditorBrowsable (EditorBrowsableState.Never)]
    public override unsafe void Render ()
    {
      if (m_pDevice.CurrentTexture == null)
        DrawConeAndBase();
      else
      {
        NativeMethods.SetupConeArray(m_pArray);
        SetConeTextureFace ();
        DrawCone ();

        NativeMethods.SetupBaseArray(m_pArray);
        SetBaseTextureFace ();
        DrawBase ();
      }
    }



    /// <summary>
    /// Clamped to 1..85: zero or less becomes 1, and 100 becomes 85.
    /// </summary>
    public int LevelOfDetail
    {
      set		
      { 
        if (value <= 0)
          value = 1;
        else if (value > 85)
          value = 85;
        m_nLevelOfDetail = value; 
      }
      get		
      {
        return m_nLevelOfDetail; 
      }
    }

    /// <summary>
    /// Pi divided by the level of detail; the default 17 gives about 0.185 radians.
    /// </summary>
    protected float GetIncrementAngleFromLOD ()
    {
      return (float)Math.PI / m_nLevelOfDetail;
    }


    protected int m_nLevelOfDetail;
  }
}
