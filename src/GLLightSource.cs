using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Xceed.Chart.GLCore {
	/// <summary>
	/// Represents a light source.
	/// </summary>
	[ClassInterface( ClassInterfaceType.AutoDual )]
	[Serializable]
	public partial class GLLightSource : ISerializable {

		// ATTRIBUTES

		protected float m_fSpotCutoff;
		/// <summary>
		/// The three attenuation factors are kept separate and returned unchanged by the accessors
		/// below; no range is checked here.
		/// </summary>
		protected float m_fConstantAttenuation;
		protected float m_fLinearAttenuation;
		protected float m_fQuadraticAttenuation;
		protected float m_fSpotExponent;

		/// <summary>
		/// Position, direction and the three colors share the bd type, whose layout is not defined
		/// in this class.
		/// </summary>
		protected bd m_Position;
		protected bd m_Direction;
		protected bd m_SpecularColor;
		protected bd m_AmbientColor;
		protected bd m_DiffuseColor;


		/// <summary>
		/// These Internal getters expose raw field values without validation, so any value assigned
		/// elsewhere reaches the caller as is.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public float GetSpotCutoffInternal()
		{
			return m_fSpotCutoff;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public float GetConstantAttenuationInternal()
		{
			return m_fConstantAttenuation;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public float GetLinearAttenuationInternal()
		{
			return m_fLinearAttenuation;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public float GetQuadraticAttenuationInternal()
		{
			return m_fQuadraticAttenuation;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public float GetSpotExponentInternal()
		{
			return m_fSpotExponent;
		}

	}

}
