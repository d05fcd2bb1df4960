namespace Xceed.Chart.GLCore
{
	/// <summary>
	/// The 8-bit values of a 3-bit colour component.
	/// </summary>
	public struct ThreeTo8Table
	{
		static readonly byte[] s_arrValues = { 0, 0x24, 0x49, 0x6d, 0x92, 0xb6, 0xdb, 0xff };
		public byte this[ int nIndex ] { get { return s_arrValues[ nIndex ]; } }
	}

	/// <summary>
	/// The 8-bit values of a 2-bit colour component.
	/// </summary>
	public struct TwoTo8Table
	{
		static readonly byte[] s_arrValues = { 0, 0x55, 0xaa, 0xff };
		public byte this[ int nIndex ] { get { return s_arrValues[ nIndex ]; } }
	}

	/// <summary>
	/// The 8-bit values of a 1-bit colour component.
	/// </summary>
	public struct OneTo8Table
	{
		static readonly byte[] s_arrValues = { 0, 0xff };
		public byte this[ int nIndex ] { get { return s_arrValues[ nIndex ]; } }
	}

	/// <summary>
	/// The palette indices that take the system colours of DefaultPalEntryTable; entry 0 keeps its
	/// own.
	/// </summary>
	public struct DefaultOverrideTable
	{
		static readonly int[] s_arrValues = { 0, 3, 24, 27, 64, 67, 88, 173, 181, 236, 247, 164, 91 };
		public int Length { get { return s_arrValues.Length; } }
		public int this[ int nIndex ] { get { return s_arrValues[ nIndex ]; } }
	}

	/// <summary>
	/// The static colours of the system palette (red, green, blue).
	/// </summary>
	public struct DefaultPalEntryTable
	{
		static readonly byte[,] s_arrValues = {
			{ 0, 0, 0 }, { 0x80, 0, 0 }, { 0, 0x80, 0 }, { 0x80, 0x80, 0 }, { 0, 0, 0x80 },
			{ 0x80, 0, 0x80 }, { 0, 0x80, 0x80 }, { 0xc0, 0xc0, 0xc0 }, { 192, 220, 192 },
			{ 166, 202, 240 }, { 255, 251, 240 }, { 160, 160, 164 }, { 0x80, 0x80, 0x80 } };
		public tagPALETTEENTRY this[ int nIndex ]
		{
			get
			{
				tagPALETTEENTRY entry = default( tagPALETTEENTRY );
				entry.peRed = s_arrValues[ nIndex, 0 ];
				entry.peGreen = s_arrValues[ nIndex, 1 ];
				entry.peBlue = s_arrValues[ nIndex, 2 ];
				return entry;
			}
		}
	}

	public partial class GLPaletteManager
	{
		/// <summary>
		/// A logical palette of 256 entries, 3 bits of red, 3 of green and 2 of blue, allocated
		/// with NativeMethods' new; with bOverrideDefaults the system colours take their fixed places.
		/// </summary>
		unsafe protected tagLOGPALETTE* GetStaticLogPallete( int bOverrideDefaults )
		{
			tagLOGPALETTE* pPal = ( tagLOGPALETTE* )NativeMethods.@new( ( uint )( 4 + 256 * sizeof( tagPALETTEENTRY ) ) );
			pPal->palVersion = 0x300;
			pPal->palNumEntries = 256;
			InitPalEntries( pPal );
			if( bOverrideDefaults != 0 )
			{
				for( int i = 1; i < m_defaultOverride.Length; i++ )
					( &pPal->palPalEntry )[ m_defaultOverride[ i ] ] = m_defaultPalEntry[ i ];
			}
			return pPal;
		}

		/// <summary>
		/// The 8-bit value of the nBits bits of nIndex that start at bit nShift.
		/// </summary>
		protected static byte ComponentFromIndex( int nIndex, int nBits, int nShift )
		{
			int nValue = nIndex >> nShift;
			switch( nBits )
			{
				case 1: return m_oneto8[ nValue & 1 ];
				case 2: return m_twoto8[ nValue & 3 ];
				case 3: return m_threeto8[ nValue & 7 ];
				default: return 0;
			}
		}
	}
}
