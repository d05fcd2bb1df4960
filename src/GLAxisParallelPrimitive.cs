using System.Xml.Serialization;

namespace Xceed.Chart.GLCore {
	/// <summary>
	/// Center and Dimensions are public mutable fields that callers change directly.
	/// </summary>
	public class GLAxisParallelPrimitive : GLPrimitive {

		public GLVector Center;
		public GLVector Dimensions;

		/// <summary>
		/// The texture face of an upright side: the texture spans the front of the bounding box,
		/// left to right and bottom to top. Queued vertices are drawn first, with the face they
		/// were built with.
		/// </summary>
		protected unsafe void SetSideTextureFace() {
			GLVector v1 = new GLVector( Center.x - Dimensions.x * 0.5f, Center.y - Dimensions.y * 0.5f, Center.z );
			GLVector v2 = new GLVector( v1.x, Center.y + Dimensions.y * 0.5f, Center.z );
			GLVector v3 = new GLVector( Center.x + Dimensions.x * 0.5f, v1.y, Center.z );
			m_pArray->Flush();
			m_pDevice.CurrentTexture.SetTextureGenerationPlanes( ref v1, ref v2, ref v3 );
		}

		/// <summary>
		/// The texture face of a horizontal cap at height y: the texture spans the bounding box's
		/// x and z, front to back.
		/// </summary>
		protected unsafe void SetCapTextureFace( float y ) {
			GLVector v1 = new GLVector( Center.x - Dimensions.x * 0.5f, y, Center.z + Dimensions.z * 0.5f );
			GLVector v2 = new GLVector( v1.x, y, Center.z - Dimensions.z * 0.5f );
			GLVector v3 = new GLVector( Center.x + Dimensions.x * 0.5f, y, v1.z );
			m_pArray->Flush();
			m_pDevice.CurrentTexture.SetTextureGenerationPlanes( ref v1, ref v2, ref v3 );
		}

	}

}
