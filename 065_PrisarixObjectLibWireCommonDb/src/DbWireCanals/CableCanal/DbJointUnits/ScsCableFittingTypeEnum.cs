namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbJointUnits
{
    /// <summary>
    /// Kind of a cable canal (duct) fitting; OTHER for any fitting not listed.
    /// </summary>
    public enum ScsCableFittingTypeEnum
    {
        OTHER,
        INSIDE_ANGLE,
        OUTSIDE_ANGLE,
        PLAIN_ANGLE,
        CORK,
        JOINT,
        TRIPLE,
        InsideAngle,
        OutsideAngle,
        Bend,
        Triplex,
        Transition,
        Cork,
        CableCork,
        Coupler,
        LeftTurn,
        RightTurn,
        LeftVerticalTurn,
        RightVerticalTurn,
        Malp
    }
}
