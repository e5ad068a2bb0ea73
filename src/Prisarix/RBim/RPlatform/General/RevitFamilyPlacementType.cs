namespace Prisarix.RBim.RPlatform.General
{
    /// <summary>
    /// How instances of a family are placed, numbered as the host's placement type.
    /// </summary>
    public enum RevitFamilyPlacementType
    {
        Invalid = -1,
        OneLevelBased = 0,
        OneLevelBasedHosted = 1,
        TwoLevelsBased = 2,
        ViewBased = 3,
        WorkPlaneBased = 4,
        CurveBased = 5,
        CurveBasedDetail = 6,
        CurveDrivenStructural = 7,
        Adaptive = 8
    }
}
