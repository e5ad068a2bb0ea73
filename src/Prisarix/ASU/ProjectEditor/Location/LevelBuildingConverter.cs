using System.Collections.Generic;
using Prisarix.Studio;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Список выбора здания для свойства <see cref="LevelProperties.Building"/>:
/// строится из <see cref="LevelProperties.BuildingChoices"/>.
/// </summary>
public sealed class LevelBuildingConverter : ValueListConverter<LevelProperties, string>
{
    protected override List<string> GetValues(LevelProperties properties)
    {
        Guard.ThrowIf.Argument.IsNull(properties, nameof(properties));
        // The list is copied so the grid gets its own mutable list; the first entry is always the
        // "no building" text.
        return [.. properties.BuildingChoices];
    }
}
