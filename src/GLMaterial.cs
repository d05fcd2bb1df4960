/*
 * Each colour setter replaces its RGBA array of four floats. The serialization constructor and
 * GetObjectData store and restore the four colour arrays and the shininess under the fixed names
 * "Ambient", "Diffuse", "Specular", "Emissive" and "Shininess".
 */
using System;
using System.Runtime.Serialization;

namespace Xceed.Chart.GLCore 
{
	// GLMaterial
	public partial struct GLMaterial
	{
		// Each setter stores a new array, so a copy of the struct made earlier keeps its own
		// colour instead of sharing the changed one.
		public void SetAmbient(float r, float g, float b, float a)
		{
			m_ambient = new float[] { r, g, b, a };
		}
		
		public void SetDiffuse(float r, float g, float b, float a)
		{
			m_diffuse = new float[] { r, g, b, a };
		}
		
		public void SetSpecular(float r, float g, float b, float a)
		{
			m_specular = new float[] { r, g, b, a };
		}
		
		public void SetEmissive(float r, float g, float b, float a)
		{
			m_emissive = new float[] { r, g, b, a };
		}
		
		/// <summary>
		/// These keys must match the ones GetObjectData writes: GetValue throws a
		/// SerializationException when a name is missing.
		/// </summary>
		private GLMaterial(SerializationInfo info, StreamingContext context)
		{
			m_ambient = (float[])info.GetValue("Ambient", typeof(float[]));
			m_diffuse = (float[])info.GetValue("Diffuse", typeof(float[]));
			m_specular = (float[])info.GetValue("Specular", typeof(float[]));
			m_emissive = (float[])info.GetValue("Emissive", typeof(float[]));
			m_shininess = info.GetSingle("Shininess");
		}
		
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Ambient", m_ambient);
			info.AddValue("Diffuse", m_diffuse);
			info.AddValue("Specular", m_specular);
			info.AddValue("Emissive", m_emissive);
			info.AddValue("Shininess", m_shininess);
		}
	}
}
