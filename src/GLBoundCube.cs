/*
 * Builds the eight corners of a box centred on the origin, less a scene offset, and projects them
 * through a GLCamera to get the screen rectangle the box covers. ConstructBoundCube must run
 * before GetCubeBoundRectangle, which reads the stored corners.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Xceed.Chart.GLCore 
{
  public class GLBoundCube 
  {
	/// <summary>
	/// m_arrSceneCube must already hold eight or more elements; nothing here allocates it. Corners
	/// 0 to 3 are the -y face and 4 to 7 the +y face, each going -x-z, -x+z, +x+z, +x-z. Dimensions
	/// (4,2,6) and offset (1,0,0) put corner 0 at (-2,-1,-3) minus the offset, (-3,-1,-3).
	/// </summary>
	public void ConstructBoundCube (GLVector vecDimensions, GLVector vecSceneOffset)
	{
		GLVector vecDistance;
		int nIndex;
		m_vecSemiDimensions = new GLVector (vecDimensions.x * 0.5f, vecDimensions.y * 0.5f, vecDimensions.z * 0.5f);
		m_arrSceneCube[0] = new GLVector (-m_vecSemiDimensions.x, -m_vecSemiDimensions.y, -m_vecSemiDimensions.z);
		m_arrSceneCube[1] = new GLVector (-m_vecSemiDimensions.x, -m_vecSemiDimensions.y, m_vecSemiDimensions.z);
		m_arrSceneCube[2] = new GLVector (m_vecSemiDimensions.x, -m_vecSemiDimensions.y, m_vecSemiDimensions.z);
		m_arrSceneCube[3] = new GLVector (m_vecSemiDimensions.x, -m_vecSemiDimensions.y, -m_vecSemiDimensions.z);
		m_arrSceneCube[4] = new GLVector (-m_vecSemiDimensions.x, m_vecSemiDimensions.y, -m_vecSemiDimensions.z);
		m_arrSceneCube[5] = new GLVector (-m_vecSemiDimensions.x, m_vecSemiDimensions.y, m_vecSemiDimensions.z);
		m_arrSceneCube[6] = new GLVector (m_vecSemiDimensions.x, m_vecSemiDimensions.y, m_vecSemiDimensions.z);
		m_arrSceneCube[7] = new GLVector (m_vecSemiDimensions.x, m_vecSemiDimensions.y, -m_vecSemiDimensions.z);


		nIndex = 0;
		do 
		{
			vecDistance = new GLVector (m_arrSceneCube[nIndex].x - vecSceneOffset.x, m_arrSceneCube[nIndex].y - vecSceneOffset.y, m_arrSceneCube[nIndex].z - vecSceneOffset.z);
			m_arrSceneCube[nIndex] = vecDistance;
			++nIndex;
		}while (nIndex < 8);
	}

	/// <summary>
	/// Projects all eight corners and keeps the least and greatest projected x and y; the rectangle
	/// starts at the minimum and spans to the maximum.
	/// </summary>
	public RectangleF GetCubeBoundRectangle (GLCamera pCamera)
	{
		int nIndex;
		float fMinX, fMinY,fMaxX, fMaxY;

		GLVector point= new GLVector ();
		pCamera.ProjectFloat (ref m_arrSceneCube[0], ref point);

		fMinX = point.x;
		fMinY = point.y;

        fMaxX = point.x;
        fMaxY = point.y;

		nIndex = 1;
		do 
		{
			pCamera.ProjectInt (ref m_arrSceneCube[nIndex], ref point);
			if (fMinX > point.x) fMinX = point.x;
			if (fMinY > point.y) fMinY = point.y;
			if (fMaxX < point.x) fMaxX = point.x;
			if (fMaxY < point.y) fMaxY = point.y;
			++nIndex;
		}while (nIndex < 8);

		return new RectangleF (fMinX, fMinY, Math.Abs (fMaxX - fMinX), Math.Abs (fMaxY - fMinY));
	}

	public void StretchBoundCubeHeight (GLCamera pCamera, float fRatio)
	{
		GLVector vecProjected1 = new GLVector ();
		GLVector vecProjected2 = new GLVector ();
		GLVector vecPositiveX = new GLVector ();
		GLVector vecPositiveY = new GLVector ();
		GLVector vecPositiveZ = new GLVector ();
		GLVector vecNegativeX = new GLVector ();
		GLVector vecNegativeY = new GLVector ();
		GLVector vecNegativeZ = new GLVector ();

		vecPositiveX.SetXYZ (m_vecSemiDimensions.x, 0.0f, 0.0f);
		vecPositiveY.SetXYZ (0.0f, m_vecSemiDimensions.y, 0.0f);
		vecPositiveZ.SetXYZ (0.0f, 0.0f, m_vecSemiDimensions.z);

		vecNegativeX.SetXYZ (-m_vecSemiDimensions.x, 0.0f, 0.0f);
		vecNegativeY.SetXYZ (0.0f, -m_vecSemiDimensions.y, 0.0f);
		vecNegativeZ.SetXYZ (0.0f, 0.0f, -m_vecSemiDimensions.z);

		pCamera.ProjectInt (ref vecPositiveX, ref vecProjected1);
		pCamera.ProjectInt (ref vecNegativeX, ref vecProjected2);

		float nD0 = Math.Abs (vecProjected1.x - vecProjected2.x);

		pCamera.ProjectInt (ref vecPositiveY, ref vecProjected1);
		pCamera.ProjectInt (ref vecNegativeY, ref vecProjected2);

		float nD1 = Math.Abs (vecProjected1.x - vecProjected2.x);

		pCamera.ProjectInt (ref vecPositiveZ, ref vecProjected1);
		pCamera.ProjectInt (ref vecNegativeZ, ref vecProjected2);

		float nD2 = Math.Abs (vecProjected1.x - vecProjected2.x);
	}

	public void StretchBoundCubeWidht (GLCamera pCamera, float fRatio)
	{

	}


	/// <summary>
	/// Corners after the offset is subtracted; written by ConstructBoundCube, read by
	/// GetCubeBoundRectangle.
	/// </summary>
	public GLVector[] m_arrSceneCube;
	/// <summary>
	/// Half of each dimension from the last ConstructBoundCube call; zero before it.
	/// </summary>
	public GLVector m_vecSemiDimensions=new GLVector();
  }
}
