using System.ComponentModel;

namespace Xceed.Chart.GLCore {
	/// <summary>
	/// Interface for the AdvancedGradient caching.
	/// </summary>
	public interface IAdvancedGradientCallback {

		/// <summary>
		/// Called so the implementer can drop a cached advanced gradient texture.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		void OnReleaseAdvancedGradientTexture();

	}

}
