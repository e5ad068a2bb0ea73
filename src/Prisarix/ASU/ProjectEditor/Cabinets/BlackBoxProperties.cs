/*
 * Exposes a BlackBox's waiting count, needs summary and count of devices without connections as
 * read-only properties for a property display, in the order given by PropertyOrder. Each getter
 * reads the box again on every access, so nothing is cached, and the constructor rejects a null
 * box.
 */
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Signals;
using Prisarix.Reflection;
using static Prisarix.ASU.ProjectEditor.Localization.AsuProjectEditorLocalizationDictionary;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>Read-only in every field.</summary>
public sealed class BlackBoxProperties
{
    private readonly BlackBox _box;

    public BlackBoxProperties(BlackBox box)
    {
        Guard.ThrowIf.Argument.IsNull(box);
        _box = box;
    }

    [property: PropertyOrder(0)]
    [property: Property(Text = НеПодключено, ReadOnly = true)]
    public int WaitingCount => _box.Waiting.Length;

    [property: PropertyOrder(1)]
    [property: Property(Text = Потребность, ReadOnly = true)]
    public string Need => _box.Needs.Summary();

    [property: PropertyOrder(2)]
    [property: Property(Text = ПриборовБезПодключений, ReadOnly = true)]
    public int DevicesWithoutConnections => _box.DevicesWithoutConnections;
}
