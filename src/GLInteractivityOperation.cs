/*
 * Base for mouse interactivity operations: each mouse handler returns false and
 * GetRequiresObjectSink says no sink is needed, so subclasses override only what they use. It
 * keeps an active flag, the device it acts on and a parent back-pointer; the last two are not
 * serialized and come back null, to be set again through Device and UpdateBackpointers or
 * SetParent.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Xceed.Chart.Utilities;


namespace Xceed.Chart.GLCore
{
  [ClassInterface(ClassInterfaceType.AutoDual),
    Serializable]
  public class GLInteractivityOperation:IDisposable, ICloneable, IRebindable
	{
    #region Constructor and Destructor

    public GLInteractivityOperation()
    {
      m_bActive = true;
      m_pDevice = null;
    }

    public virtual void Dispose()
    {
    }

    #endregion


    #region ICloneable Members

    /// <summary>
    /// MemberwiseClone is shallow: the clone shares the same device and parent objects and copies
    /// the active flag.
    /// </summary>
    public virtual object Clone()
    {
      return this.MemberwiseClone();
    }

    #endregion


    #region IRebindable Member

    /// <summary>
    /// Re-attaches the parent after deserialization; same effect as SetParent.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual void UpdateBackpointers(Xceed.Chart.Utilities.IRebindableParent parent)
    {
      m_pParent = parent;
    }
    #endregion


    #region Methods

    /// <summary>
    /// Drops the parent reference; GetParent then returns null until it is set again.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual void ClearBackpointers()
    {
      m_pParent = null;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual void CreateNonSerializedObjects()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual Xceed.Chart.Utilities.IRebindableParent GetParent()
    {
      return m_pParent;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public virtual void SetParent(Xceed.Chart.Utilities.IRebindableParent parent)
    {
      m_pParent = parent;
    }
    #endregion


    #region Properties

    [Category("General"),
    Description("When set to false the operation is not performed.")]
    public bool Active
    {
      get
      {
        return m_bActive;
      }
      set
      {
        m_bActive = value;
      }
    }

    internal GLDevice Device
    {
      get
      {
        return m_pDevice;
      }
      set
      {
        m_pDevice = value;
      }
    }
    #endregion


    #region Other

    virtual internal void SetOperationTargetProvider(IFormControlCallback pFormCallback)
    {
    }

    /// <summary>
    /// Handlers get the description found under the pointer, which may be null, and may set
    /// pRelayToParent; these defaults change neither and report false.
    /// </summary>
    unsafe virtual internal bool OnMouseDown(MouseEventArgs e, GLEventSinkDescription pEventSinkDescription, ref bool pRelayToParent)
    {
      return false;
    }

    unsafe virtual internal bool OnMouseUp(MouseEventArgs e, GLEventSinkDescription pEventSinkDescription, ref bool pRelayToParent)
    {
      return false;
    }

    unsafe virtual internal bool OnMouseMove(MouseEventArgs e, GLEventSinkDescription pEventSinkDescription, ref bool pRelayToParent)
    {
      return false;
    }

    unsafe virtual internal bool OnMouseWheel(MouseEventArgs e, GLEventSinkDescription pEventSinkDescription, ref bool pRelayToParent)
    {
      return false;
    }

    unsafe virtual internal bool OnMouseLeave(EventArgs e, ref bool pRelayToParent)
    {
      return false;
    }

    unsafe virtual internal bool OnMouseEnter(EventArgs e, ref bool pRelayToParent)
    {
      return false;
    }

    unsafe virtual internal bool OnMouseHover(EventArgs e, ref bool pRelayToParent)
    {
      return false;
    }

    virtual internal bool GetRequiresObjectSink(MouseAction nMouseAction)
    {
      // By default, no Interactivity objects need an ObjectSink
      return false;
    }

    #endregion


    #region Protected Data Members
    /// <summary>
    /// Starts true and, unlike the device and parent, is serialized.
    /// </summary>
    protected bool m_bActive;
    [NonSerialized]
    protected GLDevice m_pDevice;
    [NonSerialized]
    protected IRebindableParent m_pParent;
    #endregion
  }
}
