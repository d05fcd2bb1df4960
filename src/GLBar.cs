namespace Xceed.Chart.GLCore;

public class GLBar : GLAxisParallelPrimitive
{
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
