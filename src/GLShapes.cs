using System;

namespace Xceed.Chart.GLCore
{
	public partial class GLCone
	{
		protected void DrawConeAndBase() { throw new NotImplementedException(); }
		protected void DrawCone() { throw new NotImplementedException(); }
		protected void DrawBase() { throw new NotImplementedException(); }
		protected void SetConeTextureFace() { throw new NotImplementedException(); }
		protected void SetBaseTextureFace() { throw new NotImplementedException(); }
	}

	public partial class GLInvertedCone
	{
		protected void DrawConeAndBase() { throw new NotImplementedException(); }
		protected void DrawCone() { throw new NotImplementedException(); }
		protected void DrawBase() { throw new NotImplementedException(); }
		protected void SetConeTextureFace() { throw new NotImplementedException(); }
		protected void SetBaseTextureFace() { throw new NotImplementedException(); }
	}

	public partial class GLCylinder
	{
		protected void DrawTube() { throw new NotImplementedException(); }
		protected void DrawTaps() { throw new NotImplementedException(); }
		protected void SetTubeTextureFace() { throw new NotImplementedException(); }
		protected void SetTapsTextureFace() { throw new NotImplementedException(); }
		protected void WireBorders( float fIncrementAngle ) { throw new NotImplementedException(); }
	}
}
