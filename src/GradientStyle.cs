namespace Xceed.Chart.GLCore
{
    /// <summary>
    /// Enumerates the different gradient styles.
    /// </summary>
    public enum GradientStyle
    {
        /// <summary>
        /// Horizontal gradient towards the left.
        /// </summary>
        Horizontal,
        /// <summary>
        /// Vertical gradient towards the top.
        /// </summary>
        Vertical,
        /// <summary>
        /// Diagonal gradient that goes from the top left corner to the bottom right corner.
        /// </summary>
        DiagonalUp,
        /// <summary>
        /// Diagonal gradient that goes from the bottom left corner to the top right corner.
        /// </summary>
        DiagonalDown,
        /// <summary>
        /// GradientStyle that goes from a color to another, where the destination goes from a corner of the Rect.
        /// </summary>
        FromCorner,
        /// <summary>
        /// GradientStyle that goes from a color to another, where the destination goes from the center of the Rect.
        /// </summary>
        FromCenter,
    }
}
