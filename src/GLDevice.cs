/*
 * Renders charts through OpenGL onto a render surface, which is either a window or an offscreen
 * bitmap, and turns mouse input and pixel picks back into chart objects. The device owns the
 * surface, the texture and font collections, an unmanaged vertex array that batches vertices, and
 * a set of reusable shape primitives. Drawing code brackets each kind of geometry with an Activate
 * call and its matching Deactivate call. The Activate call sets GL state for the current render
 * mode. The Deactivate call flushes the batch so queued vertices are drawn under the state they
 * were queued with. Hit testing renders the scene again in rmSelection mode into an image map,
 * where each object's colour encodes its key. Surface changes clear GL resources on the old
 * context, then recreate them on the new one with the context selected.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Xceed.Chart.GLCore
{
  public partial class GLDevice : IDisposable
  {
    /// <summary>
    /// Only the vertex array and the two collections are built here; the render surface and
    /// primitives come later from Init. Until Init runs, SelectContext returns false and
    /// CachedGraphicsObject returns null. The default maximum bitmap width and height reuse
    /// cVertexArraySize, so both start at 1024.
    /// </summary>
    unsafe public GLDevice()
    {
      m_pRenderSurface = null;
      m_pCurrentTexture = null;
      m_pTextureMapper = null;
      m_nMaxTextureSize = 0;
      m_bRenderLargeBitmapsOnPortions = false;
      m_bMaxBitmapSizeEqualsScreen = false;
      m_nMaxBitmapHeight = cVertexArraySize;
      m_nMaxBitmapWidth = cVertexArraySize;
      m_bEnableAntialiasing = true;
      m_bEnableJittering = false;
      m_nJitteringSteps = 2;
      m_fJitteringDeviation = 1f;
      m_fJitterOffsetX = 0f;
      m_fJitterOffsetY = 0f;
      m_nRenderMode = GLRenderMode.rmImage;
      m_pImageMapState = null;
      m_nMaxLightsCount = 0;
      m_fScale2DObjects = 1.0f;
      m_fCoordinatesRatio = 1.0f;
      m_pFormControlCallback = null;
      m_bCacheSelectionRendering = true;
      m_pTextBrush = null;
      m_CameraViewportMargin = new RectangleF(0f, 0f, 0f, 0f);

      m_bRenderLinesOnTwoStages = true;
      m_bLightsEnabled = true;
      m_bRenderNormals = true;

      m_pTextureCollection = new GLTextureCollection(this);
      m_pFontCollection = new GLFontCollection(this);

      // The vertex array lives in unmanaged memory so that the pointer stays valid without
      // pinning. It is released only in FreeUnmanagedResources, which Dispose calls last.
      m_pVertexArray = (GLVertexArray*)Marshal.AllocHGlobal(sizeof(GLVertexArray));
      *m_pVertexArray = new GLVertexArray();
      m_pVertexArray->Init(cVertexArraySize);

      m_pInteractivityOperations = null;
    }

    #region IDisposable Members

    /// <summary>
    /// Order matters here. GL resources are cleared first, while the surface and its context still
    /// exist, because ClearGLResources needs to select that context. The surface is disposed
    /// afterwards, and the unmanaged vertex array goes last. Of the primitives, only Sphere,
    /// LineArray and LineStrip are disposed here.
    /// </summary>
    public virtual void Dispose()
    {
      System.GC.SuppressFinalize(this);

      this.ClearGLResources();

      this.m_pTextureCollection.Dispose();
      this.m_pFontCollection.Dispose();

      if (this.m_pTextBrush != null)
      {
        this.m_pTextBrush.Dispose();
        this.m_pTextBrush = null;
      }

      if (this.m_pRenderSurface != null)
      {
        this.m_pRenderSurface.Dispose();
        this.m_pRenderSurface = null;
      }

      if (this.Sphere != null)
      {
        this.Sphere.Dispose();
        this.Sphere = null;
      }

      if (this.LineArray != null)
      {
        this.LineArray.Dispose();
        this.LineArray = null;
      }

      if (this.LineStrip != null)
      {
        this.LineStrip.Dispose();
        this.LineStrip = null;
      }

      this.FreeUnmanagedResources();
    }

    #endregion

    #region virtuals

    unsafe public virtual void OnRender()
    {
    }

    #endregion virtuals

    /// <summary>
    /// Unpacks a stored surface description. RecreateRenderSurface uses this to rebuild a surface
    /// with the same kind, size and colour depth.
    /// </summary>
    unsafe internal void Init(ref GLRenderSurfaceInfo rRenderSurfaceInfo)
    {
      this.Init(rRenderSurfaceInfo.m_bRenderToBitmap, rRenderSurfaceInfo.m_pOuterControl, rRenderSurfaceInfo.m_SurfaceDimensions, rRenderSurfaceInfo.m_nBitsPerPixel);
    }

    /// <summary>
    /// First call (no surface yet): builds the primitives and does not ask the collections to
    /// create GL resources. Later call: clears resources on the old context, disposes the old
    /// surface, and recreates resources on the new one. For example, a window device reinitialised
    /// with bRenderToBitmap true ends up with a GLBitmapRenderSurface of SurfaceDimensions, and its
    /// textures and fonts are recreated. The surface is initialised before the context is selected,
    /// because SelectContext does nothing while no surface exists.
    /// </summary>
    unsafe public void Init([MarshalAs(UnmanagedType.U1)]bool bRenderToBitmap, Control pOuterControl, Size SurfaceDimensions, int ColorDepth)
    {
      bool bLoadPrimitives;

      if (this.m_pRenderSurface == null)
      {
        bLoadPrimitives = true;
        InitPrimitives();
      }
      else
      {
        bLoadPrimitives = false;
        this.ClearGLResources();
        this.m_pRenderSurface.Dispose();
      }

      if (bRenderToBitmap)
        this.m_pRenderSurface = new GLBitmapRenderSurface(this);
      else
        this.m_pRenderSurface = new GLWindowRenderSurface(this);

      this.m_pRenderSurface.Init(pOuterControl, SurfaceDimensions, ColorDepth);

      try
      {
        this.SelectContext(true);
        this.InitDeviceParams();

        if (!bLoadPrimitives)
          this.CreateGLResources();

        this.SetDefaultGLStates();
      }
      finally
      {
        // The context is released even if setup throws, so another device can select its own
        // context afterwards.
        this.SelectContext(false);
      }
    }

    /// <summary>
    /// Any cached selection image map is thrown away, so the next GetSelectedObject renders a fresh
    /// one that matches the refreshed picture.
    /// </summary>
    unsafe public void Refresh()
    {
      if (this.m_pRenderSurface != null)
        this.m_pRenderSurface.Refresh();

      // For now the image map will be the only thing at this level to be updated 
      // when the surface is refreshed.
      if (this.m_pImageMapState != null)
      {
        this.m_pImageMapState.Dispose();
        this.m_pImageMapState = null;
      }
    }

    /// <summary>
    /// Returns false and does nothing when there is no surface. Callers pair SelectContext(true)
    /// with SelectContext(false) in a finally block.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool SelectContext([MarshalAs(UnmanagedType.U1)]bool bSelect)
    {
      if (this.m_pRenderSurface == null)
        return false;

      if (bSelect)
        this.m_pRenderSurface.Activate();
      else
        this.m_pRenderSurface.Deactivate();

      return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool IsBitmapRenderSurface()
    {
      if (this.m_pRenderSurface == null)
        return false;

      return (this.m_pRenderSurface as GLBitmapRenderSurface != null);
    }

    /// <summary>
    /// If the current surface already matches the bitmap's size and pixel depth, it is reused.
    /// Otherwise the current surface is detached, not disposed, and a temporary 24-bit bitmap
    /// surface is built for the render. Because the device is detached at that point, Init takes
    /// its first-call path, and the primitives already present are kept. Afterwards
    /// ConnectToRenderSurface disposes the temporary surface, reinstalls the old one and recreates
    /// textures and fonts on it.
    /// </summary>
    unsafe public void RenderToBitmap(Bitmap pBitmap)
    {
      bool bSameRenderSurface;
      GLRenderSurface pOldRenderSurface = null;

      GLRenderSurfaceInfo requestedRenderSurfaceInfo = new GLRenderSurfaceInfo();
      requestedRenderSurfaceInfo.m_bRenderToBitmap = true;
      requestedRenderSurfaceInfo.m_pOuterControl = null;
      requestedRenderSurfaceInfo.m_SurfaceDimensions = pBitmap.Size;
      requestedRenderSurfaceInfo.m_nBitsPerPixel = Image.GetPixelFormatSize(pBitmap.PixelFormat);

      GLRenderSurfaceInfo currentRenderSurfaceInfo = new GLRenderSurfaceInfo();
      m_pRenderSurface.GetSurfaceInfo(ref currentRenderSurfaceInfo);
      // Equality is judged by the GLRenderSurfaceInfo comparison operator on all four described
      // fields.
      bSameRenderSurface = (currentRenderSurfaceInfo == requestedRenderSurfaceInfo);

      if (!bSameRenderSurface)
      {
        pOldRenderSurface = this.DisconnectFromRenderSurface();
        this.Init(true, currentRenderSurfaceInfo.m_pOuterControl, pBitmap.Size, 24);
      }

      RenderLargeBitmap(pBitmap);

      if (!bSameRenderSurface)
        this.ConnectToRenderSurface(pOldRenderSurface);
    }

    /// <summary>
    /// Renders in colour first; the grayscale pass then works on a GLBitmap built over the rendered
    /// bitmap.
    /// </summary>
    public void RenderToGrayBitmap(Bitmap pBitmap)
    {
      this.RenderToBitmap(pBitmap);
      GLBitmap tempBmp = new GLBitmap(pBitmap);
      tempBmp.ConvertToGrayScale();
    }

    /// <summary>
    /// Unlike RenderToBitmap, the device stays on the new bitmap surface when this returns, and the
    /// detached surface is disposed rather than restored. Refresh runs before rendering so any
    /// selection map built for the previous surface is dropped.
    /// </summary>
    unsafe public void RenderToBitmapAndLeaveSurface(Bitmap pBitmap)
    {
      GLRenderSurfaceInfo requestedRenderSurfaceInfo = new GLRenderSurfaceInfo();
      GLRenderSurfaceInfo currentRenderSurfaceInfo = new GLRenderSurfaceInfo();
      requestedRenderSurfaceInfo.m_bRenderToBitmap = true;
      requestedRenderSurfaceInfo.m_pOuterControl = null;
      requestedRenderSurfaceInfo.m_SurfaceDimensions = pBitmap.Size;
      requestedRenderSurfaceInfo.m_nBitsPerPixel = Image.GetPixelFormatSize(pBitmap.PixelFormat);
      m_pRenderSurface.GetSurfaceInfo(ref currentRenderSurfaceInfo);

      if (currentRenderSurfaceInfo != requestedRenderSurfaceInfo)
      {
        GLRenderSurface pOldRenderSurface = this.DisconnectFromRenderSurface();
        this.Init(true, currentRenderSurfaceInfo.m_pOuterControl, pBitmap.Size, 24);

        if (pOldRenderSurface != null)
          pOldRenderSurface.Dispose();
      }

      this.Refresh();
      RenderLargeBitmap(pBitmap);
    }

    /// <summary>
    /// Precondition: in rmSelection and rmMask modes, an image map state must already exist,
    /// because it is used without a null check. In rmImage mode the call does nothing.
    /// </summary>
    unsafe public void ResetSelectionState()
    {
      switch (m_nRenderMode)
      {
      case GLRenderMode.rmSelection:
      case GLRenderMode.rmMask:
        m_pImageMapState.Reset();
        break;
      }
    }

    unsafe public void ClearSelectionState()
    {
      if (m_pImageMapState != null)
         m_pImageMapState = null;
    }

    /// <summary>
    /// Does nothing when no surface or GL context exists. Textures are cleared before fonts, with
    /// the context selected for the duration.
    /// </summary>
    unsafe public void ClearGLResources()
    {
      if (this.m_pRenderSurface != null && this.m_pRenderSurface.GetGLContext() != null)
      {
        try
        {
          this.SelectContext(true);
          this.m_pTextureCollection.ClearGLResources();
          this.m_pFontCollection.ClearGLResources();
        }
        finally
        {
          this.SelectContext(false);
        }
      }
    }

    /// <summary>
    /// A null collection is ignored, so any previously attached collection stays in place. The
    /// callback is handed over only at attach time, so FormControlCallback should be set before
    /// this call.
    /// </summary>
    unsafe public void AttachInteractivity(GLInteractivityOperationsCollection pInteractOp)
    {
      if (pInteractOp != null)
      {
        this.m_pInteractivityOperations = pInteractOp;
        this.m_pInteractivityOperations.Rebind(this, this.m_pFormControlCallback);
      }
    }

    /// <summary>
    /// Unlike the Deactivate methods, this does not flush. Vertices already queued are drawn later
    /// under the state set here. The lighting choice is mirrored into m_bRenderNormals, so vertex
    /// submission knows whether normals are wanted.
    /// </summary>
    unsafe public void ActivatePolygonRendering()
    {
      NativeMethods.glEnable(NativeMethods.GL_CULL_FACE);
      if (m_nRenderMode == GLRenderMode.rmImage)
      {
        NativeMethods.glDisable(NativeMethods.GL_BLEND);

        if (this.m_bLightsEnabled)
        {
          NativeMethods.glEnableClientState(NativeMethods.GL_NORMAL_ARRAY);
          NativeMethods.glEnable(NativeMethods.GL_LIGHTING);
          this.m_bRenderNormals = true;
        }
        else
        {
          NativeMethods.glDisableClientState(NativeMethods.GL_NORMAL_ARRAY);
          NativeMethods.glDisable(NativeMethods.GL_LIGHTING);
          this.m_bRenderNormals = false;
        }
      }
    }
    /// <summary>
    /// Flushes so the polygons batched under the polygon state are drawn before the caller changes
    /// state.
    /// </summary>
    unsafe public void DeactivatePolygonRendering()
    {
      m_pVertexArray->Flush();
    }

    /// <summary>
    /// In rmImage mode, depth writes are turned off so a translucent face does not hide faces drawn
    /// after it behind it. Depth testing itself stays on. In selection and mask modes, only culling
    /// is needed, because blending and lighting would alter the key colours.
    /// </summary>
    unsafe public void ActivateAlphaRendering()
    {
      switch (m_nRenderMode)
      {
      case GLRenderMode.rmImage:
        {
          NativeMethods.glEnable(NativeMethods.GL_BLEND);
          NativeMethods.glEnable(NativeMethods.GL_CULL_FACE);
          NativeMethods.glDepthMask((int)NativeMethods.GL_FALSE);

          if (this.m_bLightsEnabled)
          {
            NativeMethods.glEnableClientState(NativeMethods.GL_NORMAL_ARRAY);
            NativeMethods.glEnable(NativeMethods.GL_LIGHTING);
            this.m_bRenderNormals = true;
          }
          else
          {
            NativeMethods.glDisableClientState(NativeMethods.GL_NORMAL_ARRAY);
            NativeMethods.glDisable(NativeMethods.GL_LIGHTING);
            this.m_bRenderNormals = false;
          }
          break;
        }
      case GLRenderMode.rmSelection:
      case GLRenderMode.rmMask:
        {
          NativeMethods.glEnable(NativeMethods.GL_CULL_FACE);
          break;
        }
      }
    }

    /// <summary>
    /// The flush must happen before depth writes are re-enabled. Otherwise the queued translucent
    /// vertices would write depth.
    /// </summary>
    unsafe public void DeactivateAlphaRendering()
    {
      m_pVertexArray->Flush();
      NativeMethods.glDepthMask((int)NativeMethods.GL_TRUE);
    }

    /// <summary>
    /// In rmImage mode, texturing and lighting are switched off, and the cached texture and mapper
    /// are cleared. Clearing them makes the next SetTexture see a change and activate its texture
    /// again. GL line and point smoothing only show an effect with blending, so the two are enabled
    /// together. m_bRenderLinesOnTwoStages follows the antialiasing setting.
    /// </summary>
    unsafe public void ActivateLineRendering()
    {
      switch (m_nRenderMode)
      {
      case GLRenderMode.rmImage:
        {
         NativeMethods.glDisable(NativeMethods.GL_TEXTURE_2D);
          m_pCurrentTexture = null;
          m_pTextureMapper = null;
          NativeMethods.glDisable(NativeMethods.GL_LIGHTING);
          NativeMethods.glDisableClientState(NativeMethods.GL_NORMAL_ARRAY);
          m_bRenderNormals = false;

          if (m_bEnableAntialiasing)
          {
            NativeMethods.glEnable(NativeMethods.GL_LINE_SMOOTH);
            NativeMethods.glEnable(NativeMethods.GL_POINT_SMOOTH);
            NativeMethods.glEnable(NativeMethods.GL_BLEND);
            m_bRenderLinesOnTwoStages = true;
          }
          else
          {
            NativeMethods.glDisable(NativeMethods.GL_LINE_SMOOTH);
            NativeMethods.glDisable(NativeMethods.GL_POINT_SMOOTH);
            NativeMethods.glDisable(NativeMethods.GL_BLEND);
            m_bRenderLinesOnTwoStages = false;
          }
          break;
        }
      case GLRenderMode.rmSelection:
      case GLRenderMode.rmMask:
        {
          if (m_bEnableAntialiasing)
            NativeMethods.glEnable(NativeMethods.GL_LINE_SMOOTH);
          else
            NativeMethods.glDisable(NativeMethods.GL_LINE_SMOOTH);
          break;
        }
      }
    }

    /// <summary>
    /// Restores the depth mask and the colour mask to all true, so later geometry writes depth and
    /// every colour channel regardless of what the line pass changed.
    /// </summary>
    unsafe public void DeactivateLineRendering()
    {
      m_pVertexArray->Flush();

      NativeMethods.glDisable(NativeMethods.GL_POINT_SMOOTH);
      NativeMethods.glDepthMask((int)NativeMethods.GL_TRUE);
      NativeMethods.glColorMask((int)NativeMethods.GL_TRUE, (int)NativeMethods.GL_TRUE, (int)NativeMethods.GL_TRUE, (int)NativeMethods.GL_TRUE);
    }

    /// <summary>
    /// With depth testing and depth writes off, 2D overlays are painted in call order over the 3D
    /// scene. Culling is disabled so 2D shapes show whatever their winding.
    /// </summary>
    unsafe public void Activate2DRendering()
    {
      NativeMethods.glDepthMask((int)NativeMethods.GL_FALSE);
      NativeMethods.glDisable(NativeMethods.GL_DEPTH_TEST);
      NativeMethods.glDisable(NativeMethods.GL_CULL_FACE);
      NativeMethods.glDisable(NativeMethods.GL_POLYGON_OFFSET_FILL);
      if (m_nRenderMode == GLRenderMode.rmImage)
      {
        NativeMethods.glDisableClientState(NativeMethods.GL_NORMAL_ARRAY);
        NativeMethods.glDisable(NativeMethods.GL_LIGHTING);
        this.m_bRenderNormals = false;
        this.m_bRenderLinesOnTwoStages = false;
      }
    }

    /// <summary>
    /// After the flush, this turns depth testing, depth writes and polygon offset fill back on,
    /// matching SetDefaultGLStates, and always leaves blending off.
    /// </summary>
    unsafe public void Deactivate2DRendering()
    {
      m_pVertexArray->Flush();

      NativeMethods.glDepthMask((int)NativeMethods.GL_TRUE);
      NativeMethods.glEnable(NativeMethods.GL_DEPTH_TEST);
      NativeMethods.glEnable(NativeMethods.GL_POLYGON_OFFSET_FILL);
      NativeMethods.glDisable(NativeMethods.GL_BLEND);
    }

    /// <summary>
    /// Text is drawn as blended textured quads, so blending and the texture-coordinate array are
    /// enabled, but only in rmImage mode.
    /// </summary>
    unsafe public void Activate2DTexts()
    {
      if (m_nRenderMode == GLRenderMode.rmImage)
      {
        NativeMethods.glEnable(NativeMethods.GL_BLEND);
        NativeMethods.glEnableClientState(NativeMethods.GL_TEXTURE_COORD_ARRAY);
      }
    }

    /// <summary>
    /// The texture-coordinate array is disabled in every mode, after the queued text is flushed.
    /// </summary>
    unsafe public void Deactivate2DTexts()
    {
      m_pVertexArray->Flush();
      NativeMethods.glDisableClientState(NativeMethods.GL_TEXTURE_COORD_ARRAY);
    }

    /// <summary>
    /// Blending is touched only in rmImage mode; the other modes keep the flat key colours
    /// unblended.
    /// </summary>
    unsafe public void Activate2DPolygons([MarshalAs(UnmanagedType.U1)]bool bEnableBlending)
    {
      if (m_nRenderMode == GLRenderMode.rmImage)
      {
        if (bEnableBlending)
          NativeMethods.glEnable(NativeMethods.GL_BLEND);
        else
          NativeMethods.glDisable(NativeMethods.GL_BLEND);
      }
    }

    unsafe public void Deactivate2DPolygons()
    {
      m_pVertexArray->Flush();
    }

    /// <summary>
    /// Smoothing and blending are enabled only when the caller asks for blending and antialiasing
    /// is on. For example, bEnableBlending true with EnableAntialiasing false gives hard, unblended
    /// lines.
    /// </summary>
    unsafe public void Activate2DLines([MarshalAs(UnmanagedType.U1)]bool bEnableBlending)
    {
      if (m_nRenderMode == GLRenderMode.rmImage)
      {
        NativeMethods.glDisable(NativeMethods.GL_TEXTURE_2D);
        m_pCurrentTexture = null;
        m_pTextureMapper = null;

        if (bEnableBlending && m_bEnableAntialiasing)
        {
          NativeMethods.glEnable(NativeMethods.GL_BLEND);
          NativeMethods.glEnable(NativeMethods.GL_LINE_SMOOTH);
        }
        else
        {
          NativeMethods.glDisable(NativeMethods.GL_BLEND);
          NativeMethods.glDisable(NativeMethods.GL_LINE_SMOOTH);
        }
      }
    }
    /// <summary>
    /// Same as Activate2DLines with blending off, whatever the antialiasing setting.
    /// </summary>
    unsafe public void Activate2DLinesNoAA()
    {
      if (m_nRenderMode == GLRenderMode.rmImage)
      {
        NativeMethods.glDisable(NativeMethods.GL_TEXTURE_2D);
        m_pCurrentTexture = null;
        m_pTextureMapper = null;

        NativeMethods.glDisable(NativeMethods.GL_LINE_SMOOTH);
        NativeMethods.glDisable(NativeMethods.GL_BLEND);
      }
    }

    unsafe public void Deactivate2DLines()
    {
      m_pVertexArray->Flush();
    }

    /// <summary>
    /// rmSelection: the sink is registered, and its 24-bit key is split into red, green and blue
    /// bytes, each scaled by 1/255 into the 0..1 range. For example, key 258 gives bytes 2, 1 and
    /// 0, that is glColor3f(2/255, 1/255, 0). A pixel read back from the image map then names its
    /// sink. The flush keeps earlier vertices in their own colour. rmMask: the first object
    /// (counter 0) is drawn black and every later one white.
    /// </summary>
    unsafe public void SetEventSink(IObjectEventSink pObjectEventSink, int nID)
    {
      uint nKey;

      switch (m_nRenderMode)
      {
      case GLRenderMode.rmSelection:
        m_pVertexArray->Flush();
        nKey = m_pImageMapState.AddEventSink(pObjectEventSink, nID);
        NativeMethods.glColor3f((nKey & 255) * 0.003921569f, ((nKey >> 8) & 255) * 0.003921569f, ((nKey >> 16) & 255) * 0.003921569f);
        break;

      case GLRenderMode.rmMask:
        if (m_pImageMapState.ObjectCounter != 0)
          NativeMethods.glColor3f(1f, 1f, 1f);
        else
          NativeMethods.glColor3f(0f, 0f, 0f);

        m_pImageMapState.IncreaseObjectCounter();
        break;
      }
    }

    /// <summary>
    /// Same key-to-colour scheme as SetEventSink, applied to the clear colour, so the background
    /// pixels map to this sink with ID 0. In mask mode the background takes part in the same
    /// counter. If it is set first, it becomes black and every object becomes white.
    /// </summary>
    unsafe public void SetEventSinkBackground(IObjectEventSink pObjectEventSink)
    {
      uint nKey;

      switch (m_nRenderMode)
      {
        case GLRenderMode.rmSelection:
          m_pVertexArray->Flush();
          nKey = m_pImageMapState.AddEventSink(pObjectEventSink, 0);
          NativeMethods.glClearColor((nKey & 255) * 0.003921569f, ((nKey >> 8) & 255) * 0.003921569f, ((nKey >> 16) & 255) * 0.003921569f, 0f);
          break;

        case GLRenderMode.rmMask:
          if (m_pImageMapState.ObjectCounter != 0)
            NativeMethods.glClearColor(1f, 1f, 1f, 0f);
          else
            NativeMethods.glClearColor(0f, 0f, 0f, 0f);

          m_pImageMapState.IncreaseObjectCounter();
          break;
      }
    }

    /// <summary>
    /// The texture is rebound only when the texture or the mapper changes, and the batch is flushed
    /// first so queued vertices keep the old texture. With a mapper, GL generates S and T
    /// coordinates; without one, generation is off and explicit coordinates are used. A null
    /// texture turns 2D texturing off. Outside rmImage mode, the cached pair is cleared and no GL
    /// call is made.
    /// </summary>
    unsafe public void SetTexture(GLTexture pTexture, GLTextureMapper pTextureMapper)
    {
      if (m_nRenderMode == GLRenderMode.rmImage)
      {
        if (m_pCurrentTexture != pTexture || m_pTextureMapper != pTextureMapper)
        {
          m_pVertexArray->Flush();
          m_pCurrentTexture = pTexture;
          m_pTextureMapper = pTextureMapper;

          if (pTexture != null)
          {
            pTexture.Activate();
            if (pTextureMapper != null)
            {
              NativeMethods.glEnable(NativeMethods.GL_TEXTURE_GEN_S);
              NativeMethods.glEnable(NativeMethods.GL_TEXTURE_GEN_T);
            }
            else
            {
              NativeMethods.glDisable(NativeMethods.GL_TEXTURE_GEN_S);
              NativeMethods.glDisable(NativeMethods.GL_TEXTURE_GEN_T);
            }
          }
          else
            NativeMethods.glDisable(NativeMethods.GL_TEXTURE_2D);
        }
      }
      else
      {
        m_pCurrentTexture = null;
        m_pTextureMapper = null;
      }
    }

    /// <summary>
    /// Ignored outside rmImage mode, so the key colour set by SetEventSink stays in effect for the
    /// whole object.
    /// </summary>
    unsafe public void SetColor(float r, float g, float b, float a)
    {
      if (m_nRenderMode != GLRenderMode.rmImage)
        return;

      m_pVertexArray->Flush();
      NativeMethods.glColor4f(r, g, b, a);
    }

    /// <summary>
    /// The short pattern is read as 16 bits. For example, -1 becomes 0xffff, meaning solid, and
    /// stippling is disabled. Any other value, such as 0x00ff, enables stippling repeated nFactor
    /// times per bit.
    /// </summary>
    unsafe public void SetLineProperties(float fWidth, short nPattern, short nFactor)
    {
      m_pVertexArray->Flush();
      NativeMethods.glLineWidth(fWidth);

      // 0xffff is a solid pattern, so stippling is turned off and glLineStipple is not called.
      if ((ushort)nPattern == 0xffff)
        NativeMethods.glDisable(NativeMethods.GL_LINE_STIPPLE);
      else
      {
        NativeMethods.glEnable(NativeMethods.GL_LINE_STIPPLE);
        NativeMethods.glLineStipple(nFactor, (ushort)nPattern);
      }
    }

    //No Flush methods

    public void SetTextureNF(GLTexture pTexture, GLTextureMapper pTextureMapper)
    {
      if (m_nRenderMode == GLRenderMode.rmImage)
      {
        if (m_pCurrentTexture != pTexture || m_pTextureMapper != pTextureMapper)
        {
          m_pCurrentTexture = pTexture;
          m_pTextureMapper = pTextureMapper;

          if (pTexture != null)
          {
            pTexture.Activate();
            if (pTextureMapper != null)
            {
              NativeMethods.glEnable(NativeMethods.GL_TEXTURE_GEN_S);
              NativeMethods.glEnable(NativeMethods.GL_TEXTURE_GEN_T);
            }
            else
            {
              NativeMethods.glDisable(NativeMethods.GL_TEXTURE_GEN_S);
              NativeMethods.glDisable(NativeMethods.GL_TEXTURE_GEN_T);
            }
          }
          else
            NativeMethods.glDisable(NativeMethods.GL_TEXTURE_2D);
        }
      }
      else
      {
        m_pCurrentTexture = null;
        m_pTextureMapper = null;
      }
    }

    /// <summary>
    /// Each 0..255 channel is scaled by 1/255. For example, R = 255 gives 1.0 and A = 128 gives
    /// about 0.502.
    /// </summary>
    public void SetColorNF(ref Color rgbColor)
    {
      if (m_nRenderMode != GLRenderMode.rmImage)
        return;

      NativeMethods.glColor4f(rgbColor.R * 0.003921569f, rgbColor.G * 0.003921569f, rgbColor.B * 0.003921569f, rgbColor.A * 0.003921569f);
    }

    public void SetColorNF(float r, float g, float b, float a)
    {
      if (m_nRenderMode != GLRenderMode.rmImage)
        return;
      
      NativeMethods.glColor4f(r, g, b, a);
    }

    public void SetLinePropertiesNF(float fWidth, short nPattern, short nFactor)
    {
      NativeMethods.glLineWidth(fWidth);

      if ((ushort)nPattern == 0xffff)
        NativeMethods.glDisable(NativeMethods.GL_LINE_STIPPLE);
      else
      {
        NativeMethods.glEnable(NativeMethods.GL_LINE_STIPPLE);
        NativeMethods.glLineStipple(nFactor, (ushort)nPattern);
      }
    }

    public void EnablePolygonOffset()
    {
      NativeMethods.glEnable(NativeMethods.GL_POLYGON_OFFSET_FILL);
    }

    public void PolygonOffset(float fFactor, float fUnits)
    {
      NativeMethods.glPolygonOffset(fFactor, fUnits);
    }

    public void DisablePolygonOffset()
    {
      NativeMethods.glDisable(NativeMethods.GL_POLYGON_OFFSET_FILL);
    }

    public void EnableCulling()
    {
      NativeMethods.glEnable(NativeMethods.GL_CULL_FACE);
    }
    public void DisableCulling()
    {
      NativeMethods.glDisable(NativeMethods.GL_CULL_FACE);
    }

    public void EnableDepthTest()
    {
      NativeMethods.glEnable(NativeMethods.GL_DEPTH_TEST);
    }
    public void DisableDepthTest()
    {
      NativeMethods.glDisable(NativeMethods.GL_DEPTH_TEST);
    }

    /// <summary>
    /// Returns whether culling was on beforehand. Passing that value to DisableTwoSidedRendering
    /// restores the earlier culling state. Two-sided lighting is enabled so back faces are lit too.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public bool EnableTwoSidedRendering()
    {
      bool bResult = (NativeMethods.glIsEnabled(NativeMethods.GL_CULL_FACE) == NativeMethods.GL_TRUE);
      NativeMethods.glDisable(NativeMethods.GL_CULL_FACE);
      NativeMethods.glLightModeli(NativeMethods.GL_LIGHT_MODEL_TWO_SIDE, (int)NativeMethods.GL_TRUE);

      return bResult;
    }

    public void DisableTwoSidedRendering([MarshalAs(UnmanagedType.U1)]bool bEnableCulling)
    {
      NativeMethods.glLightModeli(NativeMethods.GL_LIGHT_MODEL_TWO_SIDE, (int)NativeMethods.GL_FALSE);

      if (bEnableCulling)
        NativeMethods.glEnable(NativeMethods.GL_CULL_FACE);
    }

    public void EnableColorMaterial()
    {
      NativeMethods.glEnable(NativeMethods.GL_COLOR_MATERIAL);
    }

    public void DisableColorMaterial()
    {
      NativeMethods.glDisable(NativeMethods.GL_COLOR_MATERIAL);
    }

    /// <summary>
    /// The plane number is an offset from GL_CLIP_PLANE0. For example, 2 disables GL_CLIP_PLANE2.
    /// </summary>
    public void DisableClipPlane(int nClipPlane)
    {
      NativeMethods.glDisable((uint)(NativeMethods.GL_CLIP_PLANE0 + nClipPlane));
    }

    /// <summary>
    /// Null when no surface is attached.
    /// </summary>
    public Graphics CachedGraphicsObject
    {
      get
      {
        return this.m_pRenderSurface == null ? null : this.m_pRenderSurface.GetCachedGraphicsObject();
      }
    }

    /// <summary>
    /// The device owns the brush. Setting a new one disposes the previous brush, and Dispose
    /// disposes the current one.
    /// </summary>
    public Brush TextBrush
    {
      get
      {
        return this.m_pTextBrush;
      }
      set
      {
        if (this.m_pTextBrush != null)
        {
          this.m_pTextBrush.Dispose();
          this.m_pTextBrush = null;
        }

        this.m_pTextBrush = value;
      }
    }

    public void BeginTransformNF()
    {
      NativeMethods.glPushMatrix();
    }
    /// <summary>
    /// Flushing before the push means queued vertices are drawn with the matrix they were submitted
    /// under.
    /// </summary>
    unsafe public void BeginTransform()
    {
      m_pVertexArray->Flush();
      NativeMethods.glPushMatrix();
    }
    public void EndTransformNF()
    {
      NativeMethods.glPopMatrix();
    }
    unsafe public void EndTransform()
    {
      m_pVertexArray->Flush();
      NativeMethods.glPopMatrix();
    }
    public void SetRotation(float angle, float x, float y, float z)
    {
      NativeMethods.glRotatef(angle, x, y, z);
    }
    public void SetTranslation(float x, float y, float z)
    {
      NativeMethods.glTranslatef(x, y, z);
    }
    public void SetScale(float x, float y, float z)
    {
      NativeMethods.glScalef(x, y, z);
    }

    /// <summary>
    /// Draws whatever the vertex array has queued. The NF methods rely on this being called before
    /// a state change that queued vertices must not see.
    /// </summary>
    unsafe public void FlushArrays()
    {
      m_pVertexArray->Flush();
    }

    /// <summary>
    /// The new map is stored in the field before rendering so that SetEventSink and
    /// SetEventSinkBackground can register sinks in it during the pass. The previous render mode is
    /// restored afterwards. The map bitmap has the current surface's dimensions, so pixel
    /// coordinates match the on-screen picture.
    /// </summary>
    unsafe public GLImageMapState GetImageMapState()
    {
      GLImageMapState pImageMapState = new GLImageMapState();
      
      // The image map state has to be present during the render so the GLEvents 
      // can map themselves to the color positions.
      this.m_pImageMapState = pImageMapState;
      
      GLRenderMode prevRenderMode = this.m_nRenderMode;
      this.m_nRenderMode = GLRenderMode.rmSelection;

      Size szImage = this.m_pRenderSurface.SurfaceDimensions;
      pImageMapState.Init(szImage);

      RenderToBitmap(pImageMapState.GetBitmap());

      m_nRenderMode = prevRenderMode;

      return pImageMapState;
    }

    /// <summary>
    /// Each mouse handler forwards to the attached interactivity collection, which can set
    /// *bRelayToParent. AttachInteractivity must have been called first, because the collection is
    /// used without a null check.
    /// </summary>
    unsafe public void OnMouseDown(MouseEventArgs e, bool* bRelayToParent)
    {
      this.m_pInteractivityOperations.ProcessMouseAction(MouseAction.maMouseDown, e, bRelayToParent);
    }

    unsafe public void OnMouseUp(MouseEventArgs e, bool* bRelayToParent)
    {
      this.m_pInteractivityOperations.ProcessMouseAction(MouseAction.maMouseUp, e, bRelayToParent);
    }

    unsafe public void OnMouseMove(MouseEventArgs e, bool* bRelayToParent)
    {
      this.m_pInteractivityOperations.ProcessMouseAction(MouseAction.maMouseMove, e, bRelayToParent);
    }

    unsafe public void OnMouseLeave(EventArgs e, bool* bRelayToParent)
    {
      this.m_pInteractivityOperations.ProcessMouseAction(MouseAction.maMouseLeave, e, bRelayToParent);
    }

    unsafe public void OnMouseEnter(EventArgs e, bool* bRelayToParent)
    {
      this.m_pInteractivityOperations.ProcessMouseAction(MouseAction.maMouseEnter, e, bRelayToParent);
    }


    unsafe public void OnMouseHover(EventArgs e, bool* bRelayToParent)
    {
      this.m_pInteractivityOperations.ProcessMouseAction(MouseAction.maMouseHover, e, bRelayToParent);
    }

    unsafe public void OnMouseWheel(MouseEventArgs e, bool* bRelayToParent)
    {
      this.m_pInteractivityOperations.ProcessMouseAction(MouseAction.maMouseWheel, e, bRelayToParent);
    }

    unsafe public static sbyte* GetGLWindowClassName()
    {
      return m_sGLWindowClassName;
    }

    public GLRenderSurface RenderSurface
    {
      get
      {
        return this.m_pRenderSurface;
      }
    }

    public GLTextureCollection TextureCollection
    {
      get
      {
        return this.m_pTextureCollection;
      }
    }

    public GLFontCollection FontCollection
    {
      get
      {
        return this.m_pFontCollection;
      }
    }

    public GLInteractivityOperationsCollection InteractivityOperations
    {
      get
      {
        return m_pInteractivityOperations;
      }
    }

    /// <summary>
    /// Only an actual change has an effect. It recreates the 2D fonts at the new scale with the
    /// context selected, so setting the same value again costs nothing.
    /// </summary>
    public float Scale2DObjects
    {
      get
      {
        return this.m_fScale2DObjects;
      }
      set
      {
        if (value != this.m_fScale2DObjects)
        {
          this.m_fScale2DObjects = value;
          try
          {
            this.SelectContext(true);
            this.m_pFontCollection.Recreate2DFonts(value);
          }
          finally
          {
            this.SelectContext(false);
          }
        }
      }
    }

    public bool EnableJittering
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return this.m_bEnableJittering;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        this.m_bEnableJittering = value;
      }
    }

    public int JitteringSteps
    {
      get
      {
        return this.m_nJitteringSteps;
      }
      set
      {
        this.m_nJitteringSteps = value;
      }
    }

    public float JitteringDeviation
    {
      get
      {
        return this.m_fJitteringDeviation;
      }
      set
      {
        this.m_fJitteringDeviation = value;
      }
    }

    public float JitterOffsetX
    {
      get
      {
        return this.m_fJitterOffsetX;
      }
    }

    public float JitterOffsetY
    {
      get
      {
        return this.m_fJitterOffsetY;
      }
    }

    public GLTexture CurrentTexture
    {
      get
      {
        return this.m_pCurrentTexture;
      }
    }

    public GLTextureMapper TextureMapper
    {
      get
      {
        return this.m_pTextureMapper;
      }
    }

    public float CoordinatesRatio
    {
      get
      {
        return this.m_fCoordinatesRatio;
      }
      set
      {
        this.m_fCoordinatesRatio = value;
      }
    }

    public bool EnableAntialiasing
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return this.m_bEnableAntialiasing;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        this.m_bEnableAntialiasing = value;
      }
    }

    /// <summary>
    /// Turning caching off drops any stored image map. From then on GetSelectedObject renders a new
    /// map for each query and disposes it afterwards.
    /// </summary>
    public bool CacheSelectionRendering
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return this.m_bCacheSelectionRendering;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        if (!value && this.m_pImageMapState != null)
        {
          this.m_pImageMapState.Dispose();
          this.m_pImageMapState = null;
        }

        this.m_bCacheSelectionRendering = value;
      }
    }

    public bool RenderLargeBitmapsOnPortions
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return this.m_bRenderLargeBitmapsOnPortions;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        this.m_bRenderLargeBitmapsOnPortions = value;
      }
    }

    public bool MaxBitmapSizeEqualsScreen
    {
      [return: MarshalAs(UnmanagedType.U1)]
      get
      {
        return this.m_bMaxBitmapSizeEqualsScreen;
      }
      [param: MarshalAs(UnmanagedType.U1)]
      set
      {
        this.m_bMaxBitmapSizeEqualsScreen = value;
      }
    }

    public int MaxBitmapHeight
    {
      get
      {
        return this.m_nMaxBitmapHeight;
      }
      set
      {
        this.m_nMaxBitmapHeight = value;
      }
    }

    public int MaxBitmapWidth
    {
      get
      {
        return this.m_nMaxBitmapWidth;
      }
      set
      {
        this.m_nMaxBitmapWidth = value;
      }
    }

    public RectangleF CameraViewportMargin
    {
      get
      {
        return this.m_CameraViewportMargin;
      }
      set
      {
        this.m_CameraViewportMargin = value;
      }
    }

    public GLRenderMode RenderMode
    {
      get
      {
        return this.m_nRenderMode;
      }
      set
      {
        this.m_nRenderMode = value;
      }
    }

    public IFormControlCallback FormControlCallback
    {
      get
      {
        return this.m_pFormControlCallback;
      }
      set
      {
        this.m_pFormControlCallback = value;
      }
    }

    /// <summary>
    /// Free lets the vertex array release what it holds before its own block is returned with
    /// FreeHGlobal. Nulling the pointer makes a second call do nothing.
    /// </summary>
    unsafe private void FreeUnmanagedResources()
    {
      if (m_pVertexArray != null)
      {
        m_pVertexArray->Free();
        Marshal.FreeHGlobal((IntPtr)m_pVertexArray);
        m_pVertexArray = null;
      }
    }

    /// <summary>
    /// Sets baseline state for a newly selected context: depth test with LEQUAL, counter-clockwise
    /// front faces with back faces culled, and standard alpha blending. The vertex array client
    /// state is left enabled permanently, so batching always has it.
    /// </summary>
    unsafe private void SetDefaultGLStates()
    {
      NativeMethods.glClearDepth(1.0f);
      NativeMethods.glEnable(NativeMethods.GL_DEPTH_TEST);
      NativeMethods.glDepthFunc(NativeMethods.GL_LEQUAL);
      NativeMethods.glFrontFace(NativeMethods.GL_CCW);
      NativeMethods.glCullFace(NativeMethods.GL_BACK);
      NativeMethods.glHint(NativeMethods.GL_PERSPECTIVE_CORRECTION_HINT, NativeMethods.GL_NICEST);
      NativeMethods.glHint(NativeMethods.GL_LINE_SMOOTH_HINT, NativeMethods.GL_NICEST);
      NativeMethods.glBlendFunc(NativeMethods.GL_SRC_ALPHA, NativeMethods.GL_ONE_MINUS_SRC_ALPHA);
      NativeMethods.glEnableClientState(NativeMethods.GL_VERTEX_ARRAY);
      NativeMethods.glEnable(NativeMethods.GL_POLYGON_OFFSET_LINE);
      NativeMethods.glEnable(NativeMethods.GL_POLYGON_OFFSET_FILL);
    }

    /// <summary>
    /// In selection and mask modes, texturing, lighting and blending are switched off. With them
    /// off, every fragment keeps the exact flat colour chosen by SetEventSink, and the colours read
    /// back decode to the right keys.
    /// </summary>
    unsafe private void PrepareRender()
    {
      switch (m_nRenderMode)
      {
      case GLRenderMode.rmSelection:
      case GLRenderMode.rmMask:
        NativeMethods.glDisable(NativeMethods.GL_TEXTURE_2D);
        m_pCurrentTexture = null;
        m_pTextureMapper = null;
        NativeMethods.glDisable(NativeMethods.GL_LIGHTING);
        NativeMethods.glDisableClientState(NativeMethods.GL_NORMAL_ARRAY);
        m_bRenderNormals = false;

        NativeMethods.glDisable(NativeMethods.GL_BLEND);
        m_bRenderLinesOnTwoStages = false;
        break;
      }
    }

    /// <summary>
    /// The Bar check makes this idempotent. Reconnecting or reinitialising a detached device reuses
    /// the existing primitives instead of building new ones.
    /// </summary>
    private void InitPrimitives()
   {
      // A device detached from its surface for a while keeps the primitives it has.
      if (this.Bar != null)
        return;

      this.Bar = new GLBar();
      this.Bar.Init(this);

      this.Pyramid = new GLPyramid();
      this.Pyramid.Init(this);

      this.InvertedPyramid = new GLInvertedPyramid();
      this.InvertedPyramid.Init(this);

      this.IntersectedPyramid = new GLIntersectedPyramid();
      this.IntersectedPyramid.Init(this);

      this.Cone = new GLCone();
      this.Cone.Init(this);

      this.InvertedCone = new GLInvertedCone();
      this.InvertedCone.Init(this);

      this.IntersectedCone = new GLIntersectedCone();
      this.IntersectedCone.Init(this);

      this.Quad = new GLQuad();
      this.Quad.Init(this);

      this.Pie = new GLPie();
      this.Pie.Init(this);

      this.Line = new GLLine();
      this.Line.Init(this);

      this.Cylinder = new GLCylinder();
      this.Cylinder.Init(this);

      this.Sphere = new GLSphere();
      this.Sphere.Init(this, 4);
      
      this.Triangle = new GLTriangle();
      this.Triangle.Init(this);

      this.TorusSegment = new GLTorusSegment();
      this.TorusSegment.Init(this);

      this.Diamond2D = new GLDiamond2D();
      this.Diamond2D.Init(this);

      this.Triangle2D = new GLTriangle2D();
      this.Triangle2D.Init(this);

      this.InvertedTriangle2D = new GLInvertedTriangle2D();
      this.InvertedTriangle2D.Init(this);

      this.Rectangle = new GLRectangle();
      this.Rectangle.Init(this);

      this.Rectangle2D = new GLRectangle2D();
      this.Rectangle2D.Init(this);

      this.Ellipse = new GLEllipse();
      this.Ellipse.Init(this);

      this.Ellipse2D = new GLEllipse2D();
      this.Ellipse2D.Init(this);

      this.CutEdgeRect = new GLCutEdgeRect();
      this.CutEdgeRect.Init(this);

      this.CutEdgeRect2D = new GLCutEdgeRect2D();
      this.CutEdgeRect2D.Init(this);

      this.SmoothEdgeRect2D = new GLSmoothEdgeRect2D();
      this.SmoothEdgeRect2D.Init(this);

      this.Star = new GLStar();
      this.Star.Init(this);

      this.Cross = new GLCross();
      this.Cross.Init(this);

      this.DiagonalCross = new GLDiagonalCross();
      this.DiagonalCross.Init(this);

      this.Quad2S = new GL2SidedQuad();
      this.Quad2S.Init(this);

      this.Triangle2S = new GL2SidedTriangle();
      this.Triangle2S.Init(this);

      this.LineArray = new GLLineArray();
      this.LineArray.Init(this, 64);

      this.LineStrip = new GLLineStrip();
      this.LineStrip.Init(this, 64);

      this.Point = new GLPoint();
      this.Point.Init(this);

      this.SmoothEdgePie = new GLSmoothEdgePie();
      this.SmoothEdgePie.Init(this);

      this.SmoothEdgeBar = new GLSmoothEdgeBar();
      this.SmoothEdgeBar.Init(this);

      this.CutEdgeBar = new GLCutEdgeBar();
      this.CutEdgeBar.Init(this);

      this.SurfacePolygon = new GLSurfacePolygon();
      this.SurfacePolygon.Init(this);
    }

    /// <summary>
    /// Rebuilds a surface of the same kind, control, size and depth through Init. The old surface
    /// is disposed, and GL resources are recreated on the new one.
    /// </summary>
    internal void RecreateRenderSurface()
    {
      GLRenderSurfaceInfo renderSurfaceInfo = new GLRenderSurfaceInfo();
      this.m_pRenderSurface.GetSurfaceInfo(ref renderSurfaceInfo);
      this.Init(ref renderSurfaceInfo);
    }

    /// <summary>
    /// Resources are cleared while the surface's context can still be selected. The surface itself
    /// is not disposed: ownership passes to the caller, who can hand it back to
    /// ConnectToRenderSurface or dispose it.
    /// </summary>
    internal GLRenderSurface DisconnectFromRenderSurface()
    {
      if (this.m_pRenderSurface == null)
        return null;

      GLRenderSurface pRenderSurface = m_pRenderSurface;

      this.ClearGLResources();
      this.m_pRenderSurface = null;

      return pRenderSurface;
    }

    /// <summary>
    /// Takes ownership of pRenderSurface. A surface that is currently attached is cleared and
    /// disposed first. After that the device parameters, GL resources and default states are set up
    /// on the incoming surface's context.
    /// </summary>
    unsafe internal void ConnectToRenderSurface(GLRenderSurface pRenderSurface)
    {
      if (this.m_pRenderSurface == null)
        this.InitPrimitives();
      else
      {
        this.ClearGLResources();
        this.m_pRenderSurface.Dispose();
      }

      this.m_pRenderSurface = pRenderSurface;

      try
      {
        this.SelectContext(true);
        this.InitDeviceParams();
        this.CreateGLResources();
        this.SetDefaultGLStates();
      }
      finally
      {
        this.SelectContext(false);
      }
    }

    /// <summary>
    /// Lighting is switched off before OnRender, so a render has no lighting unless the override
    /// enables it. glFinish blocks until GL has executed every command, so the frame is complete
    /// when this returns.
    /// </summary>
    internal void InnerRender()
    {
      PrepareRender();
      this.m_bLightsEnabled = false;
      OnRender();
      NativeMethods.glFinish();
    }

    unsafe internal void CreateGLResources()
    {
      m_pTextureCollection.CreateGLResources();
      m_pFontCollection.CreateGLResources();
    }

    /// <summary>
    /// The image map is built on first use. For example, with caching on, a first click at (10, 20)
    /// renders the map and later clicks only look up pixels. With caching off, the map is disposed
    /// after each lookup.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe internal bool GetSelectedObject(int nX, int nY, GLEventSinkDescription pEventSinkDescription)
    {
      if (m_pImageMapState == null)
        m_pImageMapState = GetImageMapState();

      bool bResult = m_pImageMapState.GetEventSinkForPoint(nX, nY, pEventSinkDescription);

      if (!m_bCacheSelectionRendering)
      {
        // Delete the image map
        m_pImageMapState.Dispose();
        m_pImageMapState = null;
      }

      return bResult;
    }

    unsafe internal int GetMaxLightsCount()
    {
      return this.m_nMaxLightsCount;
    }

    unsafe internal int GetMaxTextureSize()
    {
      return this.m_nMaxTextureSize;
    }

    public static unsafe sbyte* m_sGLWindowClassName;
    private bool m_bCacheSelectionRendering;
    private bool m_bRenderLargeBitmapsOnPortions;
    private bool m_bMaxBitmapSizeEqualsScreen;
    private bool m_bEnableAntialiasing;
    private bool m_bEnableJittering;
    private int m_nJitteringSteps;
    private float m_fJitteringDeviation;

    private Graphics m_pCachedGraphics;
    private Brush m_pTextBrush;
    private GLInteractivityOperationsCollection m_pInteractivityOperations;

    private float m_fJitterOffsetX;
    private float m_fJitterOffsetY;

    private int m_nMaxTextureSize;
    private int m_nMaxLightsCount;

    private int m_nMaxBitmapHeight;
    private int m_nMaxBitmapWidth;

    private RectangleF m_CameraViewportMargin;
    /// <summary>
    /// Chooses what drawing produces: shaded output in rmImage, key colours in rmSelection, and
    /// black and white in rmMask. Most Activate methods and the colour setters branch on it.
    /// </summary>
    private GLRenderMode m_nRenderMode;
    unsafe private GLSelectContext* m_pSelectContext;
    private GLRenderSurface m_pRenderSurface;
    /// <summary>
    /// The cached selection image. It is dropped by Refresh, by disabling CacheSelectionRendering,
    /// and after each lookup when caching is off.
    /// </summary>
    private GLImageMapState m_pImageMapState;
    private IFormControlCallback m_pFormControlCallback;

    internal bool m_bLightsEnabled;
    /// <summary>
    /// Tracks whether GL_NORMAL_ARRAY is enabled; the Activate methods keep it in step with the GL
    /// state they set.
    /// </summary>
    internal bool m_bRenderNormals;

    internal bool m_bRenderLinesOnTwoStages;

    internal float m_fScale2DObjects;
    internal float m_fCoordinatesRatio;

    /// <summary>
    /// Vertex capacity passed to the vertex array's Init in the constructor.
    /// </summary>
    internal const int cVertexArraySize = 1024;

    /// <summary>
    /// The texture and mapper last bound in rmImage mode. SetTexture compares against them to skip
    /// redundant binds, and the line activators clear them after disabling texturing.
    /// </summary>
    unsafe internal GLTexture m_pCurrentTexture;
    unsafe internal GLTextureMapper m_pTextureMapper;

    unsafe internal GLTextureCollection m_pTextureCollection;
    unsafe internal GLFontCollection m_pFontCollection;

    unsafe internal GLVertexArray* m_pVertexArray;

    public GLBar Bar;
    public GLPyramid Pyramid;
    public GLInvertedPyramid InvertedPyramid;
    public GLIntersectedPyramid IntersectedPyramid;
    public GLCone Cone;
    public GLInvertedCone InvertedCone;
    public GLIntersectedCone IntersectedCone;
    public GLSphere Sphere;
    public GLCylinder Cylinder;
    public GLSmoothEdgeBar SmoothEdgeBar;
    public GLCutEdgeBar CutEdgeBar;
    public GLPie Pie;
    public GLSmoothEdgePie SmoothEdgePie;
    public GLTorusSegment TorusSegment;

    public GLQuad Quad;
    public GLTriangle Triangle;
    public GL2SidedQuad Quad2S;
    public GL2SidedTriangle Triangle2S;
    public GLSurfacePolygon SurfacePolygon;

    public GLLine Line;
    public GLPoint Point;
    public GLLineArray LineArray;
    public GLLineStrip LineStrip;

    public GLEllipse Ellipse;
    public GLRectangle Rectangle;
    public GLCutEdgeRect CutEdgeRect;
    public GLStar Star;
    public GLCross Cross;
    public GLDiagonalCross DiagonalCross;

    public GLEllipse2D Ellipse2D;
    public GLRectangle2D Rectangle2D;
    public GLCutEdgeRect2D CutEdgeRect2D;
    public GLSmoothEdgeRect2D SmoothEdgeRect2D;
    public GLDiamond2D Diamond2D;
    public GLTriangle2D Triangle2D;
    public GLInvertedTriangle2D InvertedTriangle2D;
  }
}
