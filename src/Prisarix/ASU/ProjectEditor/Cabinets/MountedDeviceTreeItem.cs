using Prisarix.ASU.Arrangement;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
/// Позиция дерева проекта по устройству, установленному в шкаф.
/// Устройство может быть <see cref="StandaloneMountedTreeItem">конечным устройством, установленным в шкаф непосредственно</see>,
/// либо <see cref="NodeUnitMountedTreeItem">составной частью узла</see>.
/// </summary>
public abstract class MountedDeviceTreeItem : Item, IArrangedRow, ISignalRow, IControllerSourceRow
{
    /// <summary>
    /// Ключ родительской строки дерева проекта.
    /// </summary>
    private readonly TreeRowKey _parentKey;

    /// <summary>
    /// Текст устройства.
    /// </summary>
    private readonly string _text;

    /// <summary>
    /// Меню дерева проекта.
    /// </summary>
    private readonly CommandMenu _menu;

    /// <summary>
    /// Создание позиции по устройству, установленному в шкаф.
    /// </summary>
    /// <param name="mounted">Многократный элемент дерева проекта, установленный в эту позицию.</param>
    /// <param name="parentKey">Ключ родительской строки дерева проекта.</param>
    /// <param name="services">Службы строк проекта.</param>
    protected MountedDeviceTreeItem(MountedDevice mounted, TreeRowKey parentKey, RowServices services)
    {
        // Services are checked before use because the menu and text are read from them here; the
        // mounted device and parent key are stored as given.
        Guard.ThrowIf.Argument.IsNull(services);
        Mounted = mounted;
        _parentKey = parentKey;
        _menu = services.Menu;
        // The text is computed once at construction, so later changes to the tag masks or device
        // name are not shown until the row is rebuilt.
        _text = TextOf(mounted, services);
    }

    /// <summary>
    /// Установленное в шкаф <see cref="Mounted">устройство</see>.
    /// </summary>
    public MountedDevice Mounted { get; }

    /// <summary>
    /// Представление устройства в дереве проекта.
    /// </summary>
    public override string Text => _text;

    /// <summary>
    /// Цвет текста устройства в дереве проекта.
    /// </summary>
    public override CwColor TextColor => this.CabinetTextColor(base.TextColor);

    /// <summary>
    /// Ключ <see cref="CabinetRowKeys">устройства, установленного в шкаф</see>.
    /// </summary>
    public TreeRowKey Key => CabinetRowKeys.Of(Mounted);

    /// <summary>
    /// Ключ родительской строки дерева проекта.
    /// </summary>
    public TreeRowKey? ParentKey => _parentKey;

    /// <summary>
    /// Адрес устройства в сети.
    /// </summary>
    public ArrangedKey? Arranged => ArrangedKey.Of(Mounted.Node, Mounted.Unit);

    /// <summary>
    /// Текущая совокупность входов и выходов устройства.
    /// </summary>
    public ImmutableArray<DeviceConnection> Signals => Mounted.Node.Connections().Where(signal => signal.UnitIndex == Mounted.UnitIndex).ToImmutableArray();

    /// <summary>
    /// Текущая совокупность устройств узла, к которому относится строка.
    /// </summary>
    public ImmutableArray<NodeDevice> Devices => NodeDevices.Of(ImmutableArray.Create(Mounted.Node));

    /// <summary>
    /// <see cref="DbAsuNodeInstance">Устройство</see>, которое берётся в шкаф. <b>null</b> – в шкаф такое устройство не берётся.
    /// </summary>
    public virtual DbAsuNodeInstance? MountedToPlace => null;

    /// <summary>
    /// Создание <see cref="NodeDevice">устройства</see> <see cref="Mounted">установленного в шкаф элемента</see>.
    /// </summary>
    /// <param name="mounted"><see cref="MountedDevice">Элемент дерева проекта</see>, устанавливающий <see cref="NodeDevice">устройство</see> в позицию дерева проекта, из которого создаётся строка.</param>
    /// <param name="parentKey">Ключ родительской строки дерева проекта.</param>
    /// <param name="deviceRows">Создатель строк устройств узлов.</param>
    /// <param name="services">Службы строк проекта.</param>
    /// <returns>Позиция по объекту, установленному в шкаф.</returns>
    public static MountedDeviceTreeItem Of(MountedDevice mounted, TreeRowKey parentKey, NodeDeviceRowFactory deviceRows, CabinetRowServices services)
    {
        // Both factories are checked up front even though each branch uses only one of them.
        Guard.ThrowIf.Argument.IsNull(deviceRows);
        Guard.ThrowIf.Argument.IsNull(services);
        // Standalone nodes get a deletable row with cable dialogs; any other node is shown as a
        // unit of a node and gets the device row factory instead.
        return mounted.Node.IsStandalone ? new StandaloneMountedTreeItem(mounted, parentKey, services.Rows, services.CableDialogs) : new NodeUnitMountedTreeItem(mounted, parentKey, deviceRows, services.Rows);
    }

    /// <summary>
    /// Создание элементов меню выбранной строки дерева.
    /// </summary>
    /// <param name="isReadOnly">Значение, указывающее, что элемент дерева должен быть доступен только для чтения.</param>
    /// <returns>Совокупность элементов меню выбранной строки дерева.</returns>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        => _menu.Of(this, isReadOnly);

    /// <summary>
    /// Создание элементов меню выбранных строк дерева.
    /// </summary>
    /// <param name="isReadOnly">Значение, указывающее, что элементы дерева должны быть доступны только для чтения.</param>
    /// <param name="selectedObjects">Совокупность выбранных строк дерева.</param>
    /// <returns>Совокупность элементов меню выбранных строк дерева.</returns>
    public override IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
    {
        Guard.ThrowIf.Argument.IsNull(selectedObjects);
        return _menu.Of(selectedObjects.ToImmutableArray(), isReadOnly);
    }

    /// <summary>
    /// Создание модельных свойств элемента по объекту, установленному в шкаф.
    /// </summary>
    /// <returns>Совокупность описаний свойств.</returns>
    public abstract object CreateProperties();

    /// <summary>
    /// Текст устройства и его описания.
    /// </summary>
    /// <param name="mounted"><see cref="MountedDevice">Объект</see>, представление которого создаётся.</param>
    /// <param name="services">Службы строк проекта.</param>
    /// <returns>Представление устройства и его описания в дереве проекта.</returns>
    private static string TextOf(MountedDevice mounted, RowServices services)
        => mounted.TagBy(services.Model.Marking.Masks) + ' ' + (mounted.Device?.DbName ?? AsuProjectEditorLocalizationDictionary.ПриборНеНайден.GetLocalizedString());

    /// <inheritdoc/>
    DbAsuNodeInstance? IControllerSourceRow.NodeToPlace => null;

    /// <inheritdoc/>
    DbAsuCabinetDevice? IControllerSourceRow.DeviceToMove => null;

    /// <inheritdoc/>
    ImmutableArray<DeviceConnection> ISignalRow.SignalsToMove => ImmutableArray<DeviceConnection>.Empty;

    /// <inheritdoc/>
    DeviceConnection? ISignalRow.Signal => null;
}
