namespace Xceed.Chart.GLCore {
	/// <summary>
	/// Enumerates the different point shapes.
	/// </summary>
	public enum PointShape {

		/// <summary>
		/// Circle point.
		/// </summary>
		Circle,
		/// <summary>
		/// Rectangle point.
		/// </summary>
		Rectangle,
		/// <summary>
		/// Line point.
		/// </summary>
		Line,

	}

}
