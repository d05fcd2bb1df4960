using System;
using System.Drawing.Imaging;
using System.Collections;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Xceed.Chart.GLCore
{
  /// <summary>
  /// Holds the hit-test bitmap and the maps between object keys and colours.
  /// </summary>
  [ClassInterface(ClassInterfaceType.AutoDual)]
  public class GLImageMapState : IDisposable
	{
		/// <summary>
		/// The key is the sink and ID pair's index in the colour map plus one, so that key 0 (black,
		/// the clear colour of a scene without a background sink) stands for no object; a pair
		/// already added keeps its key.
		/// </summary>
		public uint AddEventSink( IObjectEventSink pSink, int nID )
		{
			int nUniqueNumber = pSink.GetUniqueNumber();
			long nUNAndID = GetKeyFromUniqueNumberAndID( nUniqueNumber, nID );

			if( m_pmapUNAndID2Color.ContainsKey( nUNAndID ) )
				return (uint)m_pmapUNAndID2Color[nUNAndID];

			uint nKey = (uint)m_pmapColor2UNAndID.Add( nUNAndID ) + 1;
			m_pmapUNAndID2Color[nUNAndID] = nKey;
			m_pmapUN2Object[nUniqueNumber] = pSink;
			return nKey;
		}

		/// <summary>
		/// Turns the pixel's colour back into the key (red bits 0-7, green 8-15, blue 16-23, as
		/// GLDevice.SetEventSink paints it). False when the point is off the bitmap or the colour
		/// is no key or key 0.
		/// </summary>
		public unsafe bool GetEventSinkForPoint( int nX, int nY, GLEventSinkDescription pDescription )
		{
			if( nX < 0 || nY < 0 || nX >= m_pBitmap.Width || nY >= m_pBitmap.Height )
				return false;

			Color color = m_pBitmap.GetPixel( nX, nY );
			int nKey = color.R | (color.G << 8) | (color.B << 16);

			if( nKey == 0 || nKey > m_pmapColor2UNAndID.Count )
				return false;

			int nUniqueNumber, nID;
			GetUniqueNumberAndIDFromKey( (long)m_pmapColor2UNAndID[nKey - 1], &nUniqueNumber, &nID );

			pDescription.ObjectEventSink = (IObjectEventSink)m_pmapUN2Object[nUniqueNumber];
			pDescription.ID = nID;
			return true;
		}

		#region constructors
		public GLImageMapState()
		{
			m_pBitmap = null;
			m_pmapUNAndID2Color = new System.Collections.SortedList ();
			m_pmapColor2UNAndID = new System.Collections.ArrayList ();
			m_pmapUN2Object = new System.Collections.SortedList ();
		}



		#endregion 


		#region Methods

		public virtual void Dispose ()
		{
			// Suppressed before clearing because there is no finalizer work left once state is
			// released.
			GC.SuppressFinalize(this);
			ClearState ();
		}


		public void Init (Size szDimensions)
		{
			m_pBitmap = new Bitmap (szDimensions.Width, szDimensions.Height,PixelFormat.Format24bppRgb);
		}

		public void Reset ()
		{
			m_pmapUNAndID2Color.Clear ();
			m_pmapColor2UNAndID.Clear ();
			m_pmapUN2Object.Clear ();

			// Counter restarts with the maps, but the bitmap is kept; ClearState also disposes it.
			m_nObjectCounter = 0;
		}

		public void ClearState ()
		{
			if (m_pBitmap != null)
			{
				m_pBitmap.Dispose ();
				m_pBitmap = null;
			}
			Reset ();
		}


		public int Count
		{
		  get
		  {
			return m_pmapColor2UNAndID.Count;
		  }
		}


		public int ObjectCounter
		{
		  get
		  {
			return m_nObjectCounter;
		  }
		}



		public Bitmap GetBitmap ()
		{
			return m_pBitmap;
		}




		internal void IncreaseObjectCounter ()
		{ 
			++m_nObjectCounter;
		}


		protected long GetKeyFromUniqueNumberAndID (int nUniqueNumber,int nID)
		{
			// Packs the unique number in the high 32 bits; (1, 5) gives 4294967301. A negative nID
			// borrows from the high part.
			return ((long)nUniqueNumber * 4294967296) + nID;
		}

		protected unsafe void GetUniqueNumberAndIDFromKey (long nKey, int* pnUniqueNumber, int* pnID)
		{
			*pnUniqueNumber = (int) (nKey >>32);
			*pnID = (int) nKey;
		}
		#endregion 


		#region Protected Data Members


		 protected System.Collections.SortedList	m_pmapUNAndID2Color;
		 protected System.Collections.ArrayList	m_pmapColor2UNAndID;
		 protected System.Collections.SortedList	m_pmapUN2Object;
		 protected int	  m_nObjectCounter;   
		 protected Bitmap	m_pBitmap;

		#endregion 
	}
}
