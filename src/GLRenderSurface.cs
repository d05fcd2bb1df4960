/*
 * Base for the surfaces a GLDevice renders onto. It keeps the outer control, the surface size, the
 * viewport offset, and the WGL context with its pixel format. FromSurfaceInfo picks a window
 * surface when the info carries a control and a bitmap surface otherwise, then calls Init on it.
 * CreateGLContext builds the context on a device context supplied by the caller, and Dispose
 * deletes it through Clear. Many virtual members here are empty or return null or 0.
 */
namespace Xceed.Chart.GLCore;

using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

[ClassInterface(ClassInterfaceType.AutoDual)]
public class GLRenderSurface : IDisposable
{
	internal tagPIXELFORMATDESCRIPTOR m_PixelFormatDescriptor;

	protected unsafe GLPaletteManager m_pPaletteManager;

	protected unsafe Control m_pOuterControl;

	protected unsafe GLDevice m_pDevice;

	protected unsafe HGLRC__* m_hGLContext;

	protected bool m_bSelectionMode;

	protected int m_nPixelFormat;

	protected int m_nBitsPerPixel;

	protected int m_nActivateCount;

	protected Size m_szSurfaceDimensions;

	protected int m_nViewportOffsetX;

	protected int m_nViewportOffsetY;

	public unsafe GLRenderSurface(GLDevice pDevice)
	{
		this.m_pDevice = pDevice;
		this.m_nActivateCount = 0;
		this.m_nViewportOffsetX = 0;
		this.m_nViewportOffsetY = 0;
		this.m_hGLContext = null;
		this.m_bSelectionMode = false;
	}

	public virtual void Init(Control pOuterControl, Size rcSurfaceDimensions, int nColorDepth)
	{
		// This value is read from the screen's device context, not the control's, and it later
		// decides whether a palette manager is made.
		this.m_nBitsPerPixel = this.GetBitsPerPixel();
		this.m_pOuterControl = pOuterControl;
		// A zero width or height becomes 1; for example, 0 x 480 is stored as 1 x 480.
		if (rcSurfaceDimensions.Width == 0)
		{
			this.m_szSurfaceDimensions.Width = 1;
		}
		else
		{
			this.m_szSurfaceDimensions.Width = rcSurfaceDimensions.Width;
		}
		if (rcSurfaceDimensions.Height == 0)
		{
			this.m_szSurfaceDimensions.Height = 1;
		}
		else
		{
			this.m_szSurfaceDimensions.Height = rcSurfaceDimensions.Height;
		}
	}

	public virtual void Refresh()
	{
	}

	public virtual void Dispose()
	{
		System.GC.SuppressFinalize(this);
		this.Clear();
	}

	public unsafe int GetBitsPerPixel()
	{
		HDC__* hScreenDC = NativeMethods.GetDC(null);
		int nBitsPerPixel = NativeMethods.GetDeviceCaps(hScreenDC, 12);
		NativeMethods.ReleaseDC(null, hScreenDC);
		return nBitsPerPixel;
	}

	public void SetViewport(int nX, int nY, int nWidth, int nHeight)
	{
		// The offsets shift every viewport the device sets; for example, offset 5 and nX 10 give
		// 15.
		NativeMethods.glViewport(this.m_nViewportOffsetX + nX, this.m_nViewportOffsetY + nY, nWidth, nHeight);
	}

	public virtual void Activate()
	{
	}

	public virtual void Deactivate()
	{
	}

	public virtual void CaptureMouse()
	{
	}

	public virtual void SetCursor(Cursor pCursor)
	{
	}

	public virtual void ReleaseMouseCapture()
	{
	}

	internal virtual void Resize(Size size)
	{
	}

	public bool SelectionMode
	{
		[return: MarshalAs(UnmanagedType.U1)]
		get
		{
			return this.m_bSelectionMode;
		}
		[param: MarshalAs(UnmanagedType.U1)]
		set
		{
			this.m_bSelectionMode = value;
		}
	}

	public unsafe Size SurfaceDimensions
	{
		get
		{
			return this.m_szSurfaceDimensions;
		}
	}

	public unsafe Size CameraSurfaceDimensions
	{
		get
		{
			RectangleF cameraViewportMargin = this.m_pDevice.CameraViewportMargin;
			// The margins are summed before the cast; for example, width 800 with margins 10.6 and
			// 20.7 gives 800 - 31 = 769.
			return new Size(this.m_szSurfaceDimensions.Width - (int)(cameraViewportMargin.Right + cameraViewportMargin.Left), this.m_szSurfaceDimensions.Height - (int)(cameraViewportMargin.Bottom + cameraViewportMargin.Top));
		}
	}

	public int ViewportOffsetX
	{
		get
		{
			return this.m_nViewportOffsetX;
		}
		set
		{
			this.m_nViewportOffsetX = value;
		}
	}

	public int ViewportOffsetY
	{
		get
		{
			return this.m_nViewportOffsetY;
		}
		set
		{
			this.m_nViewportOffsetY = value;
		}
	}

