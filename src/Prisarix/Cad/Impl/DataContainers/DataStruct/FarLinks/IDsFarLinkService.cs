using Prisarix.Acad;
using Prisarix.Cad.DataContainers;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.FarLinks
{
    /// <summary>
    /// Keeps the far links of a data structure: links to objects on other sheets stand for them by
    /// a link object on the structure's own sheet.
    /// </summary>
    public interface IDsFarLinkService
    {
        /// <summary>
        /// The far link for the referenced object, created when there is none yet.
        /// </summary>
        GlobalId GetFarLink(GlobalId refId, IDsData data);

        /// <summary>
        /// The referenced object behind a far link (or a local reference); empty when it is gone.
        /// </summary>
        GlobalId GetRefObjectId(GlobalId farId, IDsData data);

        void UpdateExistingFarLinks(IDsData data);

        void ConvertReferenceIds(IDsData data);
    }
}
