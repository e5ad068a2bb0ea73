/*
 * Pairs a CDS family description with the repository family description it is matched to. The id
 * is fixed when the object is built, and the map counts as mapped only after Map has been given a
 * description.
 */
using Eldeza.Api.Model.Cds;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Prisarix.Common.Guard;

namespace Eldeza.Cds.Core.Mapping;

internal sealed class FamilyDescriptionMap
{
    private IFamilyDescription? _familyDescription;

    public FamilyDescriptionMap(ICdsFamilyDescription cdsFamilyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(cdsFamilyDescription, nameof(cdsFamilyDescription));

        CdsFamilyDescription = cdsFamilyDescription;

        // The id is derived once from the CDS description's own id turned into a Guid, so it can
        // be used before any repository description has been matched.
        Id = new FamilyFacadeId(cdsFamilyDescription.Id.ToGuid());
    }

    public ICdsFamilyDescription CdsFamilyDescription { get; }

    public bool IsMapped => _familyDescription is not null;

    public FamilyFacadeId Id { get; }

    /// <summary>
    /// A later call replaces the earlier description. Null is rejected, so IsMapped cannot go back
    /// to false through this method.
    /// </summary>
    public void Map(IFamilyDescription familyDescription)
    {
        Guard.ThrowIf.Argument.IsNull(familyDescription, nameof(familyDescription));

        _familyDescription = familyDescription;
    }
}
