namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// How an insulation of the catalogue is made.
    /// </summary>
    public enum InsulationType
    {
        /// <summary>Cut to size from sheet or roll; fits any pipe.</summary>
        Sheet = 0,

        /// <summary>A serial shell made for one nominal diameter of pipe.</summary>
        SerialInsulation = 1
    }
}
