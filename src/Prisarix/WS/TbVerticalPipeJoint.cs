using Prisarix.Acad;
using Prisarix.Piping.Common.Ifaces;

namespace Prisarix.WS
{
    /// <summary>
    /// The joint of a riser with one thread of the horizontal piping net: the vertical parts,
    /// fixtures and linkups built for that thread hang under it, and <see cref="SystemId"/> names
    /// the water system whose layer they are drawn on.
    /// </summary>
    [UgoType((int)Prisarix.Piping.Common.TbDevices.VerticalPipeJoint, Version = Version, IsVisibleInUgoEditor = false)]
    public class TbVerticalPipeJoint : VerticalStructObjectJoint, ITbVerticalPipeJoint
    {
        public new const int Version = 1;

        public TbVerticalPipeJoint(IAcadNet net) : base(net)
        {
        }

        /// <summary>The name of the joint's water system, read from the id on each call.</summary>
        public string SystemPrp => CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystemNameById(SystemId);
    }
}
