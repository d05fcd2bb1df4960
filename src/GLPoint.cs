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
			Module1.glPointSize( m_fPointSize );
			if( m_pDevice.m_bRenderLinesOnTwoStages )
				EnableColorAndDepth();
			Module1.glBegin( Module1.GL_POINTS );
			v.RenderVertex();
			Module1.glEnd();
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
			Module1.glPointSize( fPointSize );
			if( m_pDevice.m_bRenderLinesOnTwoStages )
				EnableColorAndDepth();
			Module1.glBegin( Module1.GL_POINTS );
		}
		//------------------------------------------------------
		public void EndPoints()
		{
			// Closes the glBegin opened by BeginPoints.
			Module1.glEnd();
		}
	}
}
