namespace MITALOR.Contracts
{
    /// <summary>
    /// Edge taken by the shear reinforcement (IReinforcementInShearSteelFailure.Edge): 1 = edge C1,
    /// 2 = edge C3, 4 = edge C4, 8 = edge C2, 0 = none. The report names them by direction.
    /// </summary>
    public enum EPrecastEdgeNames
    {
        NoDistance = 0,
        PosX_NegZ = 1,
        NegX_NegZ = 2,
        NegZ = 4,
        PosZ = 8,
    }

    /// <summary>
    /// The same edges of IReinforcementInShearSteelFailure.Edge, named by the minimum distance that
    /// the result page checks.
    /// </summary>
    public enum MinDistance
    {
        None = 0,
        WidthCmin1 = 1,
        WidthCmin2 = 2,
        HeightCmin1 = 4,
        HeightCmin2 = 8,
    }
}
