namespace Xceed.Chart.GLCore {
	/// <summary>
	/// Specifies the type of event of a user interaction.
	/// </summary>
	public enum MouseAction {
		/// <summary>
		/// Mouse button is pressed over a surface.
		/// </summary>
		maMouseDown,
		/// <summary>
		/// Mouse button is released over a surface.
		/// </summary>
		maMouseUp,
		/// <summary>
		/// Mouse moves over a surface.
		/// </summary>
		maMouseMove,
		/// <summary>
		/// Mouse leaves a surface.
		/// </summary>
		maMouseLeave,
		/// <summary>
		/// Mouse enters a surface.
		/// </summary>
		maMouseEnter,
		/// <summary>
		/// Mouse hovers a surface.
		/// </summary>
		maMouseHover,
		/// <summary>
		/// Mouse wheel changes.
		/// </summary>
		maMouseWheel,
	}

}