	public unsafe GLDevice Device
	{
		get
		{
			return this.m_pDevice;
		}
	}

	public unsafe Control OuterControl
	{
		get
		{
			return this.m_pOuterControl;
		}
	}

	internal virtual void GetSurfaceInfo(ref GLRenderSurfaceInfo pRenderSurfaceInfo)
	{
	}

	internal virtual unsafe void GetPixelColor(int nX, int nY, byte* arrPoint)
	{
	}

	internal virtual Graphics GetCachedGraphicsObject()
	{
		return null;
	}

	internal int GetActivateCount()
	{
		return this.m_nActivateCount;
	}

	internal unsafe HGLRC__* GetGLContext()
	{
		return this.m_hGLContext;
	}

	internal virtual int GetViewportOffsetX(int nXValue)
	{
		// The base surface has no offset; GetBitmapPixelColorHDC subtracts whatever a derived
		// surface returns.
		return 0;
	}

	internal virtual int GetViewportOffsetY(int nYValue)
	{
		return 0;
	}

	internal static GLRenderSurface FromSurfaceInfo(GLDevice pDevice, ref GLRenderSurfaceInfo pRenderSurfaceInfo)
	{
		// Surface info with a control becomes a window surface; without one, it becomes a bitmap
		// surface of the stored size and depth.
		if (pRenderSurfaceInfo.m_pOuterControl != null)
		{
			GLWindowRenderSurface pWindowSurface = new GLWindowRenderSurface(pDevice);
			pWindowSurface.Init(pRenderSurfaceInfo.m_pOuterControl, pRenderSurfaceInfo.m_SurfaceDimensions, pRenderSurfaceInfo.m_nBitsPerPixel);
			return pWindowSurface;
		}
		GLBitmapRenderSurface pBitmapSurface = new GLBitmapRenderSurface(pDevice);
		pBitmapSurface.Init(pRenderSurfaceInfo.m_pOuterControl, pRenderSurfaceInfo.m_SurfaceDimensions, pRenderSurfaceInfo.m_nBitsPerPixel);
		return pBitmapSurface;
	}

	protected unsafe virtual void Clear()
	{
		// Setting the handle to null makes a second Clear or Dispose skip the context.
		if (this.m_hGLContext != null)
		{
			NativeMethods.wglDeleteContext(this.m_hGLContext);
			this.m_hGLContext = null;
		}
	}

	/// <summary>
	/// Sets on hDC the pixel format closest to the given flags and colour bits with depth and
	/// accumulation (for jittering) buffers, keeps its description, and makes the GL context and
	/// the palette manager.
	/// </summary>
	protected unsafe void CreateGLContext(HDC__* hDC, uint dwFlags, int nColorBits)
	{
		fixed (tagPIXELFORMATDESCRIPTOR* pPFD = &this.m_PixelFormatDescriptor)
		{
			*pPFD = default(tagPIXELFORMATDESCRIPTOR);
			pPFD->nSize = (ushort)sizeof(tagPIXELFORMATDESCRIPTOR);
			pPFD->nVersion = 1;
			pPFD->dwFlags = dwFlags | 0x20;		// PFD_SUPPORT_OPENGL
			pPFD->iPixelType = 0;				// PFD_TYPE_RGBA
			pPFD->cColorBits = (byte)nColorBits;
			pPFD->cDepthBits = 24;
			pPFD->cAccumBits = 64;
			// The pixel format must be set before wglCreateContext, because a context takes the
			// format of its DC. DescribePixelFormat then overwrites the descriptor with the format
			// actually chosen, which may differ from the request.
			this.m_nPixelFormat = NativeMethods.ChoosePixelFormat(hDC, pPFD);
			NativeMethods.SetPixelFormat(hDC, this.m_nPixelFormat, pPFD);
			NativeMethods.DescribePixelFormat(hDC, this.m_nPixelFormat, (uint)sizeof(tagPIXELFORMATDESCRIPTOR), pPFD);
		}
		this.m_hGLContext = NativeMethods.wglCreateContext(hDC);
		this.InitPaletteManager();
	}

	protected void InitPaletteManager()
	{
		// Only 8-bit screens get a palette manager; otherwise it stays null.
		if (this.m_nBitsPerPixel == 8)
		{
			this.m_pPaletteManager = new GLPaletteManager();
			this.m_pPaletteManager.InitPalette(0);
		}
	}

	protected unsafe void GetBitmapPixelColorHDC(HDC__* hDC, int nX, int nY, byte* arrColor)
	{
		// GL counts rows from the bottom and GDI from the top, so the row is flipped first: with
		// height 100, row 0 becomes 99.
		nY = this.m_szSurfaceDimensions.Height - 1 - nY;
		nX -= this.GetViewportOffsetX(nX);
		nY -= this.GetViewportOffsetY(nY);
		uint pixel = NativeMethods.GetPixel(hDC, nX, nY);
		*arrColor = (byte)pixel;
		arrColor[1] = (byte)(pixel >> 8);
		arrColor[2] = (byte)(pixel >> 16);
	}
}
