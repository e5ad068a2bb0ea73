namespace Prisarix.PipingDB.Valves
{
    /// <summary>
    /// The kind of a tap.
    /// </summary>
    public enum TapType
    {
        /// <summary>A shut-off tap, fully open or closed.</summary>
        Запорный = 0,

        /// <summary>A straight-through regulating tap, the kind a bypass takes.</summary>
        ПроходнойРегулирующий = 1
    }
}
