/*
 * Lets a caller query the scene size and offset as 3D vectors, and the horizontal and vertical 2D
 * margins as Size values.
 */
using System.Drawing;
using System.ComponentModel;

namespace Xceed.Chart.GLCore {
	/// <summary>
	/// Interface for the scene dimensions.
	/// </summary>
	public interface ISceneDimensionsCallback {

		[EditorBrowsable( EditorBrowsableState.Never )]
		GLVector GetSceneDimensions();

		[EditorBrowsable( EditorBrowsableState.Never )]
		GLVector GetSceneOffset();

		[EditorBrowsable( EditorBrowsableState.Never )]
		Size GetScene2DXMargin();

		[EditorBrowsable( EditorBrowsableState.Never )]
		Size GetScene2DYMargin();

	}
}
