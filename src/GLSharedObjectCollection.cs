/*
 * Holds GLSharedObject instances for one device and drives their life cycle. ClearGLResources and
 * CreateGLResources release and rebuild each item's GL side while keeping the items.
 * DisposeUnreferencedObjects drops the items whose reference count is zero, and Clear or Dispose
 * disposes every item and empties the list.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Xceed.Chart.GLCore
{
	/// <summary>
	/// Summary description for GLSharedObjectCollection.
	/// </summary>
	[ClassInterface( ClassInterfaceType.AutoDual )]
	public class GLSharedObjectCollection : ArrayList, IDisposable
	{
		protected GLDevice	m_pDevice;

		public GLSharedObjectCollection( GLDevice pDevice )
		{
			m_pDevice = pDevice;
		}
		//------------------------------------------------------
		virtual public void DisposeUnreferencedObjects()
		{
			for( int i = 0; i < Count; i++ )
			{
				GLSharedObject pSharedObject = this[ i ] as GLSharedObject;

				if( pSharedObject.ReferenceCount == 0 )
				{
					pSharedObject.ClearGLResources();
					pSharedObject.Dispose();
					// The post-decrement makes the loop revisit index i, which now holds the item
					// that followed the removed one.
					RemoveAt( i-- );
				}
			}
		}
		//------------------------------------------------------
		virtual public void Dispose()
		{
			System.GC.SuppressFinalize( this );
			// Clear here is the override below, so disposing the collection disposes each item.
			Clear();
		}
		//------------------------------------------------------
		override public void Clear()
		{
			for( int i = 0; i < Count; i++ )
				( this[ i ] as GLSharedObject ).Dispose();
			base.Clear();
		}
		//------------------------------------------------------
		public void ClearGLResources()
		{
			for( int i = 0; i < Count; i++ )
				( this[ i ] as GLSharedObject ).ClearGLResources();
		}
		//------------------------------------------------------
		public void CreateGLResources()
		{
			for( int i = 0; i < Count; i++ )
				( this[ i ] as GLSharedObject ).CreateGLResources();
		}
	}
}
