namespace Xceed.Chart.GLCore {
	/// <summary>
	/// Specifies the current rendering mode.
	/// </summary>
	public enum GLRenderMode {
		/// <summary>
		/// Used for standard imaging.
		/// </summary>
		rmImage,
		/// <summary>
		/// Used to render for selection.
		/// </summary>
		rmSelection,
		/// <summary>
		/// Used to render for masking.
		/// </summary>
		rmMask,
	}

}
