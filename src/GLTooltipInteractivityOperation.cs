using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Xceed.Chart.GLCore {
	/// <summary>
	/// Represents a user interaction on an object or on a form.
	/// </summary>
	[Serializable]
	[ClassInterface( ClassInterfaceType.AutoDual )]
	public class GLTooltipInteractivityOperation : GLInteractivityOperation {

		protected int m_nAutoPopDelay;
		protected int m_nInitialDelay;
		protected int m_nReshowDelay;

		/// <summary>
		/// Tooltip state is not serialized; after deserialization the ToolTip is null until
		/// InitTooltip runs again.
		/// </summary>
		[NonSerialized]
		protected string m_pTooltipText;
		[NonSerialized]
		protected string m_pOldTooltipText;
		[NonSerialized]
		protected ToolTip m_pTooltip;


		/// <summary>
		/// Disposing only releases the ToolTip; the delay settings stay and a later InitTooltip can
		/// rebuild it.
		/// </summary>
		public override void Dispose()
		{
			this.ClearTooltip();
		}


		public int AutoPopDelay
		{
			get { return m_nAutoPopDelay; }
			set { m_nAutoPopDelay = value; }
		}

		public int InitialDelay
		{
			get { return m_nInitialDelay; }
			set { m_nInitialDelay = value; }
		}

		public int ReshowDelay
		{
			get { return m_nReshowDelay; }
			set { m_nReshowDelay = value; }
		}


		/// <summary>
		/// Tooltips always need per-object events, whatever the mouse action.
		/// </summary>
		[return: MarshalAs( UnmanagedType.U1 )]
		internal override bool GetRequiresObjectSink( MouseAction nMouseAction )
		{
			return true;
		}

		/// <summary>
		/// Shows the tooltip text of the object under the mouse (none where there is no object) on
		/// the outer control; the ToolTip is set only when the text changes.
		/// </summary>
		internal override bool OnMouseMove( MouseEventArgs e, GLEventSinkDescription pEventSinkDescription, ref bool pRelayToParent )
		{
			InitTooltip();

			if( m_pTooltip != null )
			{
				m_pTooltipText = (pEventSinkDescription != null) ? pEventSinkDescription.ObjectEventSink.GetTooltipText( pEventSinkDescription.ID ) : null;

				if( m_pTooltipText != m_pOldTooltipText )
				{
					m_pTooltip.SetToolTip( m_pDevice.RenderSurface.OuterControl, m_pTooltipText );
					m_pOldTooltipText = m_pTooltipText;
				}
			}

			return false;
		}


		/// <summary>
		/// Does nothing while the device has no render surface; otherwise reuses one ToolTip and
		/// reapplies the current delays each call.
		/// </summary>
		protected void InitTooltip()
		{
			if( this.m_pDevice.RenderSurface != null )
			{
				if( m_pTooltip == null )
					m_pTooltip = new ToolTip();

				m_pTooltip.AutoPopDelay = m_nAutoPopDelay;
				m_pTooltip.InitialDelay = m_nInitialDelay;
				m_pTooltip.ReshowDelay = m_nReshowDelay;
				m_pTooltip.ShowAlways = false;
			}
		}


		/// <summary>
		/// Setting the field to null after Dispose lets InitTooltip create a fresh ToolTip and
		/// makes repeat calls harmless.
		/// </summary>
		protected void ClearTooltip()
		{
			if( m_pTooltip != null )
			{
				m_pTooltip.Dispose();
				m_pTooltip = null;
			}
		}

	}

}
