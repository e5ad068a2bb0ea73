using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Studio;

namespace Prisarix.ASU.ProjectEditor.Nodes;

/// <summary>
/// Конвертер списка выбора шкафа комплекса и устройства: значения берутся из
/// <see cref="INodeCabinetProperties.CabinetChoices"/>.
/// </summary>
public sealed class NodeCabinetConverter : ValueListConverter<INodeCabinetProperties, string>
{
    /// <summary>
    /// The list is rebuilt on every call from CabinetChoices, so cabinets added since are included.
    /// </summary>
    protected override List<string> GetValues(INodeCabinetProperties properties)
    {
        ArgumentNullException.ThrowIfNull(properties);
        // A fresh List is returned each time, so callers may change it without touching the
        // source.
        return properties.CabinetChoices.ToList();
    }
}
