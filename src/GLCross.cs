/*
 * An axis-parallel primitive adding only an empty constructor.
 */
namespace Xceed.Chart.GLCore
{	
	public class GLCross:GLAxisParallelPrimitive
	{
		public GLCross ()
		{
			// empty constructor
		}
	}
}
