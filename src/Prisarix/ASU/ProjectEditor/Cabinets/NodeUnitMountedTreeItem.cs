using System;
using System.Collections.Generic;
using Prisarix.ASU.Core.ProjectModel.Cabinets;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.ProjectEditor.Nodes;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Studio.Tree;

namespace Prisarix.ASU.ProjectEditor.Cabinets;

/// <summary>
/// Позиция по объекту, установленному в шкаф, который является составной частью узла.
/// </summary>
public sealed class NodeUnitMountedTreeItem : MountedDeviceTreeItem
{
    /// <summary>
    /// Создатель строк устройств узлов.
    /// </summary>
    private readonly NodeDeviceRowFactory _deviceRows;

    /// <summary>
    /// Действия над узлами проекта.
    /// </summary>
    private readonly ProjectNodes _nodes;

    /// <summary>
    /// Создание позиции по составной части узла, установленной в шкаф.
    /// </summary>
    /// <param name="mounted">Многократный элемент дерева проекта, установленный в эту позицию.</param>
    /// <param name="parentKey">Ключ родительской строки дерева проекта.</param>
    /// <param name="deviceRows">Создатель строк устройств узлов.</param>
    /// <param name="services">Службы строк проекта.</param>
    internal NodeUnitMountedTreeItem(MountedDevice mounted, TreeRowKey parentKey, NodeDeviceRowFactory deviceRows, RowServices services)
        : base(mounted, parentKey, services)
    {
        Guard.ThrowIf.Argument.IsNull(deviceRows);
        Guard.ThrowIf.Argument.IsNull(services);
        _deviceRows = deviceRows;
        _nodes = services.Model.Nodes;
    }

    /// <summary>
    /// Совокупность изображений, представляющих устройство в дереве проекта.
    /// </summary>
    public override IEnumerable<Enum> Images => [.. Mounted.Device as IItem is { } item ? item.Images : [], CabinetImages.ReadOnly];

    /// <summary>
    /// Создание модельных свойств элемента по объекту, установленному в шкаф.
    /// </summary>
    /// <returns>Модельные свойства составной части узла, установленной в шкаф.</returns>
    public override object CreateProperties()
        => new NodeDeviceProperties(_deviceRows.RowOf(Mounted.Node, Mounted.Unit), new NodeDevice(Mounted.Node, Mounted.Unit), _nodes);
}
