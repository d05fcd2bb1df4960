/*
 * Holds edge flags and an edge percentage for an axis-parallel bar.
 */
namespace Xceed.Chart.GLCore;

public class GLEdgeBar : GLAxisParallelPrimitive
{
	public bool m_bHasTopEdge;

	public bool m_bHasBottomEdge;

	protected int m_nEdgePercent;

	public int EdgePercent
	{
		get
		{
			return this.m_nEdgePercent;
		}
		set
		{
			// Clamps the value to 0 through 50: -5 stores 0 and 70 stores 50.
			if (value < 0)
			{
				value = 0;
			}
			else if (value > 50)
			{
				value = 50;
			}
			this.m_nEdgePercent = value;
		}
	}
}
