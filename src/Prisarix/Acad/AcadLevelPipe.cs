namespace Prisarix.Acad
{
    /// <summary>
    /// A point at which an object meets a vertical structure: the height, the object there (a
    /// horizontal trace, a device or the consumer; none for a fixed end), the thread of the
    /// structure it belongs to, and how the structure ends at it.
    /// </summary>
    public sealed class AcadLevelPipe
    {
        /// <summary>
        /// Height of the point.
        /// </summary>
        public double Level { get; set; }

        /// <summary>
        /// The object at this height; null for a fixed end of the stand.
        /// </summary>
        public IAcadMasterSlaveObject Pipe { get; set; }

        /// <summary>
        /// Thread of the vertical structure the object belongs to.
        /// </summary>
        public string ThreadId { get; set; }

        /// <summary>
        /// UP or DOWN for a fixed end of the stand (a cork); MIDLE otherwise.
        /// </summary>
        public AcadJointType JointType { get; set; } = AcadJointType.MIDLE;

        /// <summary>
        /// True for the upper end of a device that spans a height range.
        /// </summary>
        public bool IsUpperObjectJoint { get; set; }

        public override string ToString() => Level + " " + Pipe;
    }
}
