/*
 * Supplies the territory drop-down for RoomProperties.Territory by copying the properties'
 * TerritoryChoices into a new list on each call.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Guard;
using Prisarix.Studio;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>Перечень территорий помещения</summary>
public sealed class RoomTerritoryConverter : ValueListConverter<RoomProperties, string>
{
    /// <inheritdoc />
    protected override List<string> GetValues(RoomProperties properties)
    {
        ThrowIf.Argument.IsNull(properties);
        return properties.TerritoryChoices.ToList();
    }
}
