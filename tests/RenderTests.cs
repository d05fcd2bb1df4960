using System.Drawing;
using Xceed.Chart.GLCore;
using Xunit;

public class RenderTests
{
	static readonly Size Size = new Size( 64, 48 );

	[Fact]
	public void RenderToBitmapFillsTheBackgroundColour()
	{
		Bitmap bitmap = RenderTestDevice.Render( Size, d => d.Background( Color.FromArgb( 255, 0, 0 ) ) );
		Assert.Equal( Color.FromArgb( 255, 0, 0 ), bitmap.GetPixel( 0, 0 ) );
		Assert.Equal( Color.FromArgb( 255, 0, 0 ), bitmap.GetPixel( 63, 47 ) );
	}
}
