/*
 * Property-grid object for a node instance edited as a single device. Each property reads from the
 * node, and writes go through the model's Nodes or NodeParts services. Refused renames and failed
 * device swaps are reported through the dialogs rather than thrown. Cabinet editing goes through
 * one NodeCabinet helper built in the constructor, which also supplies the list of cabinet
 * choices. The same object serves as picker for catalog devices and assembly units, opening
 * record-pick dialogs.
 */
using System.ComponentModel;
using System.Collections.Immutable;
using Prisarix.ASU.ProjectEditor.Cables;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Equipment;
using Prisarix.ASU.Core.ProjectModel.Kinds;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Nodes;

/// <summary>
/// Свойства прибора без узла — <see cref="DbAsuNodeInstance"/>.
/// </summary>
public sealed class StandaloneDeviceProperties : ICatalogDevicePicker, IAssemblyUnitPicker,
    IInstalledFieldDevice, INodeCabinetProperties
{
    /// <summary>
    /// _cabinet is built once from the same model, node and dialogs, so Cabinet and CabinetChoices
    /// share its state for as long as this object lives.
    /// </summary>
    private readonly AsuProjectModel _model;
    private readonly DbAsuNodeInstance _node;
    private readonly IEditorDialogs _dialogs;
    private readonly NodeCabinet _cabinet;

    /// <summary>
    /// All three arguments are required; the NodeCabinet is built only after they pass the null
    /// checks.
    /// </summary>
    public StandaloneDeviceProperties(AsuProjectModel model,
        DbAsuNodeInstance node, ICableDialogs dialogs)
    {
        Guard.ThrowIf.Argument.IsNull(model, nameof(model));
        Guard.ThrowIf.Argument.IsNull(node, nameof(node));
        Guard.ThrowIf.Argument.IsNull(dialogs, nameof(dialogs));

        _model = model;
        _node = node;
        _dialogs = dialogs;
        _cabinet = NodeCabinet.ForDevice(model, node, dialogs);
    }

    /// <summary>
    /// Reading returns the node's instance name. A null name is rejected with an exception. If
    /// RenameNode returns false, the user is warned with the attempted name, and the getter goes on
    /// reporting whatever name the model left on the node.
    /// </summary>
    [PropertyOrder(1)]
    [Property(Text = PlatformLocalizationDictionary.Имя, Category = PlatformLocalizationDictionary.Main)]
    public string Position
    {
        get => _node.InstanceName;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            if (!_model.Nodes.RenameNode(_node, value))
            {
                _dialogs.WarnNameRefused(value,
                    AsuProjectEditorLocalizationDictionary.ИмяЗанято);
            }
        }
    }

    /// <summary>
    /// Setting null is ignored: no replacement and no warning. A non-null device is swapped inside
    /// _model.Attempt. When that returns false, the warning message is formatted with the node's
    /// instance name.
    /// </summary>
    [PropertyOrder(2)]
    [Property(Text = PlatformLocalizationDictionary.Модель, Category = PlatformLocalizationDictionary.Main,
        EditorType = typeof(CatalogDeviceEditor), TypeConverter = typeof(CatalogDeviceConverter))]
    public IDbObject? Device
    {
        get => _node.CatalogObject;
        set
        {
            if (value != null && !_model.Attempt(() => _model.Nodes.ReplaceDevice(_node, value)))
            {
                _dialogs.ShowWarning(string.Format(
                    AsuProjectEditorLocalizationDictionary.НеУдалосьСменитьПрибор.GetLocalizedString(),
                    _node.InstanceName));
            }
        }
    }

    /// <summary>
    /// Empty string for a node with no element; otherwise the element's full number from the
    /// systems service.
    /// </summary>
    [PropertyOrder(3)]
    [Property(Text = AsuDbLocalizationDictionary.Элемент, Category = PlatformLocalizationDictionary.Main,
        ReadOnly = true)]
    public string Element => _node.Element == null ? string.Empty : _model.Systems.FullNumber(_node.Element);
    
    /// <summary>
    /// Shown or hidden by the DeviceCabinetShown filter. A new value is handed to
    /// NodeCabinet.MoveTo, and the offered values come from CabinetChoices.
    /// </summary>
    [PropertyOrder(4)]
    [DynamicPropertyFilter(typeof(DeviceCabinetShown))]
    [Property(Text = AsuDbLocalizationDictionary.Шкаф,
        Category = PlatformLocalizationDictionary.Main,
        TypeConverter = typeof(NodeCabinetConverter))]
    public string Cabinet
    {
        get => _cabinet.Position;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));

            _cabinet.MoveTo(value);
        }
    }

    public ImmutableArray<string> CabinetChoices => _cabinet.Choices;

    [PropertyOrder(99)]
    [Property(Text = PlatformLocalizationDictionary.ВместеСВыгрузкойСпецификаций, Category = PlatformLocalizationDictionary.Main)]
    public bool InSpecification
    {
        // Inverts the stored flag, so true means the node is not excluded from the specification.
        get => !_node.ExcludedFromSpecification;
        set => _model.Nodes.SetInSpecification(_node, value);
    }

    [PropertyOrder(100)]
    [Property(Text = PlatformLocalizationDictionary.МаркированаМаской, Category = PlatformLocalizationDictionary.Main)]
    public bool IsMarkedByMask
    {
        // Read through StoredMarks but written through the model's Nodes service, so both must
        // agree on where the mark lives.
        get => StoredMarks.IsByMask(_node);
        set => _model.Nodes.SetMarkedByMask(_node, value);
    }

    [PropertyOrder(200)]
    [Property(Text = AsuDbLocalizationDictionary.Установка,
        Category = AsuDbLocalizationDictionary.Макромоделирование)]
    public AsuDeviceInstallation Installation
    {
        // Reads the node's own unit directly. Writes go through EditFieldDevice with a callback
        // that sets the unit's Installation.
        get => _node.OwnUnit.Installation;
        set => _model.Nodes.EditFieldDevice(_node, unit => unit.Installation = value);
    }

    [PropertyOrder(201)]
    [DynamicPropertyFilter(typeof(EmbeddedPartShown))]
    [Property(Text = AsuDbLocalizationDictionary.Встроенное_устройство,
        Category = AsuDbLocalizationDictionary.Макромоделирование,
        EditorType = typeof(AssemblyUnitEditor),
        TypeConverter = typeof(AssemblyUnitConverter),
        HasResetMenuItem = true)]
    public IDbObject? EmbeddedPart
    {
        // OwnUnit is cast to DbAsuNodeTemplateUnit, so a unit of any other type throws
        // InvalidCastException on read. The reset menu item reaches the setter, which passes the
        // value to SetPart unchanged, null included.
        get => _model.NodeParts.PartOf(_node, (DbAsuNodeTemplateUnit)_node.OwnUnit, FieldDevicePartKind.Embedded);
        set => _model.NodeParts.SetPart(_node, FieldDevicePartKind.Embedded, value);
    }

    [PropertyOrder(202)]
    [DynamicPropertyFilter(typeof(MountingShown))]
    [Property(Text = AsuDbLocalizationDictionary.Крепление,
        Category = AsuDbLocalizationDictionary.Макромоделирование,
        EditorType = typeof(AssemblyUnitEditor),
        TypeConverter = typeof(AssemblyUnitConverter),
        HasResetMenuItem = true)]
    public IDbObject? Mounting
    {
        // Same path as EmbeddedPart, with the Mounting part kind and its own visibility filter.
        get => _model.NodeParts.PartOf(_node, (DbAsuNodeTemplateUnit)_node.OwnUnit, FieldDevicePartKind.Mounting);
        set => _model.NodeParts.SetPart(_node, FieldDevicePartKind.Mounting, value);
    }

    /// <inheritdoc />
    public IDbObject? PickAssemblyUnit(IDbObject? current) =>
        _dialogs.PickRecord([typeof(DbPrefabModelKit)], current);

    /// <inheritdoc />
    public IDbObject? PickDevice()
    {
        // Read through the Device property, so the pick starts from the node's current catalog
        // object.
        var current = Device;

        // With a current device, the choice is limited to that object's runtime type, so a device
        // can only be replaced by one of the same table. Without one, every table in
        // StandaloneDeviceKind.Tables is offered. The current device is passed on as the
        // preselected record.
        return _dialogs.PickRecord(current is not null
            ? [current.GetType()]
            : StandaloneDeviceKind.Tables, current);
    }
}
