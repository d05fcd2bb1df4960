/*
 * Mirrors the Win32 LOGFONT layout field by field so a font description can be marshalled to
 * native code.
 */
using System.Runtime.InteropServices;

namespace Xceed.Chart.GLCore {
	[StructLayout( LayoutKind.Sequential, CharSet = CharSet.Unicode )]
	internal class ManagedLOGFONT {
		public int lfHeight;
		public int lfWidth;
		public int lfEscapement;
		public int lfOrientation;
		public int lfWeight;
		public byte lfItalic;
		public byte lfUnderline;
		public byte lfStrikeOut;
		public byte lfCharSet;
		public byte lfOutPrecision;
		public byte lfClipPrecision;
		public byte lfQuality;
		public byte lfPitchAndFamily;
		/// <summary>
		/// Stored inline as a fixed 32-character buffer, matching LOGFONT's face-name array, rather
		/// than as a pointer.
		/// </summary>
		[MarshalAs( UnmanagedType.ByValTStr, SizeConst = 32 )]
		public string lfFaceName;
	}

}
