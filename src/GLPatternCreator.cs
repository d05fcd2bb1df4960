/*
 * Creates and caches graphics resources for a GL chart device and routes mouse input to
 * interaction handlers. GLPatternCreator fills bitmaps with GDI+ hatch patterns. The texture and
 * font collections search their entries for one with the same key fields; on a miss they build a
 * new object, add it, and return it. GLMaterial keeps lighting colours as components in the 0–1
 * range and clamps shininess. GLInteractivityOperationsCollection offers each mouse event to its
 * active operations in order until one handles it. The drag subclasses save the camera state when
 * a left-button drag starts, set margins, zoom or rotation from the offset to the start point on
 * each move, and then fire a view change and refresh.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Xceed.Chart.GLCore 
{
	// GLPatternCreator
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public partial class GLPatternCreator
	{
		/// <summary>
		/// PatternType's names are those of HatchStyle, except Percent5 (Percent05). Color1 draws
		/// the hatch and Color2 its background.
		/// </summary>
		protected void DrawPatternBitmap( Graphics g, Size szBitmap )
		{
			// Enum.Parse converts the PatternType by its name, so each other PatternType value
			// needs a HatchStyle member with exactly that name. A name with no match makes
			// Enum.Parse throw an ArgumentException.
			HatchStyle nStyle = ( m_nType == PatternType.Percent5 ) ? HatchStyle.Percent05 : (HatchStyle)Enum.Parse( typeof( HatchStyle ), m_nType.ToString() );
			HatchBrush pBrush = new HatchBrush( nStyle, m_Color1, m_Color2 );
			// Fills the whole bitmap from the origin, so the hatch starts at pixel 0,0 and covers
			// every pixel.
			g.FillRectangle( pBrush, 0, 0, szBitmap.Width, szBitmap.Height );
			// Only the brush is disposed here; the Graphics belongs to the caller.
			pBrush.Dispose();
		}

		/// <summary>
		/// CreatePattern sets these before it draws, and DrawPatternBitmap reads them rather than
		/// taking parameters. They keep the last request's values between calls.
		/// </summary>
		protected  PatternType m_nType;
		
		protected  Color m_Color1;
		
		protected  Color m_Color2;
		
		protected static  ArrayList c_arrPatterns;
		
		public GLPatternCreator()
		{
			m_nType = PatternType.Percent5;
			m_Color1 = Color.White;
			m_Color2 = Color.Black;
		}
		
		/// <summary>
		/// Returns a new 32-bit ARGB bitmap of szBitmap filled with the pattern. The caller owns it
		/// and must dispose it. A zero or negative size makes the Bitmap constructor throw.
		/// </summary>
		public Bitmap CreatePattern(PatternType nType, Color Color1, Color Color2, Size szBitmap, bool bDither)
		{
			
			Bitmap bitmap = new Bitmap(szBitmap.Width, szBitmap.Height, PixelFormat.Format32bppArgb);
			Graphics graphics = Graphics.FromImage(bitmap);
			
			// These must be assigned before DrawPatternBitmap runs, because it draws from the
			// fields and not from the arguments.
			m_nType = nType;
			m_Color1 = Color1;
			m_Color2 = Color2;
			
			DrawPatternBitmap(graphics, szBitmap);
			
			// The Graphics is disposed before the bitmap is returned so that the bitmap is not
			// left locked by an open drawing surface.
			graphics.Dispose();
			
			return bitmap;
		}
	}


	// GLTextureCollection
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public partial class GLTextureCollection : GLSharedObjectCollection
	{
		/// <summary>
		/// The counter is post-incremented, so the first call returns "GLAnonymousTexture0" and the
		/// next "GLAnonymousTexture1". Names are unique only within this collection instance and
		/// are not checked against names that callers pass to RequestNamedTexture.
		/// </summary>
		protected string GetUniqueName()
		{
			return "GLAnonymousTexture" + ( m_nUniqueNameCounter++ ).ToString();
		}

		protected int m_nUniqueNameCounter;
		
		public GLTextureCollection(GLDevice pDevice) : base(pDevice)
		{
		}
		
		/// <summary>
		/// A null or empty file name returns null without touching the collection. Otherwise a
		/// linear scan reuses an image texture whose file name (exact, case-sensitive string
		/// match), border colour and border flag all match.
		/// </summary>
		public GLTexture RequestImageTexture(string pFileName, bool bHasBorder, Color crBorderColor)
		{
			if (pFileName == null || pFileName.Length == 0)
			{
				return null;
			}
			
			for (int nIndex = 0; nIndex < Count; nIndex++)
			{
				GLImageTexture pImageTexture = this[nIndex] as GLImageTexture;
				
				if (pImageTexture != null && pImageTexture.FileName == pFileName && pImageTexture.BorderColor == crBorderColor && pImageTexture.HasBorder == bHasBorder)
				{
					return pImageTexture;
				}
			}
			
			// Create loads the file before Add, so if loading throws, nothing is added to the
			// collection.
			GLImageTexture pNewImageTexture = new GLImageTexture(m_pDevice);
			pNewImageTexture.Create(pFileName, bHasBorder, crBorderColor);
			this.Add(pNewImageTexture);
			
			return pNewImageTexture;
		}
		
		/// <summary>
		/// The `is var` pattern always matches. It only copies the property into a local so that it
		/// can be passed by ref to op_Equality. The border colour and flag must match as well.
		/// </summary>
		public GLTexture RequestGradientTexture(ref GLGradientDescription rGradientDescription, bool bHasBorder, Color BorderColor)
		{
			for (int nIndex = 0; nIndex < Count; nIndex++)
			{
				GLGradientTexture pGradientTexture = this[nIndex] as GLGradientTexture;
				
				if (pGradientTexture != null && pGradientTexture.GradientDescription is var gradientDescription && GLGradientDescription.op_Equality(ref gradientDescription, ref rGradientDescription) && pGradientTexture.BorderColor == BorderColor && pGradientTexture.HasBorder == bHasBorder)
				{
					return pGradientTexture;
				}
			}
			
			GLGradientTexture pNewGradientTexture = new GLGradientTexture(m_pDevice);
			// Create renders the description into a 256×256 bitmap and keeps the description,
			// which the GradientDescription lookup above reads.
			pNewGradientTexture.Create(ref rGradientDescription, bHasBorder, BorderColor);
			this.Add(pNewGradientTexture);
			
			return pNewGradientTexture;
		}
		
		/// <summary>
		/// Reuse needs all five keys to match: pattern type, both colours, border colour and border
		/// flag.
		/// </summary>
		public GLTexture RequestPatternTexture(PatternType nType, Color Color1, Color Color2, bool bHasBorder, Color BorderColor)
		{
			for (int nIndex = 0; nIndex < Count; nIndex++)
			{
				GLPatternTexture pPatternTexture = this[nIndex] as GLPatternTexture;
				
				if (pPatternTexture != null && pPatternTexture.Type == nType && pPatternTexture.Color1 == Color1 && pPatternTexture.Color2 == Color2 && pPatternTexture.BorderColor == BorderColor && pPatternTexture.HasBorder == bHasBorder)
				{
					return pPatternTexture;
				}
			}
			
			GLPatternTexture pNewPatternTexture = new GLPatternTexture(m_pDevice);
			pNewPatternTexture.Create(nType, Color1, Color2, bHasBorder, BorderColor);
			this.Add(pNewPatternTexture);
			
			return pNewPatternTexture;
		}
		
		/// <summary>
		/// The advanced description is passed by value and compared with its own op_Equality,
		/// together with the border settings.
		/// </summary>
		public GLTexture RequestAdvancedGradientTexture(GLAdvancedGradientDescription rAdvancedGradientDescription, bool bHasBorder, Color BorderColor)
		{
			for (int nIndex = 0; nIndex < Count; nIndex++)
			{
				GLAdvancedGradientTexture pGradientTexture = this[nIndex] as GLAdvancedGradientTexture;
				
				if (pGradientTexture != null && GLAdvancedGradientDescription.op_Equality(pGradientTexture.AdvancedGradientDescription, rAdvancedGradientDescription) && pGradientTexture.BorderColor == BorderColor && pGradientTexture.HasBorder == bHasBorder)
				{
					return pGradientTexture;
				}
			}
			
			GLAdvancedGradientTexture pNewGradientTexture = new GLAdvancedGradientTexture(m_pDevice);
			pNewGradientTexture.Create(rAdvancedGradientDescription, bHasBorder, BorderColor);
			this.Add(pNewGradientTexture);
			
			return pNewGradientTexture;
		}
		
		/// <summary>
		/// Matching uses only the name, border colour and border flag. The bitmap, interpolation
		/// mode and import mode are not compared, so on a hit the passed bitmap is ignored and the
		/// texture built from the first bitmap under that name is returned.
		/// </summary>
		public GLTexture RequestNamedTexture(string pName, Bitmap pBitmap, bool bHasBorder, Color BorderColor, InterpolationMode nInterpolationMode, GLTextureImportMode nImportMode)
		{
			for (int nIndex = 0; nIndex < Count; nIndex++)
			{
				GLNamedTexture pNamedTexture = this[nIndex] as GLNamedTexture;
				
				if (pNamedTexture != null && pNamedTexture.Name == pName && pNamedTexture.BorderColor == BorderColor && pNamedTexture.HasBorder == bHasBorder)
				{
					return pNamedTexture;
				}
			}
			
			GLNamedTexture pNewTexture = new GLNamedTexture(m_pDevice);
			pNewTexture.Create(pName, pBitmap, bHasBorder, BorderColor, nInterpolationMode, nImportMode);
			this.Add(pNewTexture);
			
			return pNewTexture;
		}
		
		/// <summary>
		/// Each call takes a fresh name from GetUniqueName. Unless a named texture already uses
		/// that name, every call creates and adds a new texture, even for the same bitmap.
		/// </summary>
		public GLTexture RequestAnonymousTexture(Bitmap pBitmap, bool bHasBorder, Color BorderColor)
		{
			String cName = GetUniqueName();
			// Anonymous textures always use the default interpolation mode and the timRGB import
			// mode.
			return RequestNamedTexture(cName, pBitmap, bHasBorder, BorderColor, InterpolationMode.Default, GLTextureImportMode.timRGB);
		}
	}


	// GLFontCollection
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class GLFontCollection : GLSharedObjectCollection
	{
		public GLFontCollection(GLDevice pDevice) : base(pDevice)
		{
		}
		
		/// <summary>
		/// Unreferenced fonts are dropped before the search, so only live fonts can be reused. A
		/// match needs the same overlap flag and value equality of the Font objects.
		/// </summary>
		public GL2DFont Request2DFont(Font pFont, bool bTextOverlapsImage)
		{
			DisposeUnreferencedObjects();
			
			for (int nIndex = 0; nIndex < Count; nIndex++)
			{
				GL2DFont pGL2DFont = this[nIndex] as GL2DFont;
				
				if (pGL2DFont != null && pGL2DFont.TextOverlapsImage == bTextOverlapsImage && pGL2DFont.Font.Equals(pFont))
				{
					return pGL2DFont;
				}
			}
			
			GL2DFont pNewGL2DFont = new GL2DFont(m_pDevice);
			pNewGL2DFont.Create(pFont, bTextOverlapsImage);
			this.Add(pNewGL2DFont);
			
			return pNewGL2DFont;
		}
		
		/// <summary>
		/// Drops unreferenced fonts first, so only the fonts that remain get the new scale value.
		/// Entries that are not GL2DFont are skipped.
		/// </summary>
		internal void Recreate2DFonts(float fScale2DObjectsPercent)
		{
			this.DisposeUnreferencedObjects();
			
			for (int nIndex = 0; nIndex < Count; nIndex++)
			{
				GL2DFont pGL2DFont = this[nIndex] as GL2DFont;
				
				if (pGL2DFont != null)
				{
					pGL2DFont.Scale = fScale2DObjectsPercent;
				}
			}
		}
	}


	// GLMaterial
	[Serializable]
	public partial struct GLMaterial : System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// These arrays hold the colour components that the SetAmbient, SetDiffuse, SetSpecular and
		/// SetEmissive calls below receive.
		/// </summary>
		internal float[] m_ambient;
		
		internal float[] m_diffuse;
		
		internal float[] m_specular;
		
		internal float[] m_emissive;
		
		internal float m_shininess;
		
		public void SetAmbientColor(Color color)
		{
			// Multiplying by 1/255 maps each byte channel into 0–1. For example, R = 128 gives
			// about 0.502 and 255 gives 1. Alpha is passed as the fourth component.
			float fFactor = 1f / 255f;
			SetAmbient(color.R * fFactor, color.G * fFactor, color.B * fFactor, color.A * fFactor);
		}
		
		public void SetDiffuseColor(Color color)
		{
			float fFactor = 1f / 255f;
			SetDiffuse(color.R * fFactor, color.G * fFactor, color.B * fFactor, color.A * fFactor);
		}
		
		public void SetSpecularColor(Color color)
		{
			float fFactor = 1f / 255f;
			SetSpecular(color.R * fFactor, color.G * fFactor, color.B * fFactor, color.A * fFactor);
		}
		
		public void SetEmissiveColor(Color color)
		{
			float fFactor = 1f / 255f;
			SetEmissive(color.R * fFactor, color.G * fFactor, color.B * fFactor, color.A * fFactor);
		}
		
		public void SetShininess(float s)
		{
			// Shininess is clamped to [0, 128]. Example: 200 becomes 128 and -5 becomes 0.
			float fMax = 128.0f;
			float fMin = 0.0f;
			
			// Exactly 128 or 0 falls through to the last branch unchanged. NaN fails both
			// comparisons, so it is also stored as given.
			if (s > fMax)
			{
				m_shininess = fMax;
			}
			else if (s < fMin)
			{
				m_shininess = fMin;
			}
			else
			{
				m_shininess = s;
			}
		}
		
		public float GetShininess()
		{
			return m_shininess;
		}
	}

	// GLInteractivityOperationsCollection
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class GLInteractivityOperationsCollection : Xceed.Chart.Utilities.RebindableArrayList
	{
		/// <summary>
		/// Active operations get the event in turn until one handles it (returns true). The object
		/// under the mouse is looked up once, when the first operation asks for it, and is null
		/// where there is no object.
		/// </summary>
		unsafe internal void ProcessMouseAction( MouseAction nAction, EventArgs e, bool* pRelayToParent )
		{
			// This is null for the leave, enter and hover actions, which carry plain EventArgs. In
			// those cases bRequiresSink stays false and no object lookup runs.
			System.Windows.Forms.MouseEventArgs pMouseEventArgs = e as System.Windows.Forms.MouseEventArgs;
			GLEventSinkDescription pEventSinkDescription = null;
			bool bSinkLookedUp = false;

			for (int nIndex = 0; nIndex < Count; nIndex++)
			{
				GLInteractivityOperation pInteractivityOperation = this[nIndex] as GLInteractivityOperation;

				if (!pInteractivityOperation.Active)
					continue;

				bool bRequiresSink = pMouseEventArgs != null && pInteractivityOperation.GetRequiresObjectSink(nAction);

				// The hit test runs at most once per event. Later operations that also need the
				// object reuse the same result.
				if (bRequiresSink && !bSinkLookedUp)
				{
					bSinkLookedUp = true;
					pEventSinkDescription = new GLEventSinkDescription();

					// GetSelectedObject fills the description at the mouse position. A false
					// return replaces it with null, so handlers see null when nothing is under the
					// cursor.
					if (!m_pDevice.GetSelectedObject(pMouseEventArgs.X, pMouseEventArgs.Y, pEventSinkDescription))
						pEventSinkDescription = null;
				}

				// An operation that does not request the object gets null, even when an earlier
				// operation caused a lookup.
				GLEventSinkDescription pDescription = bRequiresSink ? pEventSinkDescription : null;
				bool bHandled = false;

				switch (nAction)
				{
					case MouseAction.maMouseDown:
						// The relay flag is passed by reference through the caller's pointer, so
						// any operation can change what the caller does with the event.
						bHandled = pInteractivityOperation.OnMouseDown(pMouseEventArgs, pDescription, ref *pRelayToParent);
						break;
					case MouseAction.maMouseUp:
						bHandled = pInteractivityOperation.OnMouseUp(pMouseEventArgs, pDescription, ref *pRelayToParent);
						break;
					case MouseAction.maMouseMove:
						bHandled = pInteractivityOperation.OnMouseMove(pMouseEventArgs, pDescription, ref *pRelayToParent);
						break;
					case MouseAction.maMouseWheel:
						bHandled = pInteractivityOperation.OnMouseWheel(pMouseEventArgs, pDescription, ref *pRelayToParent);
						break;
					case MouseAction.maMouseLeave:
						bHandled = pInteractivityOperation.OnMouseLeave(e, ref *pRelayToParent);
						break;
					case MouseAction.maMouseEnter:
						bHandled = pInteractivityOperation.OnMouseEnter(e, ref *pRelayToParent);
						break;
					case MouseAction.maMouseHover:
						bHandled = pInteractivityOperation.OnMouseHover(e, ref *pRelayToParent);
						break;
				}

				// The first operation that returns true ends dispatch, so the order of Add calls
				// sets the priority.
				if (bHandled)
					break;
			}
		}

		/// <summary>
		/// The device and callback are not serialized. After deserialization they stay null until
		/// Rebind sets them on the collection and every operation.
		/// </summary>
		[NonSerialized]
		protected GLDevice m_pDevice;
		
		[NonSerialized]
		protected IFormControlCallback m_pFormCallback;

		public GLInteractivityOperationsCollection() : base(typeof(GLInteractivityOperation))
		{
		}

		/// <summary>
		/// Each new operation gets the collection's current device and callback. An operation added
		/// before Rebind gets nulls, which Rebind later replaces.
		/// </summary>
		public virtual void Add(GLInteractivityOperation InteractivityOperation)
		{
			base.Add(InteractivityOperation);
			InteractivityOperation.Device = m_pDevice;
			InteractivityOperation.SetOperationTargetProvider(m_pFormCallback);
		}

		/// <summary>
		/// Each operation is disposed before the list is emptied. Entries that are not
		/// GLInteractivityOperation are skipped.
		/// </summary>
		public override void Clear()
		{
			for (int nIndex = 0; nIndex < Count; nIndex++)
			{
				GLInteractivityOperation pInteractivityOperation = this[nIndex] as GLInteractivityOperation;
				
				if (pInteractivityOperation != null)
				{
					pInteractivityOperation.Dispose();
				}
			}
			
			base.Clear();
		}

		/// <summary>
		/// The fields are stored first so that operations added after this call pick up the same
		/// device and callback.
		/// </summary>
		public void Rebind(GLDevice pDevice, IFormControlCallback pFormCallback)
		{
			m_pDevice = pDevice;
			m_pFormCallback = pFormCallback;
			for (int nIndex = 0; nIndex < Count; nIndex++)
			{
				GLInteractivityOperation pInteractivityOperation = (this[nIndex] as GLInteractivityOperation);
				pInteractivityOperation.Device = pDevice;
				pInteractivityOperation.SetOperationTargetProvider(pFormCallback);
			}
		}
	}


	// GLDragOperation
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class GLDragOperation : GLInteractivityOperation
	{
		/// <summary>
		/// This is true from a handled left-button down until the matching left-button up. It gates
		/// OnMouseMove and OnMouseUp.
		/// </summary>
		[NonSerialized]
		protected bool m_bProcessing;
		
		/// <summary>
		/// Subclasses compute every move's offset against this start event's X and Y.
		/// </summary>
		[NonSerialized]
		protected System.Windows.Forms.MouseEventArgs m_pStartMouseEventInfo;
		
		public GLDragOperation()
		{
			m_bProcessing = false;
		}
		
		/// <summary>
		/// The camera comes through the device's form callback and can be null. Every caller checks
		/// for that before use.
		/// </summary>
		internal GLCamera GetCamera()
		{
			return m_pDevice.FormControlCallback.GetCamera();
		}
		
		/// <summary>
		/// The base version does nothing. Subclasses override it to turn the drag offset into a
		/// camera change.
		/// </summary>
		virtual internal void ProcessOperation(System.Windows.Forms.MouseEventArgs pMouseEventInfo)
		{
		}
		
		/// <summary>
		/// Undoes StartOperation: it restores the default cursor and releases the mouse capture.
		/// </summary>
		virtual internal void EndOperation(System.Windows.Forms.MouseEventArgs pMouseEventInfo)
		{
			if (GetCamera() != null)
			{
				GetCamera().Device.RenderSurface.SetCursor(System.Windows.Forms.Cursors.Default);
				GetCamera().Device.RenderSurface.ReleaseMouseCapture();
			}
		}
		
		/// <summary>
		/// Capturing the mouse keeps move and up events coming even when the pointer leaves the
		/// surface during the drag.
		/// </summary>
		virtual internal void StartOperation(System.Windows.Forms.MouseEventArgs pMouseEventInfo)
		{
			if (GetCamera() != null)
			{
				m_pStartMouseEventInfo = pMouseEventInfo;
				
				GetCamera().Device.RenderSurface.CaptureMouse();
				GetCamera().Device.RenderSurface.SetCursor(System.Windows.Forms.Cursors.SizeAll);
			}
		}
		
		
		/// <summary>
		/// With no camera, or a button other than left, the event is left unhandled so that later
		/// operations still receive it.
		/// </summary>
		override internal bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, GLEventSinkDescription pEventSinkDescription, ref bool pRelayToParent)
		{
			if (GetCamera() == null)
			{
				return false;
			}
			
			if (e.Button != System.Windows.Forms.MouseButtons.Left)
			{
				return false;
			}
			
			// The flag is set before StartOperation, so the following moves are processed even
			// when StartOperation skips its work.
			m_bProcessing = true;
			StartOperation(e);
			
			// Relay to the parent is requested only when the render surface is a
			// GLBitmapRenderSurface.
			pRelayToParent = (GetCamera().Device.RenderSurface as GLBitmapRenderSurface == null) ? false : true;
			return true;
		}
		
		override internal bool OnMouseUp(System.Windows.Forms.MouseEventArgs e, GLEventSinkDescription pEventSinkDescription, ref bool pRelayToParent)
		{
			// An up event from another button during a drag is ignored. Only the left button ends
			// the drag.
			if (e.Button == System.Windows.Forms.MouseButtons.Left && m_bProcessing)
			{
				m_bProcessing = false;
				
				EndOperation(e);
				
				return true;
			}
			
			return false;
		}
		
		override internal bool OnMouseMove(System.Windows.Forms.MouseEventArgs e, GLEventSinkDescription pEventSinkDescription, ref bool pRelayToParent)
		{
			// While a drag is in progress, every move is consumed here, so later operations in the
			// collection do not see it.
			if (!m_bProcessing)
			{
				return false;
			}
			
			ProcessOperation(e);
			
			return true;
		}
		
		internal void FireViewChange()
		{
			m_pDevice.FormControlCallback.OnViewChange();
		}
	}


	// GLOffsetDragOperation
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class GLOffsetDragOperation : GLDragOperation
	{
		[NonSerialized]
		protected float m_fLeftMargin;
		
		[NonSerialized]
		protected float m_fRightMargin;
		
		[NonSerialized]
		protected float m_fTopMargin;
		
		[NonSerialized]
		protected float m_fBottomMargin;
		
		public GLOffsetDragOperation()
		{
		}
		
		/// <summary>
		/// The pixel offset becomes a percentage of the surface. For example, 80 px right on a 400
		/// px wide surface gives 20. The same amount goes to both opposite margins, so the view
		/// shifts without being resized.
		/// </summary>
		override internal void ProcessOperation(System.Windows.Forms.MouseEventArgs pMouseEventInfo)
		{
			if (GetCamera() != null)
			{
				System.Drawing.Point nCurrentMouseOffset = new System.Drawing.Point();
				nCurrentMouseOffset.X = pMouseEventInfo.X - m_pStartMouseEventInfo.X;
				nCurrentMouseOffset.Y = pMouseEventInfo.Y - m_pStartMouseEventInfo.Y;
				
				System.Drawing.Size nRenderSurfaceSize = GetCamera().Device.RenderSurface.SurfaceDimensions;
				
				float fXMargin = (nCurrentMouseOffset.X * 100f) / nRenderSurfaceSize.Width;
				float fYMargin = (nCurrentMouseOffset.Y * 100f) / nRenderSurfaceSize.Height;
				
				// Each move sets the margins from the values saved at drag start plus the total
				// offset, so the offsets do not add up from one move to the next.
				GetCamera().LeftMargin = m_fLeftMargin + fXMargin;
				GetCamera().RightMargin = m_fRightMargin + fXMargin;
				GetCamera().TopMargin = m_fTopMargin + fYMargin;
				GetCamera().BottomMargin = m_fBottomMargin + fYMargin;
				
				FireViewChange();
				GetCamera().Device.Refresh();
			}
		}
		
		override internal void StartOperation(System.Windows.Forms.MouseEventArgs pMouseEventInfo)
		{
			if (GetCamera() != null)
			{
				// The base call runs first because it saves the start event and captures the
				// mouse, and ProcessOperation relies on both.
				base.StartOperation(pMouseEventInfo);
				
				m_fLeftMargin = GetCamera().LeftMargin;
				m_fRightMargin = GetCamera().RightMargin;
				m_fTopMargin = GetCamera().TopMargin;
				m_fBottomMargin = GetCamera().BottomMargin;
			}
		}
	}
	
	
	// GLZoomDragOperation
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class GLZoomDragOperation : GLDragOperation
	{
		
		[NonSerialized]
		protected float m_fZoom;
		
		public GLZoomDragOperation()
		{
		}
		
		/// <summary>
		/// Only the vertical offset is used. It is divided by the view height and clamped to [-1,
		/// 1], and zoom = start zoom × (1 + ratio), with a minimum of 1. Example: start zoom 2,
		/// view height 300, dragging down 150 gives 0.5 and zoom 3. Dragging up 300 or more gives
		/// 0, which is raised to 1.
		/// </summary>
		override internal void ProcessOperation(System.Windows.Forms.MouseEventArgs pMouseEventInfo)
		{
			if (GetCamera() != null)
			{
				float fPercent;
				float fNewZoom;
				System.Drawing.Size nRenderSurfaceSize;
				System.Drawing.Size nViewSize;
				System.Drawing.Point nCurrentMouseOffset = new System.Drawing.Point();
				nCurrentMouseOffset.X = pMouseEventInfo.X - m_pStartMouseEventInfo.X;
				nCurrentMouseOffset.Y = pMouseEventInfo.Y - m_pStartMouseEventInfo.Y;
				
				nRenderSurfaceSize = GetCamera().Device.RenderSurface.SurfaceDimensions;
				
				nViewSize = GetCamera().CalculateCameraViewSize();
				
				// A view of zero height skips the update, which avoids dividing by zero.
				if (nViewSize.Height != 0)
				{
					fPercent = ((float)nCurrentMouseOffset.Y / (float)nViewSize.Height);
					
					if (fPercent > 1)
						fPercent = 1;
					if (fPercent < -1)
						fPercent = -1;
					
					fNewZoom = m_fZoom * (fPercent + 1);
					if (fNewZoom < 1)
						fNewZoom = 1;
					
					GetCamera().Zoom = fNewZoom;
					
					FireViewChange();
					GetCamera().Device.Refresh();
				}
			}
		}
		
		override internal void StartOperation(System.Windows.Forms.MouseEventArgs pMouseEventInfo)
		{
			if (GetCamera() != null)
			{
				base.StartOperation(pMouseEventInfo);
				
				// The zoom is saved once per drag, and every move scales from this value.
				m_fZoom = GetCamera().Zoom;
			}
		}
	}


	// GLTrackballDragOperation
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public partial class GLTrackballDragOperation : GLDragOperation
	{
		/// <summary>
		/// X is the angle about the vertical axis and Y the angle about the horizontal axis, in
		/// degrees, of the point's place on the sphere of radius m_fSquareSize (ProcessOperation
		/// clamps the point into it; the ratio is held in [-1, 1] against rounding). Both grow
		/// towards the centre's left and top. Example: radius 100, a point 50 px right of the
		/// centre gives X = -30.
		/// </summary>
		protected PointF GetPolarCoordinates( PointF pt, PointF ptCenter )
		{
			System.Drawing.PointF ptPolar = new System.Drawing.PointF();
			ptPolar.X = (float)(Math.Asin(Math.Max(-1f, Math.Min(1f, (ptCenter.X - pt.X) / m_fSquareSize))) * 180 / Math.PI);
			ptPolar.Y = (float)(Math.Asin(Math.Max(-1f, Math.Min(1f, (ptCenter.Y - pt.Y) / m_fSquareSize))) * 180 / Math.PI);
			return ptPolar;
		}

		/// <summary>
		/// These are the drag start point, the current point and the view centre, in surface
		/// pixels.
		/// </summary>
		[NonSerialized]
		protected System.Drawing.PointF m_ptStart;
		
		[NonSerialized]
		protected System.Drawing.PointF m_ptEnd;
		
		[NonSerialized]
		protected System.Drawing.PointF m_ptCenter;
		
		/// <summary>
		/// The camera rotation and elevation saved at drag start, to which each move adds its angle
		/// change.
		/// </summary>
		[NonSerialized]
		protected float m_fRotation;
		
		[NonSerialized]
		protected float m_fElevation;
		
		/// <summary>
		/// Half of the view's shorter side, used as the radius of the trackball circle.
		/// </summary>
		[NonSerialized]
		protected float m_fSquareSize;
		
		public GLTrackballDragOperation()
		{
		}

		override internal void ProcessOperation(System.Windows.Forms.MouseEventArgs pMouseEventInfo)
		{
			if (GetCamera() != null)
			{
				System.Drawing.PointF ptStartPolarCoord;
				System.Drawing.PointF ptEndPolarCoord;
				
				
				// Remember, coordinate 0, 0 is at top left corner
				ClampPointToSphere(ref m_ptStart);
				
				m_ptEnd.X = pMouseEventInfo.X;
				m_ptEnd.Y = pMouseEventInfo.Y;
				ClampPointToSphere(ref m_ptEnd);
				
				ptStartPolarCoord = GetPolarCoordinates(m_ptStart, m_ptCenter);
				ptEndPolarCoord = GetPolarCoordinates(m_ptEnd, m_ptCenter);
				
				// The angle change is the start angle minus the current angle. Example: radius
				// 100, starting at the centre (0) and moving 50 px right (−30) adds 30 degrees to
				// the saved rotation.
				GetCamera().Rotation = ptStartPolarCoord.X - ptEndPolarCoord.X + m_fRotation;
				GetCamera().Elevation = ptStartPolarCoord.Y - ptEndPolarCoord.Y + m_fElevation;
				
				FireViewChange();
				GetCamera().Device.Refresh();
			}
		}
		
		override internal void StartOperation(System.Windows.Forms.MouseEventArgs pMouseEventInfo)
		{
			if (GetCamera() != null)
			{
				base.StartOperation(pMouseEventInfo);
				
				m_fRotation = GetCamera().Rotation;
				m_fElevation = GetCamera().Elevation;
				
				// The centre is the view's own middle plus its left-top offset on the surface, not
				// the middle of the whole surface.
				System.Drawing.Point ptViewLeftTop = GetCamera().CalculateCameraViewLeftTop();
				
				System.Drawing.Size viewSize = GetCamera().CalculateCameraViewSize();
				// Example: a 400×300 view gives a radius of 150.
				if (viewSize.Width > viewSize.Height)
					m_fSquareSize = (viewSize.Height * 0.5f);
				else
					m_fSquareSize = (viewSize.Width * 0.5f);
				
				
				m_ptCenter.X = (viewSize.Width * 0.5f) + ptViewLeftTop.X;
				m_ptCenter.Y = (viewSize.Height * 0.5f) + ptViewLeftTop.Y;
				
				m_ptStart.X = pMouseEventInfo.X;
				m_ptStart.Y = pMouseEventInfo.Y;
				// The start point is clamped after the centre and radius are set, because clamping
				// depends on both.
				ClampPointToSphere(ref m_ptStart);
			}
		}
		
		
		/// <summary>
		/// A point outside the circle is moved along the line from the centre onto its edge.
		/// Example: centre (0,0), radius 100 and point (200,0) give length 200, so the point
		/// becomes (100,0).
		/// </summary>
		protected void ClampPointToSphere(ref System.Drawing.PointF rPoint)
		{
			float fNormalize;
			System.Drawing.PointF ptNewPoint = new System.Drawing.PointF();
			
			
			// Calculate the vector to the point
			ptNewPoint.X = m_ptCenter.X - rPoint.X;
			ptNewPoint.Y = m_ptCenter.Y - rPoint.Y;
			
			// If the point is already inside the sphere, no need to be clamped
			float fLength = (float)Math.Sqrt(ptNewPoint.Y * ptNewPoint.Y + ptNewPoint.X * ptNewPoint.X);
			if (fLength <= m_fSquareSize)
				return;
			
			// Normalize the vector
			fNormalize = 1 / fLength;
			// Multiplying by radius/length scales the offset to exactly the radius. The length
			// here is greater than the radius, so it is never zero.
			rPoint.X = (rPoint.X - m_ptCenter.X) * m_fSquareSize * fNormalize + m_ptCenter.X;
			rPoint.Y = (rPoint.Y - m_ptCenter.Y) * m_fSquareSize * fNormalize + m_ptCenter.Y;
		}
		
	}
	
	
	// GLEventInteractivityOperation
	[Serializable]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class GLEventInteractivityOperation : GLInteractivityOperation
	{
		
		public GLEventInteractivityOperation()
		{
		}
		
		/// <summary>
		/// The event goes to the object's sink only when the form callback asks for mouse-down and
		/// an object was found. Returning false lets later operations handle it too, and the relay
		/// flag is left unchanged.
		/// </summary>
		override internal bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, GLEventSinkDescription pEventSinkDescription, ref bool pRelayToParent)
		{
			if (m_pDevice.FormControlCallback.RequiresMouseDown() && pEventSinkDescription != null)
				pEventSinkDescription.ObjectEventSink.OnMouseDown(m_pDevice.FormControlCallback, e, pEventSinkDescription.ID);
			return false;
		}
		
		override internal bool OnMouseUp(System.Windows.Forms.MouseEventArgs e, GLEventSinkDescription pEventSinkDescription, ref bool pRelayToParent)
		{
			if (m_pDevice.FormControlCallback.RequiresMouseUp() && pEventSinkDescription != null)
				pEventSinkDescription.ObjectEventSink.OnMouseUp(m_pDevice.FormControlCallback, e, pEventSinkDescription.ID);
			return false;
		}
		
		override internal bool OnMouseMove(System.Windows.Forms.MouseEventArgs e, GLEventSinkDescription pEventSinkDescription, ref bool pRelayToParent)
		{
			if (m_pDevice.FormControlCallback.RequiresMouseMove() && pEventSinkDescription != null)
				pEventSinkDescription.ObjectEventSink.OnMouseMove(m_pDevice.FormControlCallback, e, pEventSinkDescription.ID);
			return false;
		}
		
		override internal bool OnMouseWheel(System.Windows.Forms.MouseEventArgs e, GLEventSinkDescription pEventSinkDescription, ref bool pRelayToParent)
		{
			if (m_pDevice.FormControlCallback.RequiresMouseWheel() && pEventSinkDescription != null)
				pEventSinkDescription.ObjectEventSink.OnMouseWheel(m_pDevice.FormControlCallback, e, pEventSinkDescription.ID);
			return false;
		}
		
		/// <summary>
		/// Leave, enter and hover carry no position, so they go to the form callback itself rather
		/// than to an object sink.
		/// </summary>
		override internal bool OnMouseLeave(EventArgs e, ref bool pRelayToParent)
		{
			if (m_pDevice.FormControlCallback.RequiresMouseLeave())
				m_pDevice.FormControlCallback.OnMouseLeaveFCC(e);
			return false;
		}
		
		override internal bool OnMouseEnter(EventArgs e, ref bool pRelayToParent)
		{
			if (m_pDevice.FormControlCallback.RequiresMouseEnter())
				m_pDevice.FormControlCallback.OnMouseEnterFCC(e);
			return false;
		}
		
		override internal bool OnMouseHover(EventArgs e, ref bool pRelayToParent)
		{
			if (m_pDevice.FormControlCallback.RequiresMouseHover())
				m_pDevice.FormControlCallback.OnMouseHoverFCC(e);
			return false;
		}
		
		/// <summary>
		/// This tells ProcessMouseAction whether to run the hit test, following the callback's
		/// Requires answer for each action. An action not listed returns false.
		/// </summary>
		override internal bool GetRequiresObjectSink(MouseAction nMouseAction)
		{
			bool bRequiresSink = false;
			switch (nMouseAction)
			{
				case MouseAction.maMouseDown:
					bRequiresSink = m_pDevice.FormControlCallback.RequiresMouseDown();
					break;
				case MouseAction.maMouseUp:
					bRequiresSink = m_pDevice.FormControlCallback.RequiresMouseUp();
					break;
				case MouseAction.maMouseMove:
					bRequiresSink = m_pDevice.FormControlCallback.RequiresMouseMove();
					break;
				case MouseAction.maMouseLeave:
					bRequiresSink = m_pDevice.FormControlCallback.RequiresMouseLeave();
					break;
				case MouseAction.maMouseEnter:
					bRequiresSink = m_pDevice.FormControlCallback.RequiresMouseEnter();
					break;
				case MouseAction.maMouseHover:
					bRequiresSink = m_pDevice.FormControlCallback.RequiresMouseHover();
					break;
				case MouseAction.maMouseWheel:
					bRequiresSink = m_pDevice.FormControlCallback.RequiresMouseWheel();
					break;
			}
			return bRequiresSink;
		}
	}


	// GLGradientTexture
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class GLGradientTexture : GLTexture
	{
		
		protected  GLGradientDescription m_GradientDescription;
		
		public GLGradientTexture(GLDevice pDevice) : base(pDevice)
		{
		}
		
		/// <summary>
		/// Renders the description into a 256×256 bitmap without dithering, uploads it with
		/// CreateFromBitmap, and disposes the bitmap right after, so the bitmap is needed only
		/// during that call.
		/// </summary>
		public void Create(ref GLGradientDescription rGradientDescription, bool bHasBorder, Color BorderColor)
		{
			
			GLGradientCreator pGradientCreator = new GLGradientCreator();
			
			m_GradientDescription = rGradientDescription;
			
			
			System.Drawing.Bitmap pBitmap;
			System.Drawing.Size szBitmap = new Size(256, 256);
			
			pBitmap = pGradientCreator.CreateGradient(ref m_GradientDescription, szBitmap, false);
			
			CreateFromBitmap(pBitmap, bHasBorder, BorderColor, System.Drawing.Drawing2D.InterpolationMode.Default);
			pBitmap.Dispose();
		}
		
		/// <summary>
		/// RequestGradientTexture compares this value with new requests.
		/// </summary>
		public GLGradientDescription GradientDescription{get{return this.m_GradientDescription;}}
	}
	
	// GLImageTexture
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public partial class GLImageTexture : GLTexture
	{
		public GLImageTexture( GLDevice pDevice ) : base( pDevice ) { }

		
		
		protected  string m_pFileName;
		
		
		/// <summary>
		/// Image.FromFile throws if the file is missing or is not a readable image. The image is
		/// copied into a new Bitmap before upload, and both are disposed afterwards.
		/// </summary>
		public void Create(string pFileName, bool bHasBorder, Color BorderColor)
		{
			System.Drawing.Bitmap pBitmap;
			
			Image pImage = Image.FromFile(pFileName);
			
			pBitmap= new Bitmap(pImage);
			
			CreateFromBitmap(pBitmap, bHasBorder, BorderColor, System.Drawing.Drawing2D.InterpolationMode.Default);
			
			// The file name is stored only after CreateFromBitmap returns, so the lookup key is
			// set only for textures that were created.
			m_pFileName = pFileName;
			
			pBitmap.Dispose();
			pImage.Dispose();
			
		}
		
		public string FileName{get{return this.m_pFileName;}}
		
		/// <summary>
		/// Equality uses the same three keys as the RequestImageTexture lookup: file name, border
		/// colour and border flag.
		/// </summary>
		override public bool Equals(object pObject)
		{
			GLImageTexture pImageTexture = pObject as GLImageTexture;
			if (pImageTexture == null)
			{
				return false;
			}
			return (pImageTexture.m_pFileName == m_pFileName && pImageTexture.BorderColor == BorderColor && pImageTexture.HasBorder == HasBorder);
		}
	}
}
