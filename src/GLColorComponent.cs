namespace Xceed.Chart.GLCore {
	/// <summary>
	/// Specifies the parts of the <b>GLColor</b> structure.
	/// </summary>
	public enum GLColorComponent {
		/// <summary>
		/// <b>R</b> component of the GLColor structure.
		/// </summary>
		R,
		/// <summary>
		/// <b>G</b> component of the GLColor structure.
		/// </summary>
		G,
		/// <summary>
		/// <b>B</b> component of the GLColor structure.
		/// </summary>
		B,
		/// <summary>
		/// <b>A</b> component of the GLColor structure.
		/// </summary>
		A,
	}

}
