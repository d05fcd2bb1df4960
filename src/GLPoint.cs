namespace Xceed.Chart.GLCore
{
	//---------------------------------------------------------------------
	/// <summary>
	/// This class defines a point. It can either be a
	/// standalone point or be used in conjunction with
	/// BeginPoints() and EndPoints() to define a collection
	/// of dots in 3D space.
	/// </summary>
	//---------------------------------------------------------------------
	public class GLPoint : GLPrimitive
	{
		//------------------------------------------------------
		public GLVector v;
		//------------------------------------------------------
		protected float m_fPointSize;

		//------------------------------------------------------
		[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
		public override void RenderBorder()
		{
			// The point size is set before glBegin because glPointSize cannot be called between
			// glBegin and glEnd.
			NativeMethods.glPointSize( m_fPointSize );
			if( m_pDevice.m_bRenderLinesOnTwoStages )
				EnableColorAndDepth();
			NativeMethods.glBegin( NativeMethods.GL_POINTS );
			v.RenderVertex();
			NativeMethods.glEnd();
		}
		//------------------------------------------------------
		public float PointSize
		{
			get
			{
				return m_fPointSize;
			}
			set
			{
				m_fPointSize = value;
			}
		}
		//------------------------------------------------------
		public void BeginPoints( float fPointSize )
		{
			NativeMethods.glPointSize( fPointSize );
			if( m_pDevice.m_bRenderLinesOnTwoStages )
				EnableColorAndDepth();
			NativeMethods.glBegin( NativeMethods.GL_POINTS );
		}
		//------------------------------------------------------
		public void EndPoints()
		{
			// Closes the glBegin opened by BeginPoints.
			NativeMethods.glEnd();
		}
	}
}
