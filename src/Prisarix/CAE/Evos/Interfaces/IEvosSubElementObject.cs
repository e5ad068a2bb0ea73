using Prisarix.Data;

namespace Prisarix.CAE.Evos.Interfaces
{
    /// <summary>
    /// Properties object of a sub-element of a plan object: the sub-element is published as an
    /// instance of its own database object, told apart from the other sub-elements of the same
    /// plan object by its sub-id.
    /// </summary>
    public interface IEvosSubElementObject
    {
        /// <summary>
        /// Database object of the sub-element; null or a non-positive id means nothing to publish.
        /// </summary>
        IDbObject RefToDb { get; }

        /// <summary>
        /// Number of the sub-element within its plan object.
        /// </summary>
        int SubId { get; }
    }
}
