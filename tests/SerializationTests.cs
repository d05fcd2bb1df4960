/*
 * Checks that material and lighting state survives a BinaryFormatter round trip. Each test builds
 * an object and sets its state, through public setters or by reflection straight into private
 * fields. It then serializes and deserializes the object in memory and reads the copy back through
 * getters or the same field lookup. Get and Set look fields up by their private names. A renamed
 * field makes GetField return null, so the test fails with a NullReferenceException rather than an
 * assertion.
 */
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using Xceed.Chart.GLCore;
using Xunit;

namespace GLCore.Tests
{
	public class SerializationTests
	{
		/// <summary>
		/// Matches instance fields of any visibility, so the private m_ fields can be read and
		/// written; static fields are never matched.
		/// </summary>
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>
		/// Writes into one memory stream, rewinds it, and reads a new object graph back from the
		/// same stream. Without resetting Position, Deserialize would start at the end of the
		/// written data and fail. The assertions therefore see only state that passed through the
		/// formatter.
		/// </summary>
		static T RoundTrip<T>(T value)
		{
			BinaryFormatter formatter = new BinaryFormatter();
			using (MemoryStream stream = new MemoryStream())
			{
				formatter.Serialize(stream, value);
				stream.Position = 0;
				return (T)formatter.Deserialize(stream);
			}
		}

		static object Get(object target, string name)
		{
			return target.GetType().GetField(name, Fields).GetValue(target);
		}

		static void Set(object target, string name, object value)
		{
			target.GetType().GetField(name, Fields).SetValue(target, value);
		}

		/// <summary>
		/// Fills the four components one by one, giving a value that Set can store and
		/// AssertVector4D can compare against.
		/// </summary>
		static GLInternal4DVector Vector4D(float x, float y, float z, float w)
		{
			GLInternal4DVector value = new GLInternal4DVector();
			value.x = x;
			value.y = y;
			value.z = z;
			value.w = w;
			return value;
		}

		/// <summary>
		/// Compares all four components as one array, so a failure shows the whole vector. Floats
		/// are compared exactly, which holds because the values only pass through serialization and
		/// no arithmetic.
		/// </summary>
		static void AssertVector4D(float x, float y, float z, float w, object value)
		{
			GLInternal4DVector actual = (GLInternal4DVector)value;
			Assert.Equal(new[] { x, y, z, w }, new[] { actual.x, actual.y, actual.z, actual.w });
		}

		[Fact]
		public void MaterialRoundTrips()
		{
			GLMaterial material = new GLMaterial();
			material.SetAmbient(0.1f, 0.2f, 0.3f, 0.4f);
			material.SetDiffuse(0.5f, 0.6f, 0.7f, 0.8f);
			material.SetSpecular(1, 1, 1, 1);
			material.SetEmissive(0, 0, 0.25f, 1);
			material.SetShininess(64);

			// The copy is a different object, so every check below reads deserialized state.
			GLMaterial copy = RoundTrip(material);

			// The colours have no getters used here, so each is read from its private float array,
			// in the order of the setter's four arguments.
			Assert.Equal(new[] { 0.1f, 0.2f, 0.3f, 0.4f }, (float[])Get(copy, "m_ambient"));
			Assert.Equal(new[] { 0.5f, 0.6f, 0.7f, 0.8f }, (float[])Get(copy, "m_diffuse"));
			Assert.Equal(new[] { 1f, 1f, 1f, 1f }, (float[])Get(copy, "m_specular"));
			Assert.Equal(new[] { 0f, 0f, 0.25f, 1f }, (float[])Get(copy, "m_emissive"));
			Assert.Equal(64, copy.GetShininess());
		}

		[Fact]
		public void LightModelRoundTrips()
		{
			GLLightModel model = new GLLightModel();
			// The light model's flags and ambient colour are written by reflection straight into
			// the fields that must be serialized.
			Set(model, "m_bEnableLighting", true);
			Set(model, "m_bLocalViewpointLighting", true);
			Set(model, "m_GlobalAmbientLightColor", Vector4D(0.2f, 0.3f, 0.4f, 1));

			GLLightModel copy = RoundTrip(model);

			Assert.True((bool)Get(copy, "m_bEnableLighting"));
			Assert.True((bool)Get(copy, "m_bLocalViewpointLighting"));
			AssertVector4D(0.2f, 0.3f, 0.4f, 1, Get(copy, "m_GlobalAmbientLightColor"));
		}

		[Fact]
		public void LightSourceRoundTrips()
		{
			GLLightSource light = new GLLightSource();
			Set(light, "m_fSpotCutoff", 45f);
			Set(light, "m_fConstantAttenuation", 1f);
			Set(light, "m_fLinearAttenuation", 0.5f);
			Set(light, "m_fQuadraticAttenuation", 0.25f);
			Set(light, "m_fSpotExponent", 8f);
			Set(light, "m_Position", Vector4D(1, 2, 3, 1));
			Set(light, "m_Direction", Vector4D(0, 0, -1, 0));
			Set(light, "m_SpecularColor", Vector4D(1, 1, 1, 1));
			Set(light, "m_AmbientColor", Vector4D(0.1f, 0.1f, 0.1f, 1));
			Set(light, "m_DiffuseColor", Vector4D(0.8f, 0.7f, 0.6f, 1));

			GLLightSource copy = RoundTrip(light);

			// The scalar values come back through the Internal getters, and the five vectors
			// through reflection on their fields.
			Assert.Equal(45, copy.GetSpotCutoffInternal());
			Assert.Equal(1, copy.GetConstantAttenuationInternal());
			Assert.Equal(0.5f, copy.GetLinearAttenuationInternal());
			Assert.Equal(0.25f, copy.GetQuadraticAttenuationInternal());
			Assert.Equal(8, copy.GetSpotExponentInternal());
			AssertVector4D(1, 2, 3, 1, Get(copy, "m_Position"));
			AssertVector4D(0, 0, -1, 0, Get(copy, "m_Direction"));
			AssertVector4D(1, 1, 1, 1, Get(copy, "m_SpecularColor"));
			AssertVector4D(0.1f, 0.1f, 0.1f, 1, Get(copy, "m_AmbientColor"));
			AssertVector4D(0.8f, 0.7f, 0.6f, 1, Get(copy, "m_DiffuseColor"));
		}
	}
}
