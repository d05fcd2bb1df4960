/*
 * Holds what a hit test finds: the event sink under a point and the ID within it; 0 and null until
 * filled.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


namespace Xceed.Chart.GLCore
{
  [ClassInterface(ClassInterfaceType.AutoDual)]
	public class GLEventSinkDescription
	{
		#region constructors
		public GLEventSinkDescription()
		{
			ID=0;
			ObjectEventSink=null;
		}
		#endregion
		
		#region		Public datamembers
		
		public int ID;
		public IObjectEventSink ObjectEventSink;
		
		#endregion
	}
}
