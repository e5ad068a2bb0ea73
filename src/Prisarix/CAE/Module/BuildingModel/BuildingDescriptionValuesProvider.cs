/*
 * Returns the descriptions held by the injected descriptions cache, copied into a new list on each
 * call in the order the cache enumerates them.
 */
using System.Collections.Generic;
using Prisarix.Acad.BuildingModel;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel;

public sealed class BuildingDescriptionValuesProvider : ValueListConverterNonExclusive<object, string>
{
    private readonly IBuildingDescriptionsCache _buildingDescriptions = CwPlatform.ResolveNotNull<IBuildingDescriptionsCache>();

    protected override List<string> GetValues(object objects) => [.. _buildingDescriptions.Cache];
}
