/*
 * Wraps a GDI+ Bitmap for texture work. It can turn the image gray in place, copy its pixels into
 * a caller's byte buffer as packed RGB or RGBA (or as one colour with alpha taken from the image),
 * and make a resized or reformatted copy. Each pixel routine locks the bitmap, walks raw memory
 * with a byte pointer and unlocks before returning. GLBitmap is a struct, so copies share one
 * Bitmap but not the field: SetBitmap on a copy leaves the others on the old image.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Xceed.Chart.GLCore
{
  internal struct GLBitmap
  {
    public GLBitmap(Bitmap pBitmap)
    {
      m_pBitmap = pBitmap;
    }


    public Bitmap GetBitmap()
    {
      return m_pBitmap;
    }

    public void SetBitmap(Bitmap pBitmap)
    {
      m_pBitmap = pBitmap;
    }
    /// <summary>
    /// Locks as 24-bit, where a pixel lies in memory as blue, green, red, and sets all three to
    /// their plain average; e.g. B=30, G=60, R=90 gives 180/3 = 60. The sum is done in int, so even
    /// 765 cannot wrap.
    /// </summary>
    unsafe public void ConvertToGrayScale()
    {
      Rectangle rRect = new Rectangle(0, 0, m_pBitmap.Width, m_pBitmap.Height);
      BitmapData pBitmapData = m_pBitmap.LockBits(rRect, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
      byte* pTextureData;

      byte byGray;
      int nColIndex, nRowIndex = 0;
      while (nRowIndex < m_pBitmap.Height)
      {
        // Each row starts a stride after the last, past any padding.
        pTextureData = (byte*)pBitmapData.Scan0 + nRowIndex * pBitmapData.Stride;
        nColIndex = 0;
        while (nColIndex < m_pBitmap.Width)
        {
          // BMP image data are stored: Blue, Green, Red

          byte byBlue = *pTextureData++;					// get original blue values
          byte byGreen = *pTextureData++;				// get original green values
          byGray = (byte)((byBlue + *pTextureData + byGreen) / 3);        // get select intensity 


          *pTextureData-- = byGray;							// mask red data to select intensity
          *pTextureData-- = byGray;							// mask green data to select intensity
          *pTextureData++ = byGray;							// mask blue data to select intensity
          // After the three writes the pointer is back on green, so two more bytes reach the next
          // pixel's blue.
          pTextureData += 2;                                 // advance pTextureData pointer

          ++nColIndex;

        }	// while column

        ++nRowIndex;

      }	// while row
      m_pBitmap.UnlockBits(pBitmapData);
    }

    /// <summary>
    /// pImage must hold Width*Height*4 bytes when the format has alpha, else Width*Height*3; memory
    /// order blue, green, red (alpha) becomes red, green, blue (alpha). An empty bitmap writes
    /// nothing.
    /// </summary>
    unsafe public void FillTexture(byte* pImage)
    {
      Rectangle re = new Rectangle(0, 0, m_pBitmap.Width, m_pBitmap.Height);
      BitmapData bmpdata;

      if (Image.IsAlphaPixelFormat(m_pBitmap.PixelFormat))
      {
        int nSize = m_pBitmap.Height * m_pBitmap.Width * 4;
        bmpdata = m_pBitmap.LockBits(re, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
        byte* pData = (byte*)bmpdata.Scan0;

        if (nSize > 0)
        {
          // nSize is four bytes per pixel, so this is the pixel count: 10 pixels give (40-1)>>2 =
          // 9, plus 1. 32-bit rows carry no padding, so no stride step is taken.
          uint i = ((uint)(nSize - 1) >> 2) + 1;
          do
          {
            *pImage++ = *(pData + 2);
            *pImage++ = *(pData + 1);
            *pImage++ = *(pData + 0);
            *pImage++ = *(pData + 3);
            pData += 4;
          }
          while (--i > 0);
        }
      }
      else
      {
        int nSize = m_pBitmap.Height * m_pBitmap.Width * 3;
        bmpdata = m_pBitmap.LockBits(re, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
        byte* pData = (byte*)bmpdata.Scan0;
        if (nSize > 0)
        {
          // i counts pixels down; after k pixels i-1 is total-k, a multiple of Width exactly at a
          // row end. With Width 3 and Height 2 the skip fires after pixels 3 and 6.
          uint i = ((uint)(nSize - 1) / (3)) + 1;
          do
          {
            *pImage++ = *(pData + 2);
            *pImage++ = *(pData + 1);
            *pImage++ = *(pData + 0);
            pData += 3;
            // At a row's end, skip the padding up to the next stride.
            if ((i - 1) % (uint)m_pBitmap.Width == 0)
              pData += bmpdata.Stride - m_pBitmap.Width * 3;
          }
          while (--i > 0);
        }
      }

      m_pBitmap.UnlockBits(bmpdata);
    }

    /// <summary>
    /// Writes the fixed colour as red, green, blue and takes alpha from each source pixel's first
    /// byte, its blue in 32-bit memory order; bInvert uses 255 minus it, so 200 gives 55. After
    /// ConvertToGrayScale that byte is the intensity.
    /// </summary>
    unsafe public void FillGrayScaleTextureWithAlpha(byte* pImage, Color rgbColor, bool bInvert)
    {
      Rectangle re = new Rectangle(0, 0, m_pBitmap.Width, m_pBitmap.Height);
      int nSize = m_pBitmap.Height * m_pBitmap.Width * 4;
      BitmapData bmpdata = m_pBitmap.LockBits(re, ImageLockMode.ReadOnly, PixelFormat.Format32bppRgb);
      byte* pData = (byte*)bmpdata.Scan0;

      int nRed = rgbColor.R;
      int nGreen = rgbColor.G;
      int nBlue = rgbColor.B;

      if (bInvert == false)
      {
        if (nSize > 0)
        {
          uint i = ((uint)(nSize - 1) >> 2) + 1;
          do
          {
            byte byData = *pData;
            *pImage++ = (byte)nRed;
            *pImage++ = (byte)nGreen;
            *pImage++ = (byte)nBlue;
            *pImage++ = byData;
            pData += 4;
          }
          while (--i > 0);
        }
      }
      else
      {
        if (nSize > 0)
        {
          uint i = ((uint)(nSize - 1) >> 2) + 1;
          byte byNRed = (byte)nRed;
          byte byNGreen = (byte)nGreen;
          byte byNBlue = (byte)nBlue;
          do
          {
            byte byData = *pData;
            *pImage++ = byNRed;
            *pImage++ = byNGreen;
            *pImage++ = byNBlue;
            *pImage++ = (byte)(255 - byData);
            pData += 4;
          }
          while (--i > 0);
        }
      }

      m_pBitmap.UnlockBits(bmpdata);
    }

    /// <summary>
    /// When format and size already match, returns the wrapped bitmap with *pbRecreated false;
    /// otherwise draws it scaled into a new bitmap, sets the flag true and returns that, leaving
    /// the field unchanged, so the caller knows it holds a separate Bitmap.
    /// </summary>
    unsafe public Bitmap ConvertBitmap(PixelFormat nNewPixelFormat, ref Size szDimensions, InterpolationMode nInterpolationMode, bool* pbRecreated)
    {
      if (m_pBitmap.PixelFormat != nNewPixelFormat ||
         m_pBitmap.Width != szDimensions.Width ||
         m_pBitmap.Height != szDimensions.Height)
      {
        Bitmap pBitmap = new Bitmap(szDimensions.Width, szDimensions.Height, nNewPixelFormat);

        Graphics pGraph = Graphics.FromImage(pBitmap);
        pGraph.InterpolationMode = nInterpolationMode;
        pGraph.DrawImage(m_pBitmap, 0, 0, szDimensions.Width, szDimensions.Height);
        pGraph.Dispose();

        *pbRecreated = true;

        return pBitmap;
      }
      else
      {
        *pbRecreated = false;
        return m_pBitmap;
      }
    }


    private Bitmap m_pBitmap;
  }
}     // namespace Xceed.Chart.GLCore
