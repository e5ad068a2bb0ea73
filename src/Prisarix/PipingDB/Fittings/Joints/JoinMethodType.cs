namespace Prisarix.PipingDB.Fittings.Joints
{
    /// <summary>
    /// How the pipes of a joint are joined.
    /// </summary>
    public enum JoinMethodType
    {
        /// <summary>No joint is made.</summary>
        None = 0,

        /// <summary>A detachable joint: the joint keeps no record of its own.</summary>
        Detachable = 1,

        /// <summary>Joined by the joint's fitting (elbow, tee, cross ...).</summary>
        Join = 2,

        /// <summary>A pipe inserted into another (a tie-in) without a fitting.</summary>
        InsertJoin = 3,

        /// <summary>Joined through a piece of tube, with gaps left for the fitting element.</summary>
        JoinByTube = 4,

        /// <summary>Joined by the muff of the base tube; no separate catalogue item is used.</summary>
        BaseMuff = 5,

        /// <summary>Welded.</summary>
        Welding = 6,

        /// <summary>Welded, under the name the angle joint checks with.</summary>
        WELDING = Welding
    }
}
