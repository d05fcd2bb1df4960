using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Xceed.Chart.GLCore
{
	// Defines a virtual camera for the chart, contains the settings used by the
	// chart to defines which view will be render.  Change the viewer distance
	// to zoom in and out and change the rotation and elevation angles
	// to orbit around the chart providing you with a camera on the chart.

	[
		ClassInterface(ClassInterfaceType.AutoDual),
		Serializable()
	]
	public partial class GLCamera : Xceed.Chart.Utilities.IRebindable, System.ICloneable
	{
		// Rotation of the camera on view, in degrees counterclockwise.

		protected float m_fRotation;

		// Elevation of the camera on view, in degrees.

		protected float m_fElevation;

		// Zoom of the chart view in percentage.

		protected float m_fZoom;

		// Viewer rotation angle, in degrees, it is the rolling angle of the
		// camera.

		protected float m_fViewerRotation;

		// Depth of the viewing volume.
		protected float m_fViewingVolume;

		protected float m_fLeftMargin;
		protected float m_fRightMargin;
		protected float m_fTopMargin;
		protected float m_fBottomMargin;

		// Strategy used to display the scene within the current margins.

		protected MarginFitStrategy m_nMarginFitStrategy;

		// Projection type of the camera used to see the chart.

		protected GLProjectionType m_nProjectionType;

		// Tells to use or not the jittering as specified by the view.

		protected bool m_bUseJittering;
		protected float m_fPerspectiveAngle;

		// Depth shift factors along X and Y used by the orthogonal projection.

		protected float m_fXDepth;
		protected float m_fYDepth;

		// Tells if the camera viewport is reduced by the camera viewport
		// margins of the device.

		[NonSerialized()]
			protected bool m_bUseViewportMargins;

		// Width of the frustum view at the camera target location
		// in camera space.

		[NonSerialized()]
			protected float m_fViewWidth;

		// Height of the frustum view at the camera target location
		// in camera space.

		[NonSerialized()]
			protected float m_fViewHeight;

		// Orientation of the viewing volume.
		// Normally this is Up, however, this member allows other
		// orientations such as down, left or right to be used.

		[NonSerialized()]
			[Xceed.Chart.Utilities.ChildField()]
			protected GLVector m_UpDirection;
		[NonSerialized()]
			protected float m_fNear;
		[NonSerialized()]
			protected float m_fFar;
		[NonSerialized()]
			protected float m_fSurfaceWidth;
		[NonSerialized()]
			protected float m_fSurfaceHeight;
		[NonSerialized()]
			protected float m_fViewportWidth;
		[NonSerialized()]
			protected float m_fViewportHeight;
		[NonSerialized()]
			protected float m_fAspect;
		[NonSerialized()]
			protected unsafe GLMatrix* m_pProjectionMatrix;
		[NonSerialized()]
			protected GLDevice m_pDevice;
		[NonSerialized()]
			protected GLStoredMatrix m_StoredModelMatrix;
		[NonSerialized()]
			protected GLStoredMatrix m_StoredProjectionMatrix;
		[NonSerialized()]
			protected GLStoredViewport m_StoredViewport;
		[NonSerialized()]
			protected Xceed.Chart.Utilities.IRebindableParent m_pParent;
		[NonSerialized()]
			protected ISceneDimensionsCallback m_pSceneDimensionsCallback;

		// Creates a copy of the camera.

		public virtual object Clone()
		{
			// A reflected copy carries only the serialized state, so the native projection matrix,
			// the view size and the up direction are built again on the copy.
			GLCamera pResult = (GLCamera)new Xceed.Chart.Utilities.ReflectorReplicator().Replicate(this);
			pResult.CreateNonSerializedObjects();

			return pResult;
		}

		public virtual void Activate()
		{
			// Pending arrays are flushed before the projection changes, so geometry already queued
			// is drawn with the old matrices.
			this.m_pDevice.FlushArrays();
			InternalActivate(this.m_pDevice.EnableJittering);
		}

		public GLProjectionType Projection
		{
			set
			{
				m_nProjectionType = value;
			}
			get
			{
				return m_nProjectionType ;
			}
		}

		public float LeftMargin
		{
			get
			{
				return m_fLeftMargin;
			}
			set
			{
				// Left is clamped to never pass Right, which keeps the margin rectangle width from
				// going negative. Setting Left before Right can therefore be clipped by the old
				// Right.
				if( value > m_fRightMargin )
					value = m_fRightMargin;

				m_fLeftMargin = value;
			}
		}

		public float RightMargin
		{
			get
			{
				return m_fRightMargin;
			}
			set
			{
				if( value < m_fLeftMargin )
					value = m_fLeftMargin;

				m_fRightMargin = value;
			}
		}

		public float TopMargin
		{
			get
			{
				return m_fTopMargin;
			}
			set
			{
				// Top is clamped to never pass Bottom, for the same reason as the left margin.
				if( value > m_fBottomMargin )
					value = m_fBottomMargin;

				m_fTopMargin = value;
			}
		}

		public float BottomMargin
		{
			get
			{
				return m_fBottomMargin;
			}
			set
			{
				if( value < m_fTopMargin )
					value = m_fTopMargin;

				m_fBottomMargin = value;
			}
		}

		public GLVector UpDirection
		{
			get
			{
				return this.m_UpDirection;
			}
			set
			{
				this.m_UpDirection = value;
			}
		}

		public float ViewingVolume
		{
			get
			{
				return m_fViewingVolume;
			}
			set
			{
				m_fViewingVolume = value;
			}
		}

		public float Zoom
		{
			set
			{
				// A negative zoom is raised to 0, which collapses the scaled view to nothing.
				if( value < 0.0 )
					value = 0.0F;

				m_fZoom = value;
			}
			get
			{
				return m_fZoom;
			}
		}

		public float PerspectiveAngle
		{
			get
			{
				return m_fPerspectiveAngle;
			}
			set
			{
				// The angle is kept strictly inside (0, 180) degrees, because the tangent of half
				// the angle is a divisor in the perspective frustum.
				if( value < 0.01F)
					value = 0.01F;

				if( value > 179.99F)
					value = 179.99F;

				m_fPerspectiveAngle = value;
			}
		}

		public float ViewerRotation 
		{ 
			get
			{
				return m_fViewerRotation;
			}
			set
			{
				m_fViewerRotation = value;
			}
		}

		public float XDepth
		{
			get
			{
				return m_fXDepth;
			}
			set
			{
				m_fXDepth = value;
			}
		}

		public float YDepth
		{
			get
			{
				return m_fYDepth;
			}
			set
			{
				m_fYDepth = value;
			}
		}

		public float Rotation
		{
			get
			{
				return m_fRotation;
			}
			set
			{
				m_fRotation = value;
			}
		}

		public float Elevation
		{
			get
			{
				return m_fElevation;
			}
			set
			{
				m_fElevation = value;
			}
		}

		public bool UseJittering
		{
			set
			{
				m_bUseJittering = value;
			}
			get
			{
				return m_bUseJittering;
			}
		}

		public bool UseViewportMargins
		{
			set
			{
				m_bUseViewportMargins = value;
			}
			get
			{
				return m_bUseViewportMargins;
			}
		}

		public GLDevice Device
		{
			set
			{
				m_pDevice = value;
			}
			get
			{
				return m_pDevice;
			}
		}

		public MarginFitStrategy FitStrategy
		{
			get
			{
				return m_nMarginFitStrategy;
			}
			set
			{
				m_nMarginFitStrategy = value;
			}
		}

		// Returns the size of the viewport after margins are applied.

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public Size CalculateCameraViewSize()
		{
			// With no render surface the view is empty, so callers get a zero size instead of an
			// exception.
			if( (m_pDevice.RenderSurface == null) )
			{
				Size szEmpty = new Size( 0, 0 );
				return szEmpty;
			}

			RectangleF rMargins;
			Size szCameraViewContainer;
			Size szCameraViewSize = new Size();

			szCameraViewContainer = GetAvailableCameraSurfaceDimensions();
			rMargins = MarginsInternal;
			// Margins are percentages of the available area, rounded to the nearest pixel. For a
			// width of 800 with margins from 10 to 90, the width is 800 * 80 * 0.01 = 640.
			szCameraViewSize.Width = (int)( ( szCameraViewContainer.Width * rMargins.Width * 0.01F ) + 0.5 );
			szCameraViewSize.Height = (int)( (szCameraViewContainer.Height * rMargins.Height * 0.01F ) + 0.5 );

			if( szCameraViewSize.Width < 0 )
				szCameraViewSize.Width = 0;

			if( szCameraViewSize.Height < 0 )
				szCameraViewSize.Height = 0;

			return szCameraViewSize;
		}

		// Returns the TopLeft position of the camera view after margins are applied.

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public Point CalculateCameraViewLeftTop()
		{
			if( (m_pDevice.RenderSurface == null) )
			{
				Point ptEmpty = new Point( 0, 0 );
				return ptEmpty;
			}

			RectangleF rMargins;
			Size szCameraViewContainer;
			Point ptCameraViewLeftTop = new Point();

			szCameraViewContainer = GetAvailableCameraSurfaceDimensions();
			rMargins = MarginsInternal;
			ptCameraViewLeftTop.X = (int)( (szCameraViewContainer.Width * rMargins.Left * 0.01F ) + 0.5 );
			ptCameraViewLeftTop.Y = (int)( (szCameraViewContainer.Height * rMargins.Top * 0.01F ) + 0.5 );

			return ptCameraViewLeftTop;
		}

		// Fetch the available size of the camera viewer.

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public Size GetAvailableCameraSurfaceDimensions()
		{
			Size szSurfaceSize;

			szSurfaceSize = m_pDevice.RenderSurface.SurfaceDimensions;

			if( m_bUseViewportMargins == true )
			{
				// Removes the device viewport margins from each axis; the margin values are
				// truncated to integers before they are subtracted.
				szSurfaceSize = new Size( szSurfaceSize.Width - (int)(m_pDevice.CameraViewportMargin.Right + m_pDevice.CameraViewportMargin.Left), szSurfaceSize.Height - (int)(m_pDevice.CameraViewportMargin.Bottom + m_pDevice.CameraViewportMargin.Top) );
			}

			return szSurfaceSize;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		public void SetSceneDimensionsCallback( ISceneDimensionsCallback pSceneDimensionsCallback )
		{
			m_pSceneDimensionsCallback = pSceneDimensionsCallback;
			return;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
			public virtual void UpdateBackpointers( Xceed.Chart.Utilities.IRebindableParent parent )
		{
			this.m_pParent = parent;

			// The device is always taken from the current parent, so rebinding to a null parent
			// also drops the device.
			if( this.m_pParent != null )
				this.m_pDevice = (GLDevice)this.m_pParent.ConvertTo( typeof( GLDevice ) );
			else
				this.m_pDevice = null;

			return;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
			public virtual void ClearBackpointers()
		{
			this.m_pParent = null;
		}

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
			public virtual unsafe void CreateNonSerializedObjects()
		{
			// The native projection matrix is allocated only once, so calling this again on the
			// same object keeps the existing matrix.
			if( m_pProjectionMatrix == null )
			{
				GLMatrix* pMatrix = (GLMatrix*)Marshal.AllocHGlobal( sizeof( GLMatrix ) );
				bool bSuccess = false;
				try
				{
					if( pMatrix != null )
					{
						m_pProjectionMatrix = pMatrix->AllocateGLMatrix( 4, 4 );
						bSuccess = true;
					}
					else
					{
						m_pProjectionMatrix = null;
						bSuccess = true;
					}
				}
				finally
				{
					if( bSuccess == false )
					{
						Marshal.FreeHGlobal( (IntPtr)pMatrix );
						pMatrix = null;
					}
				}
			}

			// The view size, viewport margin flag and up direction are not serialized, so they are
			// restored to defaults here after every clone or deserialization.
			this.m_fViewWidth = 100.0F;
			this.m_fViewHeight = 100.0F;
			this.m_bUseViewportMargins = true;
			this.m_UpDirection.SetXYZ( 0.0F, 1.0F, 0.0F );
		}

		// Get the parent of the camera.

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
			public virtual Xceed.Chart.Utilities.IRebindableParent GetParent()
		{
			return this.m_pParent;
		}

		// Set the parent of the camera.

		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
			public virtual void SetParent( Xceed.Chart.Utilities.IRebindableParent parent )
		{
			this.m_pParent = parent;
		}

		// Return a rectangle corresponding to the internal margins.

		protected RectangleF MarginsInternal
		{
			get
			{
				// The margin rectangle is built as left and top plus width and height, so Right
				// and Bottom of the rectangle match the original margin values.
				RectangleF rMargins = new RectangleF( m_fLeftMargin, m_fTopMargin, m_fRightMargin - m_fLeftMargin, m_fBottomMargin - m_fTopMargin );
				return rMargins;
			}
		}

		// Returns the dimensions of the bounding rectangle at 100% magnification,
		// the objects determined by this class are used to fit the viewer
		// within the viewport.  The default cube dimension is 100.0,100.0,150.0.
		// This function may be overriden by derived classes.

		protected virtual GLVector GetXYZDimensions()
		{
			GLVector vDimensions = new GLVector( 100.0F, 100.0F, 150.0F );
			return vDimensions;
		}

		// Apply current projection.

		protected void ApplyProjection( bool bEnableJittering, Point ptOffsetInPixels , float fScaleX, float fScaleY, bool bIgnoreZoom )
		{
			// Set matrix for the whole object.

			NativeMethods.glMatrixMode( NativeMethods.GL_PROJECTION );
			NativeMethods.glLoadIdentity();

			// A zero-sized viewport would divide by zero in every frustum, so both matrices are
			// left as identity instead.
			if( (this.m_fViewportWidth == 0.0F) || (this.m_fViewportHeight == 0.0F) )
			{	
				NativeMethods.glMatrixMode( NativeMethods.GL_MODELVIEW );
				NativeMethods.glLoadIdentity();
				return;
			}

			switch( m_nProjectionType )
			{
				case GLProjectionType.Perspective:
					CalculatePerspectiveFrustrum( bEnableJittering, ptOffsetInPixels, fScaleX, fScaleY, bIgnoreZoom );
					break;

				case GLProjectionType.Orthogonal :
					CalculateOrthoFrustrum( bEnableJittering, ptOffsetInPixels, fScaleX, fScaleY, bIgnoreZoom );
					break;

				case GLProjectionType.OrthogonalViewport :
					CalculateOrthoFrustrumViewport( bEnableJittering, ptOffsetInPixels, bIgnoreZoom );
					break;
			}
		}

		// Use the stretch strategy to apply the projection.

		protected unsafe void ApplyStretchStrategy( Size szCameraViewSize, Size szBoundCubeSize, float* fScaleX, float* fScaleY )
		{
			*fScaleX = (float)szCameraViewSize.Width / (float)szBoundCubeSize.Width;
			*fScaleY = (float)szCameraViewSize.Height / (float)szBoundCubeSize.Height;

			return;
		}

		// Use the fit strategy to apply the projection.

		protected unsafe void ApplyFitStrategy( Size szCameraViewSize, Size szBoundCubeSize, float* fScale )
		{
			// Picks one uniform scale so the bound cube fits inside the view: if the cube is wider
			// than the view aspect, width decides, else height. For a 400x200 view and a 100x100
			// cube, height decides and the scale is 2.
			float fUserAspect = (float)szCameraViewSize.Width / (float)szCameraViewSize.Height;
			if( ((float)szBoundCubeSize.Width / (float)szBoundCubeSize.Height) > fUserAspect )
				*fScale = (float)szCameraViewSize.Width / (float)szBoundCubeSize.Width;
			else
				*fScale = (float)szCameraViewSize.Height / (float)szBoundCubeSize.Height;
		}

		// Calculate the offset in pixels of the chart to use when rendering.

		protected Point GetOffsetInPixels(
			float fScaleX,
			float fScaleY,
			GLBoundCube pBoundCube )
		{
			Point ptOffsetInPixels = new Point( 0, 0 );
			// The projection is applied without zoom or offset so the cube rectangle measured next
			// is in unshifted screen space.
			ApplyProjection( false, ptOffsetInPixels, fScaleX, fScaleY, true );

			this.StoreProjectionInternal();
			ptOffsetInPixels = CalculateOffsetInPixels( pBoundCube );

			return ptOffsetInPixels;
		}

		// Calculate the amount of offset in pixel to use to locate the chart
		// visible within the margins.

		protected Point CalculateOffsetInPixels( GLBoundCube pBoundCube )
		{
			RectangleF rCube;
			RectangleF rMargins;
			Size szCameraViewContainer = GetAvailableCameraSurfaceDimensions();
			Point ptOffsetInPixels;

			rCube = pBoundCube.GetCubeBoundRectangle( this );

			rMargins = this.MarginsInternal;

			// Compute pixels to shift.

			float fLeftMargin;
			float fTopMargin;
			float fRightMargin;
			float fBottomMargin;

			fLeftMargin = (szCameraViewContainer.Width * rMargins.Left * 0.01F );
			fTopMargin = (szCameraViewContainer.Height * rMargins.Top * 0.01F );
			fRightMargin = (szCameraViewContainer.Width * rMargins.Right * 0.01F );
			fBottomMargin = (szCameraViewContainer.Height * rMargins.Bottom * 0.01F );

			float fCubeHalfWidth = rCube.Width * 0.5F;
			float fCubeHalfHeight = rCube.Height * 0.5F;

			// The offset moves the cube centre onto the centre of the margin rectangle. The X sign
			// is reversed relative to Y because screen Y grows downward.
			ptOffsetInPixels = new Point(
				-(int)(rCube.Left + fCubeHalfWidth)  - (int)((fRightMargin + fLeftMargin) * -0.5F),
				(int)(rCube.Top + fCubeHalfHeight)  - (int)((fBottomMargin + fTopMargin) * 0.5F) );

			return ptOffsetInPixels;
		}

		// Calculate the perspective frustum of the viewport.

		protected unsafe void CalculatePerspectiveFrustrum(
			bool bEnableJittering,
			Point ptOffsetInPixels,
			float fScaleX,
			float fScaleY,
			bool bIgnoreZoom
			)
		{
			float fNear;
			float fNearPlaneWidth;
			float fNearPlaneHeight;
			float fDistance;
			float fInverseDistance;
			float l;
			float r;
			float b;
			float t;
			float n;
			float f;
			float h;
			float a;
			float d;

			// l = left, r = right, b = bottom, t = top, n = near, f = far


			float fHalfPerspectiveAngle = GLUtils.Degree2Rad( m_fPerspectiveAngle * 0.5F );
			float fHalfViewingVolume = m_fViewingVolume * 0.5F;

			// The shorter side of the viewport gets the fixed view size, and the longer side is
			// stretched by the aspect ratio.
			if( m_fViewportWidth > m_fViewportHeight )
			{
				// The near distance is chosen so that, at the given perspective angle, the near
				// plane is exactly the view size high: n = h / (2 tan(angle / 2)).
				fNear = this.m_fViewHeight / ((float)System.Math.Tan( fHalfPerspectiveAngle ) * 2.0F );
				fNearPlaneHeight = m_fViewHeight;
				fNearPlaneWidth = (m_fViewportWidth / m_fViewportHeight) * fNearPlaneHeight;
				fDistance = fNear + fHalfViewingVolume;
				fInverseDistance = fDistance / fNear;
			}
			else
			{
				fNear = this.m_fViewWidth / ((float)System.Math.Tan( fHalfPerspectiveAngle ) * 2.0F );
				fNearPlaneWidth = m_fViewWidth;
				fNearPlaneHeight = (m_fViewportHeight / m_fViewportWidth) * fNearPlaneWidth;
				fDistance = fNear + fHalfViewingVolume;
				fInverseDistance = fDistance / fNear;
			}

			m_fNear = fNear;
			m_fFar = m_fViewingVolume + fNear;

			// Set perspective camera.

			NativeMethods.glMatrixMode( NativeMethods.GL_PROJECTION );
			NativeMethods.glLoadIdentity();
			l = (fNearPlaneWidth * -0.5F);
			t = (fNearPlaneHeight * 0.5F);
			r = (fNearPlaneWidth * 0.5F);
			b = (fNearPlaneHeight * -0.5F);

			n = m_fNear;
			f = m_fFar;

			h = f - n;
			// Standard glFrustum depth terms that map the near and far planes to -1 and +1 in
			// normalized depth.
			a = -((f + n) / h);
			d = (-((f * n) * 2.0F) / h);

			float fWidth;
			float fHeight;

			fWidth = (r - l);
			float fXScale = (n * 2.0F) / fWidth;

			fHeight = (t - b);
			float fYScale = (n * 2.0F) / fHeight;

			m_pProjectionMatrix->ZeroMatrix();

			m_pProjectionMatrix->SetElement( 0, 0, fXScale );
			m_pProjectionMatrix->SetElement( 0, 2, (r + l) / fWidth );
			m_pProjectionMatrix->SetElement( 1, 1, fYScale );
			m_pProjectionMatrix->SetElement( 1, 2, (t + b) / fHeight );
			m_pProjectionMatrix->SetElement( 2, 2, a );
			m_pProjectionMatrix->SetElement( 2, 3, d );
			m_pProjectionMatrix->SetElement( 3, 2, -1.0F );
			NativeMethods.glLoadIdentity();

			// Apply jittering if needed.

			if( (bEnableJittering) && (m_bUseJittering) )
			{
				// Jitter is given in pixels; dividing by the viewport size and doubling turns it
				// into normalized device units, which span 2 across the viewport.
				NativeMethods.glTranslatef(
					m_pDevice.JitterOffsetX / m_fViewportWidth * 2,
					m_pDevice.JitterOffsetY / m_fViewportHeight * 2,
					0.0F );
			}

			if( (ptOffsetInPixels.X != 0) || (ptOffsetInPixels.Y != 0) )
			{
				NativeMethods.glTranslatef(
					(ptOffsetInPixels.X << 1) / m_fViewportWidth,
					(ptOffsetInPixels.Y << 1) / m_fViewportHeight,
					0.0F );
			}

			// The offset and zoom translations are applied before the projection matrix, so they
			// act in normalized device space and do not depend on depth.
			if( bIgnoreZoom )
				NativeMethods.glScalef( fScaleX, fScaleY, 1.0F );
			else
				NativeMethods.glScalef( m_fZoom * fScaleX * 0.01F, m_fZoom * fScaleY * 0.01F, 1.0F );

			NativeMethods.glMultMatrixf( m_pProjectionMatrix->GetMatrix() );
			NativeMethods.glRotatef( m_fViewerRotation, 0.0F, 0.0F, 1.0F );
			// Scaling by distance over near makes objects at the target distance appear at their
			// near plane size, so the chart keeps its size as the angle changes.
			NativeMethods.glScalef( fInverseDistance, fInverseDistance, 1.0F );

			// Set modelview matrix

			NativeMethods.glMatrixMode( NativeMethods.GL_MODELVIEW );
			NativeMethods.glLoadIdentity();

			NativeMethods.gluLookAt(
				0.0, 0.0, fDistance,
				0.0, 0.0, 0.0,
				m_UpDirection.x, m_UpDirection.y, m_UpDirection.z );

			GLVector vSceneOffset;
			// A scene dimensions callback must be set before any frustum is built; it is called
			// here without a null check.
			vSceneOffset = m_pSceneDimensionsCallback.GetSceneOffset( );
			NativeMethods.glTranslatef( vSceneOffset.x, vSceneOffset.y, vSceneOffset.z );

			NativeMethods.glRotatef( this.m_fRotation, 0.0F, 1.0F, 0.0F );
			// The elevation axis is (0.1, 0, 0); glRotatef normalizes the axis, so this is a plain
			// rotation about X.
			NativeMethods.glRotatef( this.m_fElevation, 0.1F, 0.0F, 0.0F );
		}

		// Calculate the orthogonal frustum of the viewport .

		protected unsafe void CalculateOrthoFrustrum(
			bool bEnableJittering,
			Point ptOffsetInPixels,
			float fScaleX,
			float fScaleY,
			bool bIgnoreZoom
			)
		{
			float fWidth;
			float fHeight;

			if( m_fViewportWidth > m_fViewportHeight )
			{
				fHeight = m_fViewHeight;
				fWidth = (m_fViewportWidth / m_fViewportHeight) * fHeight;
			}
			else
			{
				fWidth = m_fViewWidth;
				fHeight = (m_fViewportHeight / m_fViewportWidth) * fWidth;
			}

			float hw;
			float hh;
			float l;
			float b;
			float n;
			float f;
			float fDistance;
			float fDepthRange;
			float fDepthOffset;
			float fDepthScale;

			hw = fWidth * 0.5F;
			hh = fHeight * 0.5F;

			l = -hw;
			b = -hh;

			// The eye sits one unit beyond the viewing volume, so the near plane stays at a
			// positive distance: n = volume / 2 + 1.
			fDistance = m_fViewingVolume + 1;
			n = fDistance - (m_fViewingVolume * 0.5F);
			f = (m_fViewingVolume * 0.5F) + fDistance;

			m_pProjectionMatrix->ZeroMatrix();

			float fInverseWidth;
			float fInverseHeight;
			float fReducedX;
			float fReducedY;
			float fScaleForDepthX;
			float fScaleForDepthY;

			// The shorter axis is normalized to 1. The depth shift on the other axis is scaled by
			// the aspect ratio, so the oblique depth offset looks the same in pixels on both axes.
			if( fWidth > fHeight )
			{
				// Y is reduced.

				fScaleForDepthY = m_fYDepth;
				fInverseWidth = 1.0F / fWidth;
				fScaleForDepthX = m_fXDepth * (fInverseWidth * fHeight);
				fInverseHeight = 1.0F / fHeight;
				fReducedX = fInverseHeight * fWidth;
				fReducedY = 1.0F;
			}
			else
			{
				// X is reduced.

				fInverseHeight = 1.0F / fHeight;
				fScaleForDepthY = m_fYDepth * (fInverseHeight * fWidth);
				fScaleForDepthX = m_fXDepth;
				fReducedX = 1.0F;
				fInverseWidth = 1.0F / fWidth;
				fReducedY = fInverseWidth * fHeight;
			}

			fDepthRange = f - n;
			fDepthOffset = -((f + n) / fDepthRange);
			fDepthScale = -2.0F / fDepthRange;

			m_pProjectionMatrix->SetElement( 0, 0, fInverseWidth * 2.0F );
			// These off-diagonal terms shear X and Y by depth, which produces the oblique depth
			// effect of the orthogonal projection.
			m_pProjectionMatrix->SetElement( 0, 2, fDepthScale * fScaleForDepthX );
			m_pProjectionMatrix->SetElement( 0, 3, -((l + hw) / (hw - l)) );
			m_pProjectionMatrix->SetElement( 1, 1, fInverseHeight * 2.0F );
			m_pProjectionMatrix->SetElement( 1, 2, fDepthScale * fScaleForDepthY );
			m_pProjectionMatrix->SetElement( 1, 3, -((b + hh) / (hh - b)) );
			m_pProjectionMatrix->SetElement( 2, 2, fDepthScale );
			m_pProjectionMatrix->SetElement( 2, 3, fDepthOffset );
			m_pProjectionMatrix->SetElement( 3, 3, 1.0F );

			// Set matrix for the whole object.

			NativeMethods.glMatrixMode( NativeMethods.GL_PROJECTION );
			NativeMethods.glLoadIdentity();

			// Apply jittering if needed.

			if( (bEnableJittering) && (m_bUseJittering) )
			{
				NativeMethods.glTranslatef(
					(m_pDevice.JitterOffsetX / m_fViewportWidth) * 2,
					(m_pDevice.JitterOffsetY * (fReducedY / m_fViewportHeight)) * 2,
					0.0F );
			}

			if( (ptOffsetInPixels.X != 0) || (ptOffsetInPixels.Y != 0) )
			{
				NativeMethods.glTranslatef(
					(ptOffsetInPixels.X << 1) / m_fViewportWidth,
					(ptOffsetInPixels.Y << 1) / m_fViewportHeight,
					0.0F );
			}

			if( bIgnoreZoom )
				NativeMethods.glScalef( fScaleX, fScaleY, 1.0F );
			else
				NativeMethods.glScalef( m_fZoom * fScaleX * 0.01F, m_fZoom * fScaleY * 0.01F, 1.0F );

			NativeMethods.glMultMatrixf( m_pProjectionMatrix->GetMatrix() );
			// Recenters the sheared scene so the middle of the depth range stays in place. The
			// factor 50 is half of the default 100-unit view size.
			NativeMethods.glTranslatef( fDepthOffset * fReducedX * fScaleForDepthX * 50.0F, fDepthOffset * fReducedY * fScaleForDepthY * 50.0F, 0.0F );
			NativeMethods.glRotatef( m_fViewerRotation, 0.0F, 0.0F, 1.0F );

			// Set modelview matrix

			NativeMethods.glMatrixMode( NativeMethods.GL_MODELVIEW );
			NativeMethods.glLoadIdentity();

			NativeMethods.gluLookAt(
				0.0, 0.0, fDistance,
				0.0, 0.0, 0.0,
				this.m_UpDirection.x, this.m_UpDirection.y, this.m_UpDirection.z );

			GLVector vSceneOffset;
			vSceneOffset = m_pSceneDimensionsCallback.GetSceneOffset( );
			NativeMethods.glTranslatef( vSceneOffset.x, vSceneOffset.y, vSceneOffset.z );

			NativeMethods.glRotatef( this.m_fRotation, 0.0F, 1.0F, 0.0F );
			NativeMethods.glRotatef( this.m_fElevation, 0.1F, 0.0F, 0.0F );
		}

		// Calculate the orthogonal frustum of the viewport.

		protected void CalculateOrthoFrustrumViewport( bool bEnableJittering, Point ptOffsetInPixels, bool bIgnoreZoom )
		{
			NativeMethods.glGetError();

			// Set matrix for the whole object.

			NativeMethods.glMatrixMode( NativeMethods.GL_PROJECTION );
			NativeMethods.glLoadIdentity();
			// The near and far values are 0 and -1, and top and bottom are swapped, so Y runs
			// downward in pixels from the top-left corner.
			NativeMethods.glOrtho( 0, this.m_fViewportWidth, this.m_fViewportHeight, 0, 0, -1 );

			// Push pixels on direct coordinates.

			NativeMethods.glTranslatef( 0.3F, 0.3F, 0.0F );

			// Apply jittering if needed.

			if( (bEnableJittering) && (m_bUseJittering) )
			{
				NativeMethods.glTranslatef(
					this.m_pDevice.JitterOffsetX,
					-this.m_pDevice.JitterOffsetY,
					0.0F );
			}

			// Set modelview matrix.

			NativeMethods.glMatrixMode( NativeMethods.GL_MODELVIEW );
			NativeMethods.glLoadIdentity();

			NativeMethods.glRotatef( this.m_fRotation, 0.0F, 1.0F, 0.0F );
			NativeMethods.glRotatef( this.m_fElevation, 0.1F, 0.0F, 0.0F );
		}

		// This function is used to control the view port explicitely.

		protected void SetViewport()
		{
			Size szSurfaceSize;
			Size szCameraSize;

			int nL;
			int nT;
			int nR;
			int nB;

			szSurfaceSize = this.m_pDevice.RenderSurface.SurfaceDimensions;
			szCameraSize = szSurfaceSize;

			// Apply the size of the surface by default.

			nL = 0;
			nT = 0;
			nR = szCameraSize.Width;
			nB = szCameraSize.Height;

			// Get the use viewport margins.

			if( this.m_bUseViewportMargins == true )
			{
				nL = (int)m_pDevice.CameraViewportMargin.Left;
				nT = (int)m_pDevice.CameraViewportMargin.Top;
				nR -= (int)m_pDevice.CameraViewportMargin.Right;
				nB -= (int)m_pDevice.CameraViewportMargin.Bottom;
			}

			int nWidth;
			int nHeight;

			nWidth = nR - nL;
			nHeight = nB - nT;

			// Margins wider than the surface are clamped to a zero-sized viewport, which
			// ApplyProjection then treats as empty.
			if( nWidth < 0 )
				nWidth = 0;

			if( nHeight < 0 )
				nHeight = 0;

			this.m_pDevice.RenderSurface.SetViewport( nL, szCameraSize.Height - nB, nWidth, nHeight );

			m_fViewportWidth = nWidth;
			m_fViewportHeight = nHeight;
			// With a zero height the aspect becomes infinite or NaN; the frustum code does not
			// read this field.
			m_fAspect = m_fViewportWidth / m_fViewportHeight;
		}
	}
}
