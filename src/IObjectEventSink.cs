/*
 * Each per-object member takes an integer ID, so one sink can answer differently for each ID it
 * owns. Mouse handlers also receive the surface callback that raised the event. The remaining
 * members report cursor, tooltip, link and map-area data; GetUniqueNumber alone takes no ID.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Xceed.Chart.GLCore {
	/// <summary>
	/// Internal interface used by GLDevice to access a chart primitive.
	/// </summary>
	public interface IObjectEventSink {

		[EditorBrowsable( EditorBrowsableState.Never )]
		void OnMouseDown( IFormControlCallback pFormControlCallback, MouseEventArgs pMouseEventArgs, int nID );

		[EditorBrowsable( EditorBrowsableState.Never )]
		void OnMouseMove( IFormControlCallback pFormControlCallback, MouseEventArgs pMouseEventArgs, int nID );

		[EditorBrowsable( EditorBrowsableState.Never )]
		void OnMouseUp( IFormControlCallback pFormControlCallback, MouseEventArgs pMouseEventArgs, int nID );

		[EditorBrowsable( EditorBrowsableState.Never )]
		void OnMouseWheel( IFormControlCallback pFormControlCallback, MouseEventArgs pMouseEventArgs, int nID );


		[EditorBrowsable( EditorBrowsableState.Never )]
		[return: MarshalAs( UnmanagedType.U1 )]
		bool GetChangeCursor( int nID );

		[EditorBrowsable( EditorBrowsableState.Never )]
		int GetCursorType( int nID );

		[EditorBrowsable( EditorBrowsableState.Never )]
		[return: MarshalAs( UnmanagedType.U1 )]
		bool GetOpenInNewWindow( int nID );

		/// <summary>
		/// The tooltip operation calls this on every mouse move; returning null shows no tooltip,
		/// and the ToolTip is reset only when the value changes.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		string GetTooltipText( int nID );

		[EditorBrowsable( EditorBrowsableState.Never )]
		string GetURL( int nID );


		[EditorBrowsable( EditorBrowsableState.Never )]
		Cursor GetCursor( int nID );


		[EditorBrowsable( EditorBrowsableState.Never )]
		string GetServerEventDescription( int nID );

		[EditorBrowsable( EditorBrowsableState.Never )]
		string GetCustomMapAreaAttributes( int nID );

		/// <summary>
		/// Takes no ID, so the value describes the sink as a whole rather than one item.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		int GetUniqueNumber();


	}

}
