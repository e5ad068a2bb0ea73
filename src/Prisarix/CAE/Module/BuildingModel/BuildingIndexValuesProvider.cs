/*
 * Returns the building ids held by the injected ids cache, copied into a new list on each call.
 */
using System.Collections.Generic;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.CAE.Module.BuildingModel;

public sealed class BuildingIndexValuesProvider : ValueListConverterNonExclusive<object, int>
{
    private readonly IBuildingIdsCache _buildingIds = CwPlatform.ResolveNotNull<IBuildingIdsCache>();

    protected override List<int> GetValues(object objects) => [.. _buildingIds.Cache];
}
