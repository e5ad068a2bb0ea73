using System;
using Prisarix.Acad.NetBuilder;

namespace Prisarix.Acad
{
    /// <summary>
    /// The joint of a vertical trace with one thread of the horizontal net: the vertical structure
    /// built for that thread (its joints, segments and linkups) is kept inside it.
    /// </summary>
    [UgoType(152, Version = Version)]
    public class VerticalStructObjectJoint : VsDataObject, IVerticalStructObjectJoint
    {
        public new const int Version = 3;

        public VerticalStructObjectJoint(IAcadNet net) : base(net)
        {
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
        }

        public override Enum Image => Images.VS_Joint;

        /// <summary>
        /// The system of the thread the joint stands for.
        /// </summary>
        [UgoProperty]
        public int SystemId { get; set; }

        /// <summary>
        /// The thread of the horizontal net the joint stands for.
        /// </summary>
        [UgoProperty]
        public string ThreadId { get; set; } = string.Empty;

        /// <summary>
        /// Binds the joint to the thread whose structure has been built.
        /// </summary>
        public virtual void SetThreadId(string threadId)
        {
            ThreadId = threadId ?? string.Empty;
        }

        public override string ToString()
        {
            // A joint without a thread shows its title alone.
            return string.IsNullOrEmpty(ThreadId) ? TitleName : $"{TitleName} [ {ThreadId} ]";
        }
    }
}
