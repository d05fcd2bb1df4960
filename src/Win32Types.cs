/*
 * Declares the value types used at the native boundary: handle types that are single-int
 * placeholders, field-for-field structures, and fixed-size blobs that have a size but no fields.
 */
using System.Runtime.InteropServices;

// The Windows handle and structure types that NativeMethods' native declarations name. Handles are
// opaque (only pointers to them are passed); the structures keep their Windows layouts.

public struct HDC__ { public int unused; }
public struct HWND__ { public int unused; }
public struct HGLRC__ { public int unused; }
public struct HPALETTE__ { public int unused; }
public struct HBITMAP__ { public int unused; }
public struct HICON__ { public int unused; }
public struct HINSTANCE__ { public int unused; }
public struct HMENU__ { public int unused; }

public struct tagPOINT { public int x, y; }
public struct tagSIZE { public int cx, cy; }
public struct tagRECT { public int left, top, right, bottom; }
/// <summary>
/// The colour orders differ: tagRGBQUAD runs blue, green, red, while tagPALETTEENTRY runs red,
/// green, blue.
/// </summary>
public struct tagRGBQUAD { public byte rgbBlue, rgbGreen, rgbRed, rgbReserved; }
public struct tagPALETTEENTRY { public byte peRed, peGreen, peBlue, peFlags; }
public struct tagKERNINGPAIR { public ushort wFirst, wSecond; public int iKernAmount; }

/// <summary>
/// Holds one entry, so a palette with more entries needs a buffer larger than this struct, with the
/// extra entries following it.
/// </summary>
public unsafe struct tagLOGPALETTE
{
	public ushort palVersion;
	public ushort palNumEntries;
	public tagPALETTEENTRY palPalEntry;	// the first of palNumEntries entries
}

public struct tagBITMAPINFOHEADER
{
	public uint biSize;
	public int biWidth, biHeight;
	public ushort biPlanes, biBitCount;
	public uint biCompression, biSizeImage;
	public int biXPelsPerMeter, biYPelsPerMeter;
	public uint biClrUsed, biClrImportant;
}

public struct tagBITMAPINFO
{
	public tagBITMAPINFOHEADER bmiHeader;
	public tagRGBQUAD bmiColors;
}

/// <summary>
/// Structs lay out sequentially by default, so reordering or retyping any field here shifts every
/// later offset.
/// </summary>
public struct tagPIXELFORMATDESCRIPTOR
{
	public ushort nSize, nVersion;
	public uint dwFlags;
	public byte iPixelType, cColorBits, cRedBits, cRedShift, cGreenBits, cGreenShift, cBlueBits, cBlueShift;
	public byte cAlphaBits, cAlphaShift, cAccumBits, cAccumRedBits, cAccumGreenBits, cAccumBlueBits, cAccumAlphaBits;
	public byte cDepthBits, cStencilBits, cAuxBuffers, iLayerType, bReserved;
	public uint dwLayerMask, dwVisibleMask, dwDamageMask;
}

/// <summary>
/// Its pointer fields take the process's pointer size, so the struct's size differs between 32-bit
/// and 64-bit processes.
/// </summary>
public unsafe struct tagWNDCLASSA
{
	public uint style;
	public void* lpfnWndProc;
	public int cbClsExtra, cbWndExtra;
	public HINSTANCE__* hInstance;
	public HICON__* hIcon;
	public void* hCursor;
	public void* hbrBackground;
	public sbyte* lpszMenuName;
	public sbyte* lpszClassName;
}

/// <summary>
/// With no fields, its 56 bytes can only be filled and passed as one block.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 56)]
public struct tagTEXTMETRICA { }

// The C++ runtime types, only passed by pointer.
[StructLayout(LayoutKind.Sequential, Size = 12)]
public struct exception { }
public struct _s__ThrowInfo { public int unused; }
