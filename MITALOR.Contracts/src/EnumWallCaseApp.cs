namespace MITALOR.Contracts.Helpers
{
    /// <summary>
    /// Wall cases of the reports: the application case, plus 3 when fastener 1 is not a coupler
    /// and plus 6 for the second of two couplers.
    /// </summary>
    public enum EnumWallCaseApp
    {
        b1P1toP7 = 0,
        b2P1toP6 = 1,
        b2P4toP7 = 2,
        b3P2to5 = 3,
        b4P3P4 = 4,
        b5P3P4_90deg = 5,
        b6P2to5_90deg = 6,
        b7P4toP7 = 7,
        b8P4to7_90deg = 8,
    }
}
