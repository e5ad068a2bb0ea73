using Prisarix.Acad;
using Prisarix.Piping.Common.Localization;

namespace Prisarix.Piping.Common.Pipes
{
    /// <summary>
    ///     Узел трубопровода: a joint of a piping net where runs meet or end and where devices
    ///     (collector outlets, fixtures) connect to them.
    /// </summary>
    [UgoType(6007, Text = PipingCommonLocalizationDictionary.УзелТрубопровода, Version = Version, IsVisibleInUgoEditor = false)]
    public sealed class TbJoint : AcadJoint
    {
        public new const int Version = 1;

        public TbJoint(IAcadNet net) : base(net)
        {
        }
    }
}
