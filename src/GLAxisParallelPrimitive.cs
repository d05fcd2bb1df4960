using System.Xml.Serialization;

namespace Xceed.Chart.GLCore {
	/// <summary>
	/// Center and Dimensions are public mutable fields that callers change directly.
	/// </summary>
	public class GLAxisParallelPrimitive : GLPrimitive {

		public GLVector Center;
		public GLVector Dimensions;

	}

}
