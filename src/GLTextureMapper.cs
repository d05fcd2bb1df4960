/*
 * Holds the texture-mapping settings (layout, scales and generation mode) and converts the mode
 * between the public enum and the raw OpenGL value.
 */
namespace Xceed.Chart.GLCore;

using System;

[Serializable]
public class GLTextureMapper : ICloneable
{
	public MapLayout TextureMapLayout;

	public float XTextureScale;

	public float YTextureScale;

	/// <summary>
	/// Holds the raw OpenGL texture-generation mode: GL_EYE_LINEAR, GL_OBJECT_LINEAR or
	/// GL_SPHERE_MAP.
	/// </summary>
	private int m_nTextureMode;

	public GLTextureMapper()
	{
		// The defaults are object-linear generation, a stretched layout and a scale of 1 on both
		// axes.
		this.m_nTextureMode = (int)NativeMethods.GL_OBJECT_LINEAR;
		this.TextureMapLayout = MapLayout.Stretched;
		this.XTextureScale = 1f;
		this.YTextureScale = 1f;
	}

	public TextureMode TextureMode
	{
		get
		{
			// An unrecognized raw value reads back as ObjectLinear.
			return this.m_nTextureMode switch
			{
				(int)NativeMethods.GL_EYE_LINEAR => TextureMode.EyeLinear,
				(int)NativeMethods.GL_OBJECT_LINEAR => TextureMode.ObjectLinear,
				(int)NativeMethods.GL_SPHERE_MAP => TextureMode.SphereMap,
				_ => TextureMode.ObjectLinear,
			};
		}
		set
		{
			// A value outside the three cases leaves the mode unchanged.
			switch (value)
			{
			case TextureMode.ObjectLinear:
				this.m_nTextureMode = (int)NativeMethods.GL_OBJECT_LINEAR;
				break;
			case TextureMode.EyeLinear:
				this.m_nTextureMode = (int)NativeMethods.GL_EYE_LINEAR;
				break;
			case TextureMode.SphereMap:
				this.m_nTextureMode = (int)NativeMethods.GL_SPHERE_MAP;
				break;
			}
		}
	}

	public virtual object Clone()
	{
		// Returns a shallow copy made by MemberwiseClone.
		return this.MemberwiseClone();
	}

	internal int GetGLTextureMode()
	{
		return this.m_nTextureMode;
	}
}
