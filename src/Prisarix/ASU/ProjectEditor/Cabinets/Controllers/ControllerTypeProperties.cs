/*
 * Shows one TypeFill as five read-only rows of a property grid: the connection type title, port
 * count, signal count, free count and how many nodes share the type. PropertyOrder fixes the row
 * order 1 to 5, and each attribute's Text gives the row label.
 */
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Signals;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Controllers;

/// <summary>Заполнение одного типа разъёмов комплекса: сколько их у него и сколько из них заняты.</summary>
public sealed class ControllerTypeProperties
{
    private readonly TypeFill _fill;

    /// <summary>
    /// A null fill is rejected here, so no getter has to check _fill.
    /// </summary>
    public ControllerTypeProperties(TypeFill fill)
    {
        Guard.ThrowIf.Argument.IsNull(fill);

        _fill = fill;
    }

    [PropertyOrder(1)]
    [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.ДатчикТипДатчика, ReadOnly = true)]
    public string ConnectionType => _fill.Signals.DisplayTitle();

    [PropertyOrder(2)]
    [Reflection.Property(Text = AsuProjectEditorLocalizationDictionary.Портов, ReadOnly = true)]
    public int Capacity => _fill.Capacity;

    /// <summary>
    /// Shows Used under the signals label; a fill with Used 3 and Capacity 12 shows 12 ports and 3
    /// signals.
    /// </summary>
    [PropertyOrder(3)]
    [Reflection.Property(Text = AsuProjectEditorLocalizationDictionary.Сигналов, ReadOnly = true)]
    public int SignalCount => _fill.Used;

    /// <summary>
    /// Takes Free from the fill as it is rather than working it out here from Capacity and Used.
    /// </summary>
    [PropertyOrder(4)]
    [Reflection.Property(Text = AsuProjectEditorLocalizationDictionary.Свободно, ReadOnly = true)]
    public int Free => _fill.Free;

    /// <summary>Сколько комплексов входит в этот тип.</summary>
    [PropertyOrder(5)]
    [Reflection.Property(Text = AsuProjectEditorLocalizationDictionary.Комплексов, ReadOnly = true)]
    public int NodeCount => _fill.Signals.Nodes.Length;
}
