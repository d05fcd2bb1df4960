namespace Xceed.Chart.GLCore;

using System.ComponentModel;

public class GLPrimitive
{
	/// <summary>
	/// Draws what the array holds, then stops reading texture coordinates from it: the parts drawn
	/// next take theirs from the texture generation planes (the texture face).
	/// </summary>
	protected static unsafe void DisableTextureCoordinates(GLVertexArray* pArray)
	{
		NativeMethods.SetupConeArray(pArray);
	}

	/// <summary>
	/// Draws the part the array holds before the next part gets its own texture face.
	/// </summary>
	protected static unsafe void DiffuseMaterial(GLVertexArray* pArray)
	{
		NativeMethods.SetupBaseArray(pArray);
	}

	protected unsafe GLDevice m_pDevice;

	protected unsafe GLVertexArray* m_pArray;

	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public virtual void Render()
	{
	}

	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public virtual void RenderBorder()
	{
	}

	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public unsafe void Init(GLDevice pDevice)
	{
		this.m_pDevice = pDevice;
		this.m_pArray = pDevice.m_pVertexArray;
	}

	/// <summary>
	/// Writes line colour without touching depth, so lines drawn in this pass do not hide each
	/// other.
	/// </summary>
	protected static void EnableLineColorPass()
	{
		NativeMethods.glDepthMask(0);
		NativeMethods.glColorMask(1, 1, 1, 1);
	}

	/// <summary>
	/// Second pass writes depth only, so the colour already drawn stays as it is.
	/// </summary>
	protected static void EnableLineDepthPass()
	{
		NativeMethods.glDepthMask(1);
		NativeMethods.glColorMask(0, 0, 0, 0);
	}

	protected static void EnableColorAndDepth()
	{
		NativeMethods.glDepthMask(1);
		NativeMethods.glColorMask(1, 1, 1, 1);
	}
}
