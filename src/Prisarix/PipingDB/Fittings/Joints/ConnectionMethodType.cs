namespace Prisarix.PipingDB.Fittings.Joints
{
    /// <summary>
    /// How a fixture stands in its joint: on the open end of one pipe, or between two pipes.
    /// </summary>
    public enum ConnectionMethodType
    {
        /// <summary>On the open end of a single pipe.</summary>
        Openned = 0,

        /// <summary>Between two pipes.</summary>
        Angle = 1
    }
}
