/*
 * Each type here is an empty subclass, so it gets all its behaviour from the base it names, and
 * only its type tells it apart.
 */
namespace Xceed.Chart.GLCore
{
	// The primitives that GLDevice creates and that add nothing to the base their siblings share.
	public class GLPyramid : GLAxisParallelPrimitive { }
	public class GLInvertedPyramid : GLAxisParallelPrimitive { }
	public class GLIntersectedPyramid : GLIntersectedPrimitive { }
	public class GLPie : GLSegmentPrimitive { }
	public class GLLine : GLPrimitive { }
	public class GLTriangle : GLPrimitive { }
	public class GLDiamond2D : GLAxisParallelPrimitive { }
	public class GLTriangle2D : GLAxisParallelPrimitive { }
	public class GLInvertedTriangle2D : GLAxisParallelPrimitive { }
	public class GLRectangle : GLAxisParallelPrimitive { }
	/// <summary>
	/// GLRectangle2D inherits through GLRectangle, and GLEllipse2D through GLEllipse, so an "is"
	/// check for the 3D type also matches them.
	/// </summary>
	public class GLRectangle2D : GLRectangle { }
	public class GLEllipse : GLAxisParallelPrimitive { }
	public class GLEllipse2D : GLEllipse { }
	public class GLSmoothEdgeRect2D : GLAxisParallelPrimitive { }
	public class GLStar : GLAxisParallelPrimitive { }
	public class GLDiagonalCross : GLAxisParallelPrimitive { }
	public class GL2SidedQuad : GLQuad { }
	/// <summary>
	/// GLTriangle adds nothing itself, so this type's behaviour comes from GLPrimitive.
	/// </summary>
	public class GL2SidedTriangle : GLTriangle { }
	public class GLSmoothEdgeBar : GLEdgeBar { }
	public class GLCutEdgeBar : GLEdgeBar { }
}
