/*
 * Adds no behavior to GLCutEdgeRect; it is only a distinct type with a parameterless constructor.
 */
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GLCore
{
	public class GLCutEdgeRect2D : GLCutEdgeRect
	{
		public GLCutEdgeRect2D()
		{
		}
	}
}
