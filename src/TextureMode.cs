namespace Xceed.Chart.GLCore {
	/// <summary>
	/// Specifies the texture coordinate generation mode for textured primitives.
	/// </summary>
	public enum TextureMode {
		/// <summary>
		/// Coordinates will correspond to the vertex coordinates. This mode is appropriate for
		/// standard texture-mapping functions.
		/// </summary>
		ObjectLinear,
		/// <summary>
		/// Coordinates are unaffected by transformations applied to the scene, and remain at a fixed
		/// position relative to the viewpoint. This mode is appropriate for environment-mapping functions.
		/// </summary>
		EyeLinear,
		/// <summary>
		/// The reflection vector is used as the input to a sphere-mapping function that generates
		/// texture coordinates. This mode is appropriate for environment-mapping functions.
		/// </summary>
		SphereMap,
	}

}
