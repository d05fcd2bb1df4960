namespace Xceed.Chart.GLCore;

using System.ComponentModel;

public class GLBar : GLAxisParallelPrimitive
{
	/// <summary>
	/// The six faces of the box, through the vertex array: the four upright sides with the side's
	/// texture face, then the top and the bottom with the cap's.
	/// </summary>
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	public override unsafe void Render()
	{
		GLInternalVector* v = stackalloc GLInternalVector[8];
		this.InitVertices(v);
		bool bTexture = this.m_pDevice.CurrentTexture != null;
		if (bTexture)
		{
			GLPrimitive.DisableTextureCoordinates(this.m_pArray);
			this.SetSideTextureFace();
		}
		this.DrawFaces(v, 0, 4);
		if (bTexture)
		{
			this.SetCapTextureFace(this.Center.y + this.Dimensions.y * 0.5f);
		}
		this.DrawFaces(v, 4, 6);
	}

	/// <summary>
	/// Appends the faces from nFirst up to nEnd of s_arrFaces as quads with their normals.
	/// </summary>
	unsafe void DrawFaces(GLInternalVector* v, int nFirst, int nEnd)
	{
		for (int nFace = nFirst; nFace < nEnd; nFace++)
		{
			GLInternalVector* pV;
			GLInternalVector* pN;
			NativeMethods.VertexArrayAppend(this.m_pArray, NativeMethods.GL_QUADS, 4, &pV, &pN);
			for (int i = 0; i < 4; i++)
			{
				pV[i] = v[s_arrFaces[nFace, i]];
				NativeMethods.VectorSet(pN + i, s_arrNormals[nFace, 0], s_arrNormals[nFace, 1], s_arrNormals[nFace, 2]);
			}
		}
	}

	// The corners of each face in InitVertices' order (front face 0 to 3: left bottom, left top,
	// right bottom, right top; back face 4 to 7: right bottom, right top, left bottom, left top),
	// counter-clockwise seen from outside: front, right, back, left, top, bottom.
	static readonly int[,] s_arrFaces = { { 0, 2, 3, 1 }, { 2, 4, 5, 3 }, { 4, 6, 7, 5 }, { 6, 0, 1, 7 }, { 1, 3, 5, 7 }, { 0, 6, 4, 2 } };
	static readonly float[,] s_arrNormals = { { 0, 0, 1 }, { 1, 0, 0 }, { 0, 0, -1 }, { -1, 0, 0 }, { 0, 1, 0 }, { 0, -1, 0 } };

	/// <summary>
	/// Fills eight vertices of three floats each: four unit-square corners on the front face (z =
	/// +half depth), then the same four on the back face, scaled and moved to Center.
	/// </summary>
	protected unsafe void InitVertices(GLInternalVector* v)
	{
		((float*)v)[0] = -0.5f;
		GLInternalVector* pVertex = (GLInternalVector*)((float*)v + 1);
		((float*)pVertex)[0] = -0.5f;
		((float*)v)[3] = -0.5f;
		((float*)v)[4] = 0.5f;
		((float*)v)[6] = 0.5f;
		((float*)v)[7] = -0.5f;
		((float*)v)[9] = 0.5f;
		((float*)v)[10] = 0.5f;
		((float*)v)[12] = 0.5f;
		((float*)v)[13] = -0.5f;
		((float*)v)[15] = 0.5f;
		((float*)v)[16] = 0.5f;
		((float*)v)[18] = -0.5f;
		((float*)v)[19] = -0.5f;
		((float*)v)[21] = -0.5f;
		((float*)v)[22] = 0.5f;
		// The first loop handles vertices 0 to 3, starting one float in so index -1 addresses x.
		float fZ = this.Dimensions.z * 0.5f + this.Center.z;
		GLInternalVector* pCurrent = pVertex;
		uint nCount = 4u;
		while (true)
		{
			((float*)pCurrent)[-1] = this.Dimensions.x * ((float*)pCurrent)[-1] + this.Center.x;
			((float*)pCurrent)[0] = this.Dimensions.y * ((float*)pCurrent)[0] + this.Center.y;
			((float*)pCurrent)[1] = fZ;
			pCurrent = (GLInternalVector*)((float*)pCurrent + 3);
			nCount--;
			if (nCount == 0)
			{
				break;
			}
		}
		fZ = this.Center.z - this.Dimensions.z * 0.5f;
		// Float 13 is the y of vertex 4, the first back-face vertex.
		pCurrent = (GLInternalVector*)((float*)v + 13);
		nCount = 4u;
		while (true)
		{
			((float*)pCurrent)[-1] = this.Dimensions.x * ((float*)pCurrent)[-1] + this.Center.x;
			((float*)pCurrent)[0] = this.Dimensions.y * ((float*)pCurrent)[0] + this.Center.y;
			((float*)pCurrent)[1] = fZ;
			pCurrent = (GLInternalVector*)((float*)pCurrent + 3);
			nCount--;
			if (nCount == 0)
			{
				break;
			}
		}
	}
}
