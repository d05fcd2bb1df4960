using System.Runtime.InteropServices;

// The C++ standard-library types that NativeMethods' map and string helpers work on, by the byte
// offsets those helpers use: a map of uint to ushort pairs in tree nodes (tree_value._Node), and a
// basic_string. The others are empty allocator, comparer and base types.
namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	public struct map
	{
		[StructLayout(LayoutKind.Sequential, Size = 4)] public struct iterator { }
		[StructLayout(LayoutKind.Sequential, Size = 4)] public struct const_iterator { }
	}
	public struct tree_value
	{
		[StructLayout(LayoutKind.Sequential, Size = 24)] public struct _Node { }
	}
	[StructLayout(LayoutKind.Sequential, Size = 8)] public struct pair { }
	[StructLayout(LayoutKind.Sequential, Size = 28)] public struct basic_string { }
	[StructLayout(LayoutKind.Sequential, Size = 40)] public struct logic_error { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] public struct tree { }
	public struct _String_base { }
	public struct less { }
	public struct allocator { }
	public struct node_allocator { }
	public struct node_pointer_allocator { }
	public struct tree_node_base { }
	public struct tree_pointer_base { }
	public struct tree_traits { }
	public struct char_allocator { }
	public struct string_value { }
	public struct co { }
}
