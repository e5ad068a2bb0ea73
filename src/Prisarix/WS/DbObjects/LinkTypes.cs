namespace Prisarix.WS.DbObjects
{
    /// <summary>
    /// How a catalogue pipe is joined at a junction of a riser: a fixed kind of fitting, or one the
    /// junction selects by the number of pipes meeting there.
    /// </summary>
    public enum LinkTypes
    {
        /// <summary>The junction selects its fitting (elbow, tee, cross) by the pipes meeting there.</summary>
        AutoSelect = 0,

        /// <summary>Welded, without a separate fitting.</summary>
        Welding = 1,

        /// <summary>Threaded fittings.</summary>
        Thread = 2,

        /// <summary>Flanged fittings.</summary>
        Flange = 3,

        /// <summary>Press or socket fittings.</summary>
        Press = 4
    }
}
