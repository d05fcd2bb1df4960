/*
 * Packs a range of characters into one texture for drawing text. CalculateBlockParameters measures
 * the glyphs and shrinks the font until every row fits inside the device's maximum texture size.
 * Create then draws the glyphs into a bitmap with the same row breaks and turns that bitmap into a
 * GLTexture. ScaleFontParameters multiplies the metrics by the shrink factor, so they describe the
 * requested size. MeasureCharactersDistance fills m_arrCharacterInfo and m_fMaxCharacterHeight,
 * which both the layout pass and the drawing pass read. The texture is kept for the GL resource
 * calls and released by Dispose.
 */
namespace Xceed.Chart.GLCore;

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;

internal class GL2DFontCharacterBlock : GLFontCharacterBlock
{
	/// <summary>
	/// Measures each character of the block with System.Drawing (hDC is not used), on a bitmap's
	/// Graphics like the one the glyphs are drawn on in Create.
	/// </summary>
	protected unsafe void MeasureCharactersDistance(Font pFont, HDC__* hDC)
	{
		// A 1x1 bitmap is enough because only its Graphics is needed for measuring; nothing is
		// drawn on it.
		Bitmap pBitmap = new Bitmap(1, 1);
		Graphics pGraphics = Graphics.FromImage(pBitmap);
		StringFormat pFormat = CreateStringFormat();
		// Reset before each measuring pass, so a smaller font does not keep an earlier font's
		// height.
		this.m_fMaxCharacterHeight = 0f;
		for (int nChar = this.m_nStartCharacter; nChar < this.m_nEndCharacter; nChar++)
		{
			SizeF size = pGraphics.MeasureString(((char)nChar).ToString(), pFont, PointF.Empty, pFormat);
			GL2DCharacterInfo pInfo = this.m_arrCharacterInfo[nChar - this.m_nStartCharacter];
			pInfo.m_fCharacterWidth = size.Width;
			// m_fCharacterWidth keeps the exact advance and m_fWidth keeps the whole-pixel slot
			// the glyph takes in the texture; for example, 7.3 gives a slot of 8.
			pInfo.m_fWidth = (float)Math.Ceiling(size.Width);
			pInfo.m_fHeight = (float)Math.Ceiling(size.Height);
			// The tallest glyph sets the height of every row in the texture layout.
			this.m_fMaxCharacterHeight = Math.Max(this.m_fMaxCharacterHeight, pInfo.m_fHeight);
		}
		pFormat.Dispose();
		pGraphics.Dispose();
		pBitmap.Dispose();
	}

	// Typographic layout puts a glyph at the point it is drawn at, with no padding around it.
	protected static StringFormat CreateStringFormat()
	{
		StringFormat pFormat = new StringFormat(StringFormat.GenericTypographic);
		pFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
		return pFormat;
	}

	/// <summary>
	/// Builds the block's texture from the font's ScaledFont: the glyphs are drawn white on black in
	/// the rows that CalculateBlockParameters laid out, and the metrics are then scaled back to the
	/// requested size.
	/// </summary>
	public unsafe void Create()
	{
		bool bDisposeFont;
		// This must come first: it sets the texture size, m_fScale and the measured widths that
		// the loop below uses to place glyphs. It returns either the scaled font itself or a
		// smaller font that this method then owns, as bDisposeFont tells.
		Font pFont = this.CalculateBlockParameters(null, &bDisposeFont);
		Bitmap pBitmap = new Bitmap((int)this.m_fTextureWidth, (int)this.m_fTextureHeight, PixelFormat.Format24bppRgb);
		Graphics pGraphics = Graphics.FromImage(pBitmap);
		StringFormat pFormat = CreateStringFormat();
		pGraphics.Clear(Color.Black);
		float fMaxTextureSize = this.m_pFont.Device.GetMaxTextureSize();
		// Glyphs start one spacing in from the edges, which matches the row width and height that
		// CalculateBlockParameters counted.
		float fX = c_sCharacterSpacing;
		float fY = c_sCharacterSpacing;
		for (int nChar = this.m_nStartCharacter; nChar < this.m_nEndCharacter; nChar++)
		{
			float fWidth = this.m_arrCharacterInfo[nChar - this.m_nStartCharacter].m_fWidth;
			// Rows break where CalculateBlockParameters broke them.
			if (fX + fWidth + c_sCharacterSpacing > fMaxTextureSize)
			{
				fX = c_sCharacterSpacing;
				// A new row moves down by the tallest glyph, plus one spacing below it and one
				// above the next row.
				fY += this.m_fMaxCharacterHeight + c_sCharacterSpacing * 2f;
			}
			pGraphics.DrawString(((char)nChar).ToString(), pFont, Brushes.White, fX, fY, pFormat);
			fX += fWidth + c_sCharacterSpacing;
		}
		pFormat.Dispose();
		pGraphics.Dispose();
		if (bDisposeFont)
		{
			pFont.Dispose();
		}
		this.CreateTextureFromBitmap(pBitmap);
		pBitmap.Dispose();
		// This runs after drawing because the placement above needs the unscaled widths. For
		// example, with m_fScale 1.5 a 20-pixel slot is reported as 30.
		this.ScaleFontParameters();
	}


