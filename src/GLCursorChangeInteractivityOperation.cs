/*
 * Captures the mouse on the render surface when the pointer enters and releases it when it leaves,
 * and on each move sets the cursor that the sink under the pointer asks for. It asks for an object
 * sink on every mouse action so moves arrive with a description. Each handler returns false and
 * leaves the relay flag untouched.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Xceed.Chart.GLCore
{
  [ClassInterface(ClassInterfaceType.AutoDual),
    Serializable]
    public class GLCursorChangeInteractivityOperation: GLInteractivityOperation
  {
    #region Constructor and destructor

    public GLCursorChangeInteractivityOperation()
      : base()
    {
      m_bMouseCaptured = false;
    }
    #endregion


    #region GLInteractivityOperation Members Overrides

    unsafe override internal bool OnMouseLeave(EventArgs e, ref bool pRelayToParent)
    {
      // The flag keeps capture and release paired, so repeated leave or enter events do nothing.
      if (m_bMouseCaptured == true)
      {
        m_pDevice.RenderSurface.ReleaseMouseCapture();
        m_bMouseCaptured = false;
      }

      return false;
    }

    unsafe override internal bool OnMouseEnter(EventArgs e, ref bool pRelayToParent)
    {
      if (m_bMouseCaptured == false)
      {
        m_pDevice.RenderSurface.CaptureMouse();
        m_bMouseCaptured = true;
      }
      return false;
    }

    unsafe override internal bool OnMouseMove(MouseEventArgs e, GLEventSinkDescription pEventSinkDescription, ref bool pRelayToParent)
    {
      if (pEventSinkDescription != null)
      {
        m_pDevice.RenderSurface.SetCursor(pEventSinkDescription.ObjectEventSink.GetCursor(pEventSinkDescription.ID));
      }

      return false;
    }

    override internal bool GetRequiresObjectSink(MouseAction nMouseAction)
    {
      // We need an Object Sink for every mouse message
      return true;
    }
    #endregion

    #region Protected Data Members

    [NonSerialized]
    protected bool m_bMouseCaptured;
    #endregion
  }
}
