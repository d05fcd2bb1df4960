using System;
using System.Drawing;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("GLCore.Tests")]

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

		public virtual void Dispose()
		{
			System.GC.SuppressFinalize( this );
			Clear();
		}

		public void Clear()
		{
		}

		public virtual void ClearGLResources()
		{
		}

		public virtual void CreateGLResources()
		{
		}

		public virtual GLCharacterInfo GetCharacterInfo( int nChar )
		{
			return null;
		}
	}

	/// <summary>
	/// A font drawn from textures that hold its glyphs, shared through the device's font
	/// collection.
	/// </summary>
	public class GL2DFont : GLSharedObject
	{
		protected GLDevice m_pDevice;

		protected Font m_pFont;

		protected Font m_pScaledFont;

		protected bool m_bTextOverlapsImage;

		protected float m_fScale;

		// Characters 32 to 127 and 128 to 255, at most 128 a block.
		internal GL2DFontCharacterBlock[] m_arrCharacterBlocks;

		public GL2DFont( GLDevice pDevice )
		{
			m_pDevice = pDevice;
			m_pFont = null;
			m_pScaledFont = null;
			m_fScale = pDevice.Scale2DObjects;
			m_arrCharacterBlocks = new GL2DFontCharacterBlock[ 0 ];
		}

		public void Create( Font pFont, bool bTextOverlapsImage )
		{
			m_pFont = pFont;
			m_bTextOverlapsImage = bTextOverlapsImage;
			CreateCharacterBlocks();
		}

		/// <summary>
		/// Drops the blocks and their textures, then builds them again from the font at the
		/// current scale; the textures are made in the current context.
		/// </summary>
		protected void CreateCharacterBlocks()
		{
			ClearGLResources();
			Dispose();
			m_pScaledFont = new Font( m_pFont.FontFamily, m_pFont.Size * m_fScale, m_pFont.Style, m_pFont.Unit );
			m_arrCharacterBlocks = new GL2DFontCharacterBlock[] { new GL2DFontCharacterBlock( this, 32, 128 ), new GL2DFontCharacterBlock( this, 128, 256 ) };
			for( int i = 0; i < m_arrCharacterBlocks.Length; i++ )
				m_arrCharacterBlocks[ i ].Create();
		}

		public override void ClearGLResources()
		{
			for( int i = 0; i < m_arrCharacterBlocks.Length; i++ )
				m_arrCharacterBlocks[ i ].ClearGLResources();
		}

		public override void CreateGLResources()
		{
			for( int i = 0; i < m_arrCharacterBlocks.Length; i++ )
				m_arrCharacterBlocks[ i ].CreateGLResources();
		}

		public override void Dispose()
		{
			System.GC.SuppressFinalize( this );
			for( int i = 0; i < m_arrCharacterBlocks.Length; i++ )
				m_arrCharacterBlocks[ i ].Dispose();
			m_arrCharacterBlocks = new GL2DFontCharacterBlock[ 0 ];
			if( m_pScaledFont != null )
			{
				m_pScaledFont.Dispose();
				m_pScaledFont = null;
			}
		}

		public bool TextOverlapsImage { get { return m_bTextOverlapsImage; } }

		public Font Font { get { return m_pFont; } }

		public float Scale
		{
			set
			{
				m_fScale = value;
				CreateCharacterBlocks();
			}
		}

		/// <summary>
		/// The font at the device's 2D scale, from which the blocks are built.
		/// </summary>
		public object ScaledFont { get { return m_pScaledFont; } }

		public GLDevice Device { get { return m_pDevice; } }
	}
}
