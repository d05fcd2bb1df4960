namespace Xceed.Chart.GLCore;

using System;

[Serializable]
public class GLTextureMapper : ICloneable
{
	public MapLayout TextureMapLayout;

	public float XTextureScale;

	public float YTextureScale;

	/// <summary>
	/// Holds the raw OpenGL texture-generation mode; 9216, 9217 and 9218 are the eye-linear,
	/// object-linear and sphere-map values.
	/// </summary>
	private int m_nTextureMode;

	public GLTextureMapper()
	{
		this.m_nTextureMode = 9217;
		this.TextureMapLayout = MapLayout.Stretched;
		this.XTextureScale = 1f;
		this.YTextureScale = 1f;
	}

	public TextureMode TextureMode
	{
		get
		{
			int nMode = this.m_nTextureMode;
			checked
			{
				// Any unknown stored value is reported as ObjectLinear, which matches the default.
				return (nMode switch
				{
					9216 => TextureMode.EyeLinear, 
					9217 => TextureMode.ObjectLinear, 
					9218 => TextureMode.SphereMap, 
					_ => TextureMode.ObjectLinear, 
				});
			}
		}
		set
		{
			// Values outside the three cases leave the stored mode as it was.
			switch (value)
			{
			case TextureMode.ObjectLinear:
				this.m_nTextureMode = 9217;
				break;
			case TextureMode.EyeLinear:
				this.m_nTextureMode = 9216;
				break;
			case TextureMode.SphereMap:
				this.m_nTextureMode = 9218;
				break;
			}
		}
	}

	/// <summary>
	/// The copy is shallow; only value fields are duplicated.
	/// </summary>
	public virtual object Clone()
	{
		return this.MemberwiseClone();
	}

	internal int GetGLTextureMode()
	{
		int result = default(int);
		result = this.m_nTextureMode;
		return result;
	}
}
