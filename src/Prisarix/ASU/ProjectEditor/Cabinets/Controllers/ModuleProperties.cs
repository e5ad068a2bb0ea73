/*
 * Backs the property grid for a controller module, reading every value live from the module, its
 * row or its host controller. Each setter forwards the edit to the project model's cabinet-device
 * or device-link services. The editor dialogs warn the user when a position or device change is
 * refused. The Host Port list maps the host layout's ports for the module's catalog device to the
 * host's port labels, and the setter maps a chosen label back to a port through the same labels.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.Reflection;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.ASU.Db.Wiring.Drop;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Cabinets.Controllers;

/// <summary>Editable properties of a controller module in the cabinet tree -
/// its position, its port on the host controller, and its catalog
/// device.</summary>
public sealed class ModuleProperties : ICatalogDevicePicker
{
    private readonly AsuProjectModel _model;
    private readonly ProjectModule _module;
    /// <summary>
    /// The module's host controller; its layout supplies the candidate ports and its PortLabel
    /// gives the text both shown in the list and matched on set.
    /// </summary>
    private readonly ProjectController _host;
    private readonly IEditorDialogs _dialogs;

    public ModuleProperties(
        AsuProjectModel model,
        ProjectModule module,
        ProjectController host,
        IEditorDialogs dialogs)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(module);
        Guard.ThrowIf.Argument.IsNull(host);
        Guard.ThrowIf.Argument.IsNull(dialogs);
        _model = model;
        _module = module;
        _host = host;
        _dialogs = dialogs;
    }

    [PropertyOrder(1)]
    [Property(Text = PlatformLocalizationDictionary.НомерМодуля)]
    public string Position
    {
        get { return _module.Row.Position; }
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            // A false result from SetDevicePosition means the position was not applied; the user
            // is warned with the attempted value and no exception is raised.
            if (!_model.CabinetDevices.SetDevicePosition(_module.Row, value))
            {
                _dialogs.WarnNameRefused(
                    value,
                    AsuProjectEditorLocalizationDictionary.ПозицияЗанята);
            }
        }
    }

    [PropertyOrder(2)]
    [Property(
        Text = AsuProjectEditorLocalizationDictionary.ПортКонтроллера,
        TypeConverter = typeof(ModuleHostPortConverter))]
    public string HostPort
    {
        get
        {
            // A detached module shows a fixed localized text in place of HostPortLabel.
            return _module.IsDetached
                ? AsuDbLocalizationDictionary.ПортНевыбран.GetLocalizedString()
                : _module.HostPortLabel;
        }
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            // The chosen label is compared with the same PortLabel texts that HostPortChoices
            // offers. If two ports share a label, the first in Choices order wins. An unknown
            // label changes nothing and shows no warning.
            DbOpsTrainKitItem? port = Choices().FirstOrDefault(
                choice => _host.PortLabel(choice.TrainId) == value);
            if (port is not null)
            {
                _model.CabinetDevices.SetHostPort(_module.Row, port.TrainId);
            }
        }
    }

    /// <summary>The labels of the ports the host offers for the module's
    /// device.</summary>
    public ImmutableArray<string> HostPortChoices =>
        Choices().Select(port => _host.PortLabel(port.TrainId)).ToImmutableArray();

    [PropertyOrder(3)]
    [Property(
        Text = PlatformLocalizationDictionary.Прибор,
        EditorType = typeof(CatalogDeviceEditor),
        TypeConverter = typeof(CatalogDeviceConverter))]
    public IDbObject Device
    {
        get { return _module.Row.CatalogObject; }
        set
        {
            // A null value is ignored. The replacement runs inside _model.Attempt, and only a
            // false result shows the warning, formatted with the module's position as its
            // argument.
            if (value is not null &&
                !_model.Attempt(() => _model.DeviceLinks
                    .ReplaceDevice(_module.Row, value)))
            {
                _dialogs.ShowWarning(string.Format(
                    AsuProjectEditorLocalizationDictionary.НеУдалосьСменитьПрибор
                        .GetLocalizedString(),
                    _module.Row.Position));
            }
        }
    }

    [PropertyOrder(4)]
    [Property(
        Text = AsuDbLocalizationDictionary.Контроллер,
        ReadOnly = true)]
    public string Controller =>
        ControllerDisplayExtensions.Title(_host.Row);

    [PropertyOrder(5)]
    [Property(
        Text = AsuProjectEditorLocalizationDictionary.Портов,
        ReadOnly = true)]
    public int Capacity => _module.Fill.Capacity;

    [PropertyOrder(6)]
    [Property(
        Text = AsuProjectEditorLocalizationDictionary.Сигналов,
        ReadOnly = true)]
    public int SignalCount => _module.Signals.Length;

    /// <summary>
    /// Capacity and Free both come from the module's fill, while SignalCount counts the module's
    /// signals directly; Free is not computed here as Capacity minus SignalCount.
    /// </summary>
    [PropertyOrder(7)]
    [Property(
        Text = AsuProjectEditorLocalizationDictionary.Свободно,
        ReadOnly = true)]
    public int Free => _module.Fill.Free;

    [PropertyOrder(8)]
    [Property(
        Text = AsuProjectEditorLocalizationDictionary.ПоТипам,
        ReadOnly = true)]
    public string ByType => _module.Fill.Summary();

    [PropertyOrder(99)]
    [Property(Text = PlatformLocalizationDictionary.ВСпецификации)]
    public bool InSpecification
    {
        // The row stores exclusion and the grid shows inclusion, so the getter negates the stored
        // flag, while the setter passes the shown value straight to SetInSpecification.
        get { return !_module.Row.ExcludedFromSpecification; }
        set { _model.CabinetDevices.SetInSpecification(_module.Row, value); }
    }

    [PropertyOrder(100)]
    [Property(Text = PlatformLocalizationDictionary.Маркировать)]
    public bool IsMarkedByMask
    {
        get { return _module.Row.IsByMask(); }
        set { _model.CabinetDevices.SetMarkedByMask(_module.Row, value); }
    }

    /// <summary>The designer's dialog over the device catalog.</summary>
    public IDbObject? PickDevice() =>
        _dialogs.PickRecord(_module.Row.CatalogTables(), Device);

    /// <summary>
    /// With no catalog device there are no ports to offer, so HostPortChoices is empty and the
    /// HostPort setter finds no match; otherwise the host layout picks the ports for this device
    /// and module row.
    /// </summary>
    private ImmutableArray<DbOpsTrainKitItem> Choices()
    {
        DbOpsDevice? device = _module.Row.CatalogDevice;
        return device is null
            ? ImmutableArray<DbOpsTrainKitItem>.Empty
            : _host.Layout.PortsFor(device, _module.Row);
    }
}
