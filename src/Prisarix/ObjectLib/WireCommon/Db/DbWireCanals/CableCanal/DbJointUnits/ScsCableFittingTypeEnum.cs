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
        Triplex = 10,
        Transition,
        Cork,
        CableCork,
        Coupler,
        LeftTurn,
        RightTurn,
        LeftVerticalTurn,
        RightVerticalTurn,
        Malp,

        // The angle kinds under the auto-linker's names: it sets a fitting's kind from the angle (ScsAngleType's
        // GetFittingType gives INSIDE_ANGLE, OUTSIDE_ANGLE, PLAIN_ANGLE) and finds the fitting's catalogue item by
        // InsideAngle, OutsideAngle and Bend (a flat angle).
        InsideAngle = INSIDE_ANGLE,
        OutsideAngle = OUTSIDE_ANGLE,
        Bend = PLAIN_ANGLE
    }
}
