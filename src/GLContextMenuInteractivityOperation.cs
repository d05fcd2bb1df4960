/*
 * An interactivity operation whose only addition, OnMouseAction, handles nothing and returns
 * false; everything else comes from GLInteractivityOperation.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace Xceed.Chart.GLCore
{
  [ClassInterface(ClassInterfaceType.AutoDual),
    Serializable]
	public class GLContextMenuInteractivityOperation:GLInteractivityOperation
	{
		#region constructors
	
		public GLContextMenuInteractivityOperation()
		{
		}
		#endregion 

		#region Methods
		unsafe virtual internal bool OnMouseAction(MouseEventArgs pMouseEventInfo, GLEventSinkDescription pEventSinkDescription, bool* pRelayToParent)
		{
			return false;
		}
		#endregion 
	}
}
