/*
 * Implemented by models carrying a version number and an identifier string.
 */
namespace Prisarix.RBimExchangerCommon.Interfaces
{
    public interface IVersionModel
    {
        int VersionId { get; set; }

        string ModelId { get; set; }
    }
}
