namespace Xceed.Chart.GLCore {
	/// <summary>
	/// Specifies the type of imports that can be performed on bitmaps.
	/// </summary>
	public enum GLTextureImportMode {

		/// <summary>
		/// Used to indicate that the bitmap contains RGB colors.
		/// </summary>
		timRGB,
		/// <summary>
		/// Used to indicate that the bitmap contains gray scale values.
		/// </summary>
		timGrayScale,
		/// <summary>
		/// Used to indicate that the bitmap contains negative gray scale values.
		/// </summary>
		timGrayScaleInvert,

	}

}
