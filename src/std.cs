using System.Runtime.InteropServices;

// The C++ standard-library types that NativeMethods' map and string helpers work on, by the byte
// offsets those helpers use: a map (j) of uint to ushort pairs (m) in tree nodes (n._Node), and a
// string (q). The others are empty allocator, comparer and base types.
namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	public struct j
	{
		[StructLayout(LayoutKind.Sequential, Size = 4)] public struct iterator { }
		[StructLayout(LayoutKind.Sequential, Size = 4)] public struct const_iterator { }
	}
	public struct n
	{
		[StructLayout(LayoutKind.Sequential, Size = 24)] public struct _Node { }
	}
	[StructLayout(LayoutKind.Sequential, Size = 8)] public struct m { }
	[StructLayout(LayoutKind.Sequential, Size = 28)] public struct q { }
	[StructLayout(LayoutKind.Sequential, Size = 40)] public struct logic_error { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] public struct f { }
	public struct _String_base { }
	public struct l { }
	public struct k { }
	public struct ab { }
	public struct ac { }
	public struct aa { }
	public struct ae { }
	public struct af { }
	public struct ad { }
	public struct aj { }
	public struct co { }
}
