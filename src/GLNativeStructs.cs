namespace Xceed.Chart.GLCore
{
	// The unmanaged structures that the primitives, the camera and NativeMethods' helpers reach through
	// pointers.

	public struct GLInternalVector { public float x, y, z; }

	public struct GLInternal2DVector { public float x, y; }

	public struct GLInternalColor { public float r, g, b, a; }

	public struct GLPlane { public float a, b, c, d; }

	/// <summary>
	/// A batch of vertices, normals and texture coordinates drawn with one glDrawArrays call in
	/// the given mode; count vertices are pending out of a capacity of capacity.
	/// </summary>
	public unsafe partial struct GLVertexArray
	{
		public uint mode;
		public GLInternalVector* vertices;
		public GLInternalVector* normals;
		public GLInternal2DVector* texcoords;
		public int count;
		public int capacity;
	}

	/// <summary>
	/// A width x height matrix of floats.
	/// </summary>
	public unsafe partial struct GLMatrix
	{
		public int reserved;
		public int width;
		public int height;
		public float* data;
		public int owner;
	}

	/// <summary>
	/// The part of a sphere between two slice angles and two stack angles.
	/// </summary>
	public struct GLSphereSegment
	{
		public GLInternalVector center;
		public GLInternalVector radius;
		public float sliceStart, sliceEnd, stackStart, stackEnd;
	}

	/// <summary>
	/// The begin and end of an intersected primitive's range, and the half sizes in x and z at
	/// each end: the first pair at the end, the second at the begin.
	/// </summary>
	public struct GLIntersectedPrimitiveInfo
	{
		public float begin, end, halfX1, halfZ1, halfX2, halfZ2;
	}

	public struct GLJitterOffsetManager { public int unused; }

	public struct GLColorConverter { public int unused; }

	/// <summary>
	/// The kerning pairs of a font, kept in a map from the character pair to the amount.
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 12)]
	public struct GLKerningPairs { }

	public struct GLSelectContext { public int unused; }

	public class GLIndexArray { }

	/// <summary>
	/// The model or projection matrix as OpenGL returns it, kept for projecting points later.
	/// </summary>
	public unsafe struct GLStoredMatrix { public fixed double m[16]; }

	/// <summary>
	/// The viewport (x, y, width, height) as OpenGL returns it.
	/// </summary>
	public unsafe struct GLStoredViewport { public fixed int v[4]; }

	/// <summary>
	/// Four floats: a colour, or a position or direction with its w.
	/// </summary>
	[System.Serializable]
	public struct GLInternal4DVector { public float x, y, z, w; }
}
