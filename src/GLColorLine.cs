/*
 * A primitive whose RenderBorder override draws nothing, so no border appears.
 */
using System.Runtime.CompilerServices;

namespace Xceed.Chart.GLCore
{
  public class GLColorLine:GLPrimitive
  {
    #region Methods overrides
    public override void RenderBorder()
    {
      //DoNothing
    }
    #endregion
  }
}
