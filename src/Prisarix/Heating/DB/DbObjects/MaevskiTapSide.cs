namespace Prisarix.Heating.DB.DbObjects
{
    /// <summary>
    /// The side of a heating device that carries its air vent (Mayevsky tap). Where all stubs are on one
    /// side the tap goes to the other side, which the filling configuration calls obliqued for a device fed
    /// from the left and straight for one fed from the right.
    /// </summary>
    public enum MaevskiTapSide
    {
        /// <summary>On the left side.</summary>
        Left = 0,

        /// <summary>On the left side, at the top (the filling picture's name).</summary>
        LT = Left,

        /// <summary>On the left, for a device fed from the right.</summary>
        Straight = Left,

        /// <summary>On the right side.</summary>
        Right = 1,

        /// <summary>On the right, for a device fed from the left.</summary>
        Obliqued = Right
    }
}
