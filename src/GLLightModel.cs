/*
 * Holds the scene-wide lighting settings: whether lighting is on, local viewpoint lighting, and
 * the global ambient color. These are saved and restored through custom serialization with named
 * entries. Light sources are reached through two virtual hooks, which in this class report none.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Xceed.Chart.GLCore {
	/// <summary>
	/// Represents a set of lights the defines the global color of the scene.
	/// </summary>
	[ClassInterface( ClassInterfaceType.AutoDual )]
	[Serializable]
	public partial class GLLightModel : ISerializable {

		// ATTRIBUTES

		protected bool m_bEnableLighting;
		protected GLDevice m_pDevice;

		protected bool m_bLocalViewpointLighting;
		protected GLInternal4DVector m_GlobalAmbientLightColor;


		public GLLightModel()
		{
		}

		/// <summary>
		/// The device is not serialized; SetDevice gives it again after loading.
		/// </summary>
		protected GLLightModel( SerializationInfo info, StreamingContext context )
		{
			m_bEnableLighting = info.GetBoolean( "EnableLighting" );
			m_bLocalViewpointLighting = info.GetBoolean( "LocalViewpointLighting" );
			m_GlobalAmbientLightColor = (GLInternal4DVector)info.GetValue( "GlobalAmbientLightColor", typeof( GLInternal4DVector ) );
		}

		/// <summary>
		/// Key names must match those read by the serialization constructor, or loading throws for
		/// the missing entry.
		/// </summary>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "EnableLighting", m_bEnableLighting );
			info.AddValue( "LocalViewpointLighting", m_bLocalViewpointLighting );
			info.AddValue( "GlobalAmbientLightColor", m_GlobalAmbientLightColor );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public void SetDevice( GLDevice pDevice )
		{
			m_pDevice = pDevice;
		}

		/// <summary>
		/// The base reports zero sources; a derived model overrides this together with
		/// GetLightSource.
		/// </summary>
		protected virtual int GetLightSourceCount()
		{
			return 0;
		}

		protected virtual GLLightSource GetLightSource( int nIndex )
		{
			return null;
		}

	}

}
