namespace MITALOR.Windows.Controls
{
    /// <summary>
    /// Bits of IPrecastElement.Edges: an edge that bounds the element at its side.
    /// </summary>
    public static class glEdge
    {
        public const int Left = 1;    // C3
        public const int Right = 2;   // C1
        public const int Top = 4;     // C4
        public const int Bottom = 8;  // C2
    }

    /// <summary>
    /// Values of IPosition.ApplicationCase: 0 along the x axis, 1 along the y axis, 2 symmetric.
    /// </summary>
    public static class ApplicationCase
    {
        public const int Case_M = 0;
        public const int Case_M_FL = 1;
        public const int Case_M_FS = 2;
    }

    public static class enApplicationCase
    {
        public const int SingleDesign = ApplicationCase.Case_M;
    }
}
