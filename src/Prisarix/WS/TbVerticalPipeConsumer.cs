using Prisarix.Acad;
using Prisarix.Piping.Common.Equipment;

namespace Prisarix.WS
{
    /// <summary>
    /// The consumer of a riser: the point where an object of the piping net (a boiler's input or
    /// output, a device on the riser) takes its connection from the vertical structure.
    /// </summary>
    [UgoType((int)Prisarix.Piping.Common.TbDevices.VerticalPipeConsumer, Version = Version, IsVisibleInUgoEditor = false)]
    public class TbVerticalPipeConsumer : VerticalStructConsumer, ITbVerticalPipeConsumer
    {
        public new const int Version = 1;

        public TbVerticalPipeConsumer(IAcadNet net) : base(net)
        {
        }

        /// <summary>
        /// True when the consumer is bound to a database device of its own; the property grid shows
        /// the device's fields only then. A plain riser consumer is.
        /// </summary>
        public virtual bool IsDbIdProvider => true;
    }
}
