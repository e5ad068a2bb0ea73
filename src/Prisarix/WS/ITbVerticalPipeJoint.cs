using Prisarix.Acad;

namespace Prisarix.WS
{
    public interface ITbVerticalPipeJoint : INetObject
    {
        /// <summary>
        /// System the joint belongs to.
        /// </summary>
        int SystemId { get; set; }

        /// <summary>
        /// The objects hanging under the joint (vertical parts, consumers, fixtures).
        /// </summary>
        ObservableCollectionAcadObject ContentList { get; }
    }
}
