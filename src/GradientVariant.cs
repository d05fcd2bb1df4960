namespace Xceed.Chart.GLCore
{
    /// <summary>
    /// Enumerates the different gradient variants.
    /// <remarks>
    /// Not all gradient styles make use of the variants.
    /// </remarks>
    /// </summary>
    public enum GradientVariant
    {
        /// <summary>
        /// First variation of this GradientStyle.
        /// </summary>
        Variant1,
        /// <summary>
        /// Second variation of this GradientStyle.
        /// </summary>
        Variant2,
        /// <summary>
        /// Third variation of this GradientStyle.
        /// </summary>
        Variant3,
        /// <summary>
        /// Fourth variation of this GradientStyle.
        /// </summary>
        Variant4,
    }
}
