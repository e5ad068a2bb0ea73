using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Controllers;

/// <summary>
/// У разъёма под прибором нет сигнала - есть только тип порта и марка кабеля, протянутого
/// через него. Сигнал приходит извне, и пока его нет, разъём пуст.
/// </summary>
public sealed class ControllerPortProperties : CableProperties
{
    private readonly ControllerPort _port;

    public ControllerPortProperties(ControllerPort port, CableFields cable)
    {
        Guard.ThrowIf.Argument.IsNull(port);

        _port = port;
        // Cable is not null-checked here, unlike port.
        Cable = cable;
    }

    [PropertyOrder(1)]
    [Reflection.Property(Text = AsuDbLocalizationDictionary.Порт, ReadOnly = true)]
    public string Port => _port.Label;

    [PropertyOrder(2)]
    [Reflection.Property(Text = ObjectLibOpsLocalizationDictionary.ДатчикТипДатчика, ReadOnly = true)]
    public string ConnectionType => _port.Type.DisplayTitle();

    /// <summary>
    /// Shows the port's next marking, not a marking stored on a signal. The port has no signal of
    /// its own.
    /// </summary>
    [PropertyOrder(3)]
    [Reflection.Property(Text = AsuProjectEditorLocalizationDictionary.Маркировка, ReadOnly = true)]
    public string Marking => _port.NextMarking;
}
