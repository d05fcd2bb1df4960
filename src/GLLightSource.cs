/*
 * Stores one light's spot cutoff and exponent, three attenuation factors, position, direction, and
 * ambient, diffuse and specular colors, and round-trips all of them through named serialization
 * entries. The float settings are read back through Internal getters hidden from editors. The
 * serialization constructor and GetObjectData must use the same ten keys for a saved light to load
 * again.
 */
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
		protected float m_fConstantAttenuation;
		protected float m_fLinearAttenuation;
		protected float m_fQuadraticAttenuation;
		protected float m_fSpotExponent;

		/// <summary>
		/// Position, direction and the three colors share the GLInternal4DVector type, whose layout
		/// is not defined in this class.
		/// </summary>
		protected GLInternal4DVector m_Position;
		protected GLInternal4DVector m_Direction;
		protected GLInternal4DVector m_SpecularColor;
		protected GLInternal4DVector m_AmbientColor;
		protected GLInternal4DVector m_DiffuseColor;


		public GLLightSource()
		{
		}

		protected GLLightSource( SerializationInfo info, StreamingContext context )
		{
			// Entries are looked up by name, so their order does not matter, but each of the ten
			// keys must be present or the lookup throws.
			m_fSpotCutoff = info.GetSingle( "SpotCutoff" );
			m_fConstantAttenuation = info.GetSingle( "ConstantAttenuation" );
			m_fLinearAttenuation = info.GetSingle( "LinearAttenuation" );
			m_fQuadraticAttenuation = info.GetSingle( "QuadraticAttenuation" );
			m_fSpotExponent = info.GetSingle( "SpotExponent" );
			// GetValue returns object, so each vector has to be cast back to GLInternal4DVector.
			m_Position = (GLInternal4DVector)info.GetValue( "Position", typeof( GLInternal4DVector ) );
			m_Direction = (GLInternal4DVector)info.GetValue( "Direction", typeof( GLInternal4DVector ) );
			m_SpecularColor = (GLInternal4DVector)info.GetValue( "SpecularColor", typeof( GLInternal4DVector ) );
			m_AmbientColor = (GLInternal4DVector)info.GetValue( "AmbientColor", typeof( GLInternal4DVector ) );
			m_DiffuseColor = (GLInternal4DVector)info.GetValue( "DiffuseColor", typeof( GLInternal4DVector ) );
		}

		/// <summary>
		/// Virtual so a derived light can add entries; an override that skips this call leaves the
		/// base keys unwritten, and the constructor then fails on load.
		/// </summary>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "SpotCutoff", m_fSpotCutoff );
			info.AddValue( "ConstantAttenuation", m_fConstantAttenuation );
			info.AddValue( "LinearAttenuation", m_fLinearAttenuation );
			info.AddValue( "QuadraticAttenuation", m_fQuadraticAttenuation );
			info.AddValue( "SpotExponent", m_fSpotExponent );
			info.AddValue( "Position", m_Position );
			info.AddValue( "Direction", m_Direction );
			info.AddValue( "SpecularColor", m_SpecularColor );
			info.AddValue( "AmbientColor", m_AmbientColor );
			info.AddValue( "DiffuseColor", m_DiffuseColor );
		}

		/// <summary>
		/// Returns the raw stored value with no conversion or range check; EditorBrowsable hides
		/// these getters from designers and IntelliSense.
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
