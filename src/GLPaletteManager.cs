/*
 * Creates a GDI palette from a logical palette, optionally graying every entry first, and selects
 * and realizes it into a device context on request. The handle is the only instance state:
 * InitPalette replaces it, and ApplyPalette does nothing while it is null.
 */
using System;
using System.Runtime.CompilerServices;

namespace Xceed.Chart.GLCore 
{
  public partial class GLPaletteManager
  {
	unsafe public GLPaletteManager ()
	{
		m_hPalette = null;
	}

	/// <summary>
	/// The entry count is the ushort at byte 2 and entries start at byte 4 as red, green, blue,
	/// flags; pPalIndex points at an entry's blue byte. Gray scales the colour's length by the
	/// constants, so pure red 255 gives 147. The logical palette goes to NativeMethods.delete once
	/// the palette exists.
	/// </summary>
	unsafe public void InitPalette (int bGrayScale)
	{
		DeleteContents();

		tagLOGPALETTE* pLogicalPalette = GetStaticLogPallete (1);

		if (bGrayScale!=0)
		{
			byte byGray;
			int nIndex=0;

			if (0 < *(ushort*)((byte*)pLogicalPalette + 2))
			{
				tagLOGPALETTE* pPalIndex = (tagLOGPALETTE*)((byte*)pLogicalPalette + 6);
				do
				{
					int nRed;
					int nGreen;

					byte byBlue = *(byte*)pPalIndex;
					nGreen = *((byte*)pPalIndex - 1);
					nRed = *((byte*)pPalIndex - 2);

					byGray = (byte)((uint)(double)((float)Math.Sqrt(byBlue * byBlue + nGreen * nGreen + nRed * nRed) * 0.0022641197f * 255.0f) & 255u);

					*((byte*)pPalIndex - 2) = byGray;
					*((byte*)pPalIndex - 1) = byGray;
					*(byte*)pPalIndex = byGray;
					++nIndex;
					pPalIndex = (tagLOGPALETTE*)((byte*)pPalIndex + sizeof (int));
				}           
				while (nIndex < *(ushort*)((byte*)pLogicalPalette + 2));
			}
		}
    
		m_hPalette = NativeMethods.CreatePalette (pLogicalPalette);
    
		NativeMethods.delete (pLogicalPalette);
	}

	/// <summary>
	/// Select then realize, in GDI order; realizing maps the selected palette into the system
	/// palette.
	/// </summary>
	unsafe public void ApplyPalette (HDC__* hDC, int bForceBackground)
	{
		if (m_hPalette != null)
		{  
			NativeMethods.SelectPalette (hDC, m_hPalette, bForceBackground);
			NativeMethods.RealizePalette (hDC);
		}
	}

	unsafe public void GetPalEntry (int nIndex, tagPALETTEENTRY* pPalEntry)
	{
		NativeMethods.GetPaletteEntries (m_hPalette, (uint)nIndex, 1,pPalEntry);
	}

	unsafe public HPALETTE__* GetPalette ( )
	{
		return m_hPalette;
	}



	/// <summary>
	/// pPal needs room for 256 entries (1028 bytes); red, green and blue come from
	/// ComponentFromIndex with (3,0), (3,3) and (2,6), flags 0.
	/// </summary>
	unsafe protected void InitPalEntries (tagLOGPALETTE* pPal)
	{
		{ 
			int nIndex = 0;
			tagLOGPALETTE* pIndex = (tagLOGPALETTE*)((byte*)pPal + 5);
			do
			{
				*((byte*)pIndex - 1) = (byte)ComponentFromIndex (nIndex, 3, 0);
				*(byte*)pIndex = (byte)ComponentFromIndex (nIndex, 3, 3);
				*((byte*)pIndex + 1) = (byte)ComponentFromIndex (nIndex, 2, 6);
				*((byte*)pIndex + 2) = 0;
				++nIndex;
				pIndex = (tagLOGPALETTE*)((byte*)pIndex + sizeof (int));
			}
			while (nIndex < 256);
		}
	}

	unsafe protected void DeleteContents ( )
	{
		NativeMethods.DeleteObject (m_hPalette);
	}



	unsafe protected HPALETTE__* m_hPalette;
	static protected ThreeTo8Table m_threeto8;
	static protected TwoTo8Table m_twoto8;
	static protected OneTo8Table m_oneto8;
	static protected DefaultOverrideTable m_defaultOverride;
	static protected DefaultPalEntryTable m_defaultPalEntry;
  }
}
