/*
 * Each mouse event has a forwarding method suffixed FCC and a matching Requires query. Hover,
 * enter and leave take plain EventArgs, while the others get MouseEventArgs with position and
 * button data. Besides input, implementers supply the camera and receive view-change and
 * render-to-bitmap-change notices. Every member is hidden from editor browsing.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Xceed.Chart.GLCore {
	/// <summary>
	/// Internal interface used by GLDevice to access a render surface.
	/// </summary>
	public interface IFormControlCallback {

		[EditorBrowsable( EditorBrowsableState.Never )]
		void OnMouseDownFCC( MouseEventArgs pMouseEventArgs );

		[EditorBrowsable( EditorBrowsableState.Never )]
		void OnMouseMoveFCC( MouseEventArgs pMouseEventArgs );

		[EditorBrowsable( EditorBrowsableState.Never )]
		void OnMouseUpFCC( MouseEventArgs pMouseEventArgs );

		[EditorBrowsable( EditorBrowsableState.Never )]
		void OnMouseWheelFCC( MouseEventArgs pMouseEventArgs );

		[EditorBrowsable( EditorBrowsableState.Never )]
		void OnMouseHoverFCC( EventArgs pEventArgs );

		[EditorBrowsable( EditorBrowsableState.Never )]
		void OnMouseEnterFCC( EventArgs pEventArgs );

		[EditorBrowsable( EditorBrowsableState.Never )]
		void OnMouseLeaveFCC( EventArgs pEventArgs );


		/// <summary>
		/// Marshalled as a one-byte bool, the same attribute used on every Requires query.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		[return: MarshalAs( UnmanagedType.U1 )]
		bool RequiresMouseDown();

		[EditorBrowsable( EditorBrowsableState.Never )]
		[return: MarshalAs( UnmanagedType.U1 )]
		bool RequiresMouseMove();

		[EditorBrowsable( EditorBrowsableState.Never )]
		[return: MarshalAs( UnmanagedType.U1 )]
		bool RequiresMouseUp();

		[EditorBrowsable( EditorBrowsableState.Never )]
		[return: MarshalAs( UnmanagedType.U1 )]
		bool RequiresMouseWheel();

		[EditorBrowsable( EditorBrowsableState.Never )]
		[return: MarshalAs( UnmanagedType.U1 )]
		bool RequiresMouseHover();

		[EditorBrowsable( EditorBrowsableState.Never )]
		[return: MarshalAs( UnmanagedType.U1 )]
		bool RequiresMouseEnter();

		[EditorBrowsable( EditorBrowsableState.Never )]
		[return: MarshalAs( UnmanagedType.U1 )]
		bool RequiresMouseLeave();


		[EditorBrowsable( EditorBrowsableState.Never )]
		GLCamera GetCamera();


		/// <summary>
		/// A notification only: no data is passed, so the implementer reads the new state itself.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		void OnViewChange();


		/// <summary>
		/// Also a bare notification, raised for render-to-bitmap changes instead of view changes.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		void OnRenderToBitmapChanged();

	}

}