	[EditorBrowsable(EditorBrowsableState.Never)]
	public unsafe GLTexture m_pTexture;

	/// <summary>
	/// The gap in pixels left around every glyph; rows are separated by twice this.
	/// </summary>
	protected static readonly float c_sCharacterSpacing;

	protected GL2DFont m_pFont;

	/// <summary>
	/// The requested font height divided by the height the glyphs were drawn at; it is 1 when no
	/// shrinking was needed.
	/// </summary>
	protected float m_fScale;

	/// <summary>
	/// Indexed by the character minus m_nStartCharacter.
	/// </summary>
	protected unsafe GL2DCharacterInfo[] m_arrCharacterInfo;

	protected float m_fTextureWidth;

	protected float m_fTextureHeight;

	protected float m_fMaxCharacterHeight;

	public GL2DFontCharacterBlock(GL2DFont pFont, int nStartCharacter, int nEndCharacter)
	{
		this.m_pFont = pFont;
		this.m_nStartCharacter = nStartCharacter;
		this.m_nEndCharacter = nEndCharacter;
		this.m_pTexture = null;
		// The array is fixed at 128 slots, so a block's character range must span at most 128
		// characters. Every slot gets an object, so GetCharacterInfo and the measuring loops never
		// meet null.
		this.m_arrCharacterInfo = new GL2DCharacterInfo[128];
		int nIndex = 0;
		while (true)
		{
			this.m_arrCharacterInfo[nIndex] = new GL2DCharacterInfo();
			nIndex++;
			if (nIndex >= 128)
			{
				break;
			}
		}
	}

	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public unsafe new void Clear()
	{
		if (this.m_pTexture != null)
		{
			this.m_pTexture.Dispose();
		}
	}

	public override void Dispose()
	{
		System.GC.SuppressFinalize(this);
		this.Clear();
	}

	public override void ClearGLResources()
	{
		// Does nothing until Create has made the texture.
		if (this.m_pTexture != null)
		{
			this.m_pTexture.ClearGLResources();
		}
	}

	public override void CreateGLResources()
	{
		if (this.m_pTexture != null)
		{
			this.m_pTexture.CreateGLResources();
		}
	}

	public override unsafe GLCharacterInfo GetCharacterInfo(int nChar)
	{
		// Expects nChar to lie within the block's range. Once Create has run, the returned metrics
		// are the scaled ones.
		return this.m_arrCharacterInfo[nChar - this.m_nStartCharacter];
	}

	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public float GetTextureWidth()
	{
		return this.m_fTextureWidth;
	}

	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public float GetTextureHeight()
	{
		return this.m_fTextureHeight;
	}

	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public float GetScale()
	{
		return this.m_fScale;
	}

