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

	static Bitmap RenderQuad( GLProjectionType projection, System.Action<RenderTestDevice> setup = null )
	{
		return RenderTestDevice.Render( Size, d => { d.Background( Color.Black ); d.FillQuad( Color.Lime, -25, -25, 25, 25 ); },
			d => { d.Camera.Projection = projection; if( setup != null ) setup( d ); } );
	}

	[Fact]
	public void QuadInPerspectiveSpansHalfTheHeightAtTheTarget()
	{
		Bitmap bitmap = RenderQuad( GLProjectionType.Perspective );
		Assert.Equal( Color.Lime.ToArgb(), bitmap.GetPixel( 32, 24 ).ToArgb() );
		Assert.Equal( new Rectangle( 20, 12, 24, 24 ), RenderTestDevice.Extent( bitmap ) );
	}

	[Fact]
	public void QuadInOrthogonalProjectionSpansHalfTheHeight()
	{
		Bitmap bitmap = RenderQuad( GLProjectionType.Orthogonal );
		Assert.Equal( new Rectangle( 20, 12, 24, 24 ), RenderTestDevice.Extent( bitmap ) );
	}
}
