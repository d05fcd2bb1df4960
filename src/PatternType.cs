namespace Xceed.Chart.GLCore
{
    /// <summary>
    /// Enumerates the different pattern types.
    /// </summary>
    public enum PatternType
    {
        /// <summary>
        /// 5% pattern.
        /// </summary>
        Percent5,
        /// <summary>
        /// 10% pattern.
        /// </summary>
        Percent10,
        /// <summary>
        /// 20% pattern.
        /// </summary>
        Percent20,
        /// <summary>
        /// 25% pattern.
        /// </summary>
        Percent25,
        /// <summary>
        /// 30% pattern.
        /// </summary>
        Percent30,
        /// <summary>
        /// 40% pattern.
        /// </summary>
        Percent40,
        /// <summary>
        /// 50% pattern.
        /// </summary>
        Percent50,
        /// <summary>
        /// 60% pattern.
        /// </summary>
        Percent60,
        /// <summary>
        /// 70% pattern.
        /// </summary>
        Percent70,
        /// <summary>
        /// 75% pattern.
        /// </summary>
        Percent75,
        /// <summary>
        /// 80% pattern.
        /// </summary>
        Percent80,
        /// <summary>
        /// 90% pattern.
        /// </summary>
        Percent90,
        /// <summary>
        /// Light Downward Diagonal pattern.
        /// </summary>
        LightDownwardDiagonal,
        /// <summary>
        /// Light Upward Diagonal pattern.
        /// </summary>
        LightUpwardDiagonal,
        /// <summary>
        /// Dark Downward Diagonal pattern.
        /// </summary>
        DarkDownwardDiagonal,
        /// <summary>
        /// Dark Upward Diagonal pattern.
        /// </summary>
        DarkUpwardDiagonal,
        /// <summary>
        /// Wide Downward Diagonal pattern.
        /// </summary>
        WideDownwardDiagonal,
        /// <summary>
        /// Wide Upward Diagonal pattern.
        /// </summary>
        WideUpwardDiagonal,
        /// <summary>
        /// Light Vertical Stripes pattern.
        /// </summary>
        LightVertical,
        /// <summary>
        /// Light Horizontal Stripes pattern.
        /// </summary>
        LightHorizontal,
        /// <summary>
        /// Narrow Vertical Stripes pattern.
        /// </summary>
        NarrowVertical,
        /// <summary>
        /// Narrow Horizontal Stripes pattern.
        /// </summary>
        NarrowHorizontal,
        /// <summary>
        /// Dark Vertical Stripes pattern.
        /// </summary>
        DarkVertical,
        /// <summary>
        /// Dark Horizontal Stripes pattern.
        /// </summary>
        DarkHorizontal,
        /// <summary>
        /// Dashed Downward Diagonal pattern.
        /// </summary>
        DashedDownwardDiagonal,
        /// <summary>
        /// Dashed Upward Diagonal pattern.
        /// </summary>
        DashedUpwardDiagonal,
        /// <summary>
        /// Dash Horizontal pattern.
        /// </summary>
        DashedHorizontal,
        /// <summary>
        /// Dashed Vertical pattern.
        /// </summary>
        DashedVertical,
        /// <summary>
        /// Small Confetti pattern.
        /// </summary>
        SmallConfetti,
        /// <summary>
        /// Large Confetti pattern.
        /// </summary>
        LargeConfetti,
        /// <summary>
        /// Zig Zag pattern.
        /// </summary>
        ZigZag,
        /// <summary>
        /// Wave pattern.
        /// </summary>
        Wave,
        /// <summary>
        /// Diagonal Brick pattern.
        /// </summary>
        DiagonalBrick,
        /// <summary>
        /// Horizontal Brick pattern.
        /// </summary>
        HorizontalBrick,
        /// <summary>
        /// Weave pattern.
        /// </summary>
        Weave,
        /// <summary>
        /// Plaid pattern.
        /// </summary>
        Plaid,
        /// <summary>
        /// Divot pattern.
        /// </summary>
        Divot,
        /// <summary>
        /// Dotted Grid pattern.
        /// </summary>
        DottedGrid,
        /// <summary>
        /// Dotted Diamond pattern.
        /// </summary>
        DottedDiamond,
        /// <summary>
        /// Shingle pattern.
        /// </summary>
        Shingle,
        /// <summary>
        /// Trellis pattern.
        /// </summary>
        Trellis,
        /// <summary>
        /// Sphere pattern.
        /// </summary>
        Sphere,
        /// <summary>
        /// Small Grid pattern.
        /// </summary>
        SmallGrid,
        /// <summary>
        /// Large Grid pattern.
        /// </summary>
        LargeGrid,
        /// <summary>
        /// Small Checker Board pattern.
        /// </summary>
        SmallCheckerBoard,
        /// <summary>
        /// Large Checker Board pattern.
        /// </summary>
        LargeCheckerBoard,
        /// <summary>
        /// Outlined Diamond pattern.
        /// </summary>
        OutlinedDiamond,
        /// <summary>
        /// Solid Diamond pattern.
        /// </summary>
        SolidDiamond,
    }
}
