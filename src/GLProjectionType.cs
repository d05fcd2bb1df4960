namespace Xceed.Chart.GLCore {
	/// <summary>
	/// Specifies the type of projection used to render a scene.
	/// </summary>
	public enum GLProjectionType {
		/// <summary>
		/// Renders in perspective mode, which means that parallel lines appear to intersect at a vanishing point.
		/// </summary>
		Perspective,

		/// <summary>
		/// Renders in orthogonal mode, which means that parallel lines remain parallel.
		/// </summary>
		Orthogonal,

		/// <summary>
		/// Renders in orthogonal mode, much like the <b>Orthogonal</b> type, but automatically builds the projection
		/// matrix from the render surface dimensions.
		/// </summary>
		OrthogonalViewport,
	}

}
