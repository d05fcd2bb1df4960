using System;
using System.Drawing;

namespace Xceed.Chart.GLCore
{
	/// <summary>
	/// The metrics of one character of a font.
	/// </summary>
	public class GLCharacterInfo
	{
	}

	/// <summary>
	/// The size of a character's cell in a 2D font's texture, and the width it advances by.
	/// </summary>
	public class GL2DCharacterInfo : GLCharacterInfo
	{
		public float m_fWidth;
		public float m_fHeight;
		public float m_fCharacterWidth;
	}

	/// <summary>
	/// The metrics and GL resources of a range of characters, from m_nStartCharacter to
	/// m_nEndCharacter.
	/// </summary>
	public class GLFontCharacterBlock : IDisposable
	{
		protected int m_nStartCharacter;
		protected int m_nEndCharacter;

		public virtual void Dispose() { throw new NotImplementedException(); }

		public void Clear() { throw new NotImplementedException(); }

		public virtual void ClearGLResources() { throw new NotImplementedException(); }

		public virtual void CreateGLResources() { throw new NotImplementedException(); }

		public virtual GLCharacterInfo GetCharacterInfo( int nChar ) { throw new NotImplementedException(); }
	}

	/// <summary>
	/// A font drawn from textures that hold its glyphs, shared through the device's font
	/// collection.
	/// </summary>
	public class GL2DFont : GLSharedObject
	{
		public GL2DFont( GLDevice pDevice ) { throw new NotImplementedException(); }

		public void Create( Font pFont, bool bTextOverlapsImage ) { throw new NotImplementedException(); }

		public bool TextOverlapsImage { get { throw new NotImplementedException(); } }

		public Font Font { get { throw new NotImplementedException(); } }

		public float Scale { set { throw new NotImplementedException(); } }

		public object ScaledFont { get { throw new NotImplementedException(); } }

		public GLDevice Device { get { throw new NotImplementedException(); } }
	}
}
