namespace Prisarix.Heating.DbObjects
{
    /// <summary>
    /// Where the catalogue puts the stubs of a heating device.
    /// </summary>
    public enum ChokePositionStrategy
    {
        /// <summary>Side stubs at the upper and lower axes, top and bottom stubs at the left and right axes.</summary>
        Default = 0,

        /// <summary>Only the top and bottom stubs are placed; the side stubs stay at zero height.</summary>
        OptionalVertical = 1
    }
}