	/// <summary>
	/// Returns the font the glyphs must be drawn with. It sets *pbDisposeFont when that font was
	/// made here rather than being m_pFont.ScaledFont.
	/// </summary>
	protected unsafe Font CalculateBlockParameters(HDC__* hDC, bool* pbDisposeFont)
	{
		ManagedLOGFONT logFont = new ManagedLOGFONT();
		Object scaledFont = this.m_pFont.ScaledFont;
		Font pCurrentFont = scaledFont as Font;
		*pbDisposeFont = false;
		// Font.Height is the line spacing in pixels; it stays the reference that fScale is
		// measured against.
		float height = pCurrentFont.Height;
		float fScale = 1f;
		this.m_fTextureWidth = c_sCharacterSpacing;
		this.m_fTextureHeight = c_sCharacterSpacing;
		float fMaxRowWidth;
		this.MeasureCharactersDistance(pCurrentFont, hDC);
		pCurrentFont.ToLogFont(logFont);
		int nIterations = 0;
		float fTotalHeight;
		while (true)
		{
			// Each pass measures its own font, so the widest row starts again from nothing.
			fMaxRowWidth = 0f;
			float fRowWidth = c_sCharacterSpacing;
			fTotalHeight = this.m_fMaxCharacterHeight + c_sCharacterSpacing;
			int nChar = this.m_nStartCharacter;
			if (nChar < this.m_nEndCharacter)
			{
				do
				{
					// Each character adds its slot plus one spacing to the current row.
					fRowWidth = this.m_arrCharacterInfo[nChar - this.m_nStartCharacter].m_fWidth + c_sCharacterSpacing + fRowWidth;
					if (fRowWidth > fMaxRowWidth)
					{
						fMaxRowWidth = ((!(fRowWidth > this.m_pFont.Device.GetMaxTextureSize())) ? fRowWidth : this.m_pFont.Device.GetMaxTextureSize());
					}
					// When the row overflows, nChar-- makes the same character start the next row,
					// and the total height grows by one row and two spacings. A character wider
					// than the texture keeps opening rows until the height limit is passed, which
					// forces a smaller font.
					if (fRowWidth > this.m_pFont.Device.GetMaxTextureSize())
					{
						nChar--;
						fRowWidth = c_sCharacterSpacing;
						fTotalHeight = this.m_fMaxCharacterHeight + c_sCharacterSpacing * 2f + fTotalHeight;
					}
					// Breaking out leaves nChar short of m_nEndCharacter, which means the block
					// does not fit at this size.
					if (fTotalHeight > this.m_pFont.Device.GetMaxTextureSize())
					{
						break;
					}
					nChar++;
				}
				while (nChar < this.m_nEndCharacter);
			}
			if (nChar == this.m_nEndCharacter)
			{
				break;
			}
			// The first shrink jumps straight to a height of 100 when the current height is
			// larger; after that, each pass divides by another 1.1. For example, Height 150 with
			// lfHeight -130 gives lfHeight 100 and fScale 1.5; the next pass gives fScale 1.65 and
			// lfHeight 90.
			if (Math.Abs(logFont.lfHeight) > 100)
			{
				logFont.lfHeight = 100;
				fScale = height / logFont.lfHeight;
			}
			else
			{
				fScale *= 1.1f;
				logFont.lfHeight = (int)(height / fScale);
			}
			// The scaled font belongs to m_pFont, so only fonts made by earlier passes are
			// disposed here.
			if (nIterations != 0)
			{
				pCurrentFont.Dispose();
			}
			// Font.FromLogFont takes only its own LOGFONT under Mono, so the smaller font is the
			// scaled font divided by fScale, which gives it a height of about lfHeight.
			pCurrentFont = new Font(((Font)scaledFont).FontFamily, ((Font)scaledFont).Size / fScale, ((Font)scaledFont).Style, ((Font)scaledFont).Unit);
			this.MeasureCharactersDistance(pCurrentFont, hDC);
			nIterations++;
		}
		this.m_fScale = fScale;
		// The widest row, capped at the maximum texture size, and the summed row heights give the
		// bitmap size that Create allocates.
		this.m_fTextureWidth = fMaxRowWidth + 0.5f;
		this.m_fTextureHeight = fTotalHeight + 0.5f;
		if (nIterations != 0)
		{
			*pbDisposeFont = true;
		}
		return pCurrentFont;
	}

	protected unsafe void CreateTextureFromBitmap(Bitmap pBitmap)
	{
		// Each call makes a new texture on the font's device and assigns it to m_pTexture.
		this.m_pTexture = new GLTexture(this.m_pFont.Device);
		this.m_pTexture.CreateFromRGBBitmap(pBitmap, false, Color.Black, true);
	}

	protected void ScaleFontParameters()
	{
		int nIndex = 0;
		int nChar = this.m_nStartCharacter;
		if (nChar < this.m_nEndCharacter)
		{
			do
			{
				// m_fScale undoes the shrink, so the metrics describe the font at its requested
				// size while the texture holds the smaller glyphs.
				this.m_arrCharacterInfo[nIndex].m_fWidth = this.m_arrCharacterInfo[nIndex].m_fWidth * this.m_fScale;
				this.m_arrCharacterInfo[nIndex].m_fHeight = this.m_arrCharacterInfo[nIndex].m_fHeight * this.m_fScale;
				this.m_arrCharacterInfo[nIndex].m_fCharacterWidth = this.m_arrCharacterInfo[nIndex].m_fCharacterWidth * this.m_fScale;
				nIndex++;
				nChar++;
			}
			while (nChar < this.m_nEndCharacter);
		}
	}

	static GL2DFontCharacterBlock()
	{
		// Layout and drawing use the same spacing, so changing it moves both together.
		c_sCharacterSpacing = 4f;
	}
}
