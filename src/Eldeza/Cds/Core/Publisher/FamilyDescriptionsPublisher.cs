/*
 * Pairs each family description in the publish map with a repository description and creates the
 * ones that are missing. PublishFamilyDescriptions first matches map entries to existing
 * repository descriptions by facade id. It then creates a custom description for each entry still
 * unpaired, adding one repository property for each CDS property whose type the schema resolves.
 * Map marks an entry as paired, and IsMapped decides whether it is created.
 */
using System.Linq;
using Eldeza.Api.Model.Cds;
using Evos.Api.Model.Output;
using Evos.CommonValueObjects;
using Eldeza.Cds.Core.Mapping;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;

namespace Eldeza.Cds.Core.Publisher;

internal sealed class FamilyDescriptionsPublisher : IFamilyDescriptionsPublisher
{
    private readonly IResultOutput _resultOutput;
    private readonly IConcurrentTypeDefinitionSchema _concurrentTypeDefinitionSchema;

    public FamilyDescriptionsPublisher(IResultOutput resultOutput,
        IConcurrentTypeDefinitionSchema concurrentTypeDefinitionSchema)
    {
        Guard.ThrowIf.Argument.IsNull(resultOutput, nameof(resultOutput));
        Guard.ThrowIf.Argument.IsNull(concurrentTypeDefinitionSchema, nameof(concurrentTypeDefinitionSchema));

        _resultOutput = resultOutput;
        _concurrentTypeDefinitionSchema = concurrentTypeDefinitionSchema;
    }

    public void PublishFamilyDescriptions(RepositoryWriteAccess access, PublishModelMap publishModelMap)
    {
        // Pairing must come first because the loop below reads IsMapped, so an entry that an
        // existing description matches is not created a second time.
        MapFamilyDescriptions(access, publishModelMap);

        foreach(FamilyDescriptionMap familyDescriptionMap in publishModelMap.FamilyDescriptions.Values)
        {
            if(familyDescriptionMap.IsMapped == false)
            {
                CreateFamilyDescription(access, familyDescriptionMap);
            }
        }
    }

    private static void MapFamilyDescriptions(RepositoryWriteAccess access, PublishModelMap publishModelMap)
    {
        foreach(IFamilyDescription familyDescription in access.ReadAccess.FamilyDescriptions)
        {
            // Repository descriptions with no entry under their facade id are left untouched;
            // nothing is deleted here.
            if(publishModelMap.FamilyDescriptions.TryGetValue(familyDescription.FacadeId,
                   out FamilyDescriptionMap? familyDescriptionMap))
            {
                familyDescriptionMap.Map(familyDescription);
            }
        }
    }

    private void CreateFamilyDescription(RepositoryWriteAccess access, FamilyDescriptionMap familyDescriptionMap)
    {
        ICustomFamilyDescription familyDescription = access.NewCustomFamilyDescription(familyDescriptionMap.CdsFamilyDescription.Name, CustomOptionType.Unspecified);
        // The facade id is set to the entry's id, so a later MapFamilyDescriptions run finds this
        // description through TryGetValue and pairs it instead of creating another.
        familyDescription.FacadeId = familyDescriptionMap.Id;

        ITypeDefinition typeDefinition;
        foreach(ICdsPropertyDescription cdsPropertyDescription in familyDescriptionMap.CdsFamilyDescription.PropertyDescriptions.Values)
        {
            // The lookup is keyed by the CDS property's Type, and the resolved definition supplies
            // the repository type id for the new property.
            if(_concurrentTypeDefinitionSchema.TryGetTypeDefinition(cdsPropertyDescription.PropertyType,
                   out typeDefinition))
            {
                IRepositoryPropertyDescription repositoryPropertyDescription = familyDescription.AddPropertyDescription(new DataValueFieldId(cdsPropertyDescription.Id),
                    typeDefinition.TypeDefinitionId, cdsPropertyDescription.Name);

                repositoryPropertyDescription.Clarification = cdsPropertyDescription.Clarification;
                repositoryPropertyDescription.CategoryName = cdsPropertyDescription.CategoryName;
                // Only custom enum properties get valid values, and each raw value is wrapped in a
                // CustomEnumValue.
                if(cdsPropertyDescription.PropertyType == typeof(CustomEnumValue))
                {
                    repositoryPropertyDescription.RangeValidValues =
                        cdsPropertyDescription.RangeValidValues.Select(v => new CustomEnumValue(v))
                            .ToList();
                }
            }
            else
            {
                _resultOutput.ToOutput(
                    $"Unknown property type '{cdsPropertyDescription.PropertyType}' for property '{cdsPropertyDescription.Name}' in family '{familyDescriptionMap.CdsFamilyDescription.Name}'.",
                    OutputLevel.Error);
                // One unknown type stops the whole family: later properties are skipped and the
                // entry is not marked as mapped, although the description created above already
                // exists.
                return;
            }
        }

        // Reached only when every property type resolved; the read-only view becomes the entry's
        // mapped description.
        familyDescriptionMap.Map(familyDescription.AsReadOnly());
    }
}
