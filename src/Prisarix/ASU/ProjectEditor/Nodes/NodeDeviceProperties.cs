/*
 * Wraps a composition-table row and the device it stands for so the Properties panel can show
 * them. The text properties read straight through to the row, so the panel shows whatever the row
 * holds at that moment. InSpecification reads and writes the project nodes, keyed by the device's
 * node and unit. The nested InstallationShown filter hides the Installation property unless the
 * device's unit is an installed field device.
 */
using System;
using System.ComponentModel;
using Prisarix.ASU.Core.ProjectModel.Nodes;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Nodes;

/// <summary>
/// Свойства выбранного прибора комплекса в панели «Свойства» редактора проекта.
/// Изменяется только признак «В спецификации», остальное показывается только для чтения.
/// </summary>
public sealed class NodeDeviceProperties
{
    private readonly NodeDeviceRow _row;
    private readonly NodeDevice _device;
    private readonly ProjectNodes _nodes;

    public NodeDeviceProperties(NodeDeviceRow row, NodeDevice device, ProjectNodes nodes)
    {
        ArgumentNullException.ThrowIfNull(row);
        ArgumentNullException.ThrowIfNull(nodes);
        _row = row;
        _device = device;
        _nodes = nodes;
    }

    /// <summary>
    /// Orders 1 to 7 match the row's own property orders, so the panel lists fields in the same
    /// sequence as the table columns.
    /// </summary>
    [PropertyOrder(1)]
    [Property(Text = AsuProjectEditorLocalizationDictionary.Комплекс, ReadOnly = true)]
    public string Node => _row.Node;

    [PropertyOrder(2)]
    [Property(Text = PlatformLocalizationDictionary.Позиция, ReadOnly = true)]
    public string Position => _row.Position;

    [PropertyOrder(3)]
    [Property(Text = AsuDbLocalizationDictionary.ПозицийПриборовВИзделииСДанныхКонфигурации, ReadOnly = true)]
    public string Device => _row.Device;

    [PropertyOrder(4)]
    [Property(Text = AsuProjectEditorLocalizationDictionary.ТаблицаПрибора, ReadOnly = true)]
    public string DeviceTable => _row.DeviceTable;

    [PropertyOrder(5)]
    [Property(Text = AsuDbLocalizationDictionary.КонтроллерКонтураКомплекса, ReadOnly = true)]
    public string Controller => _row.Controller;

    [PropertyOrder(6)]
    [Property(Text = AsuProjectEditorLocalizationDictionary.Маркировка, ReadOnly = true)]
    public string Marking => _row.Marking;

    [PropertyOrder(7)]
    [DynamicPropertyFilter(typeof(InstallationShown))]
    [Property(Text = AsuDbLocalizationDictionary.МонтажныеЧертежиИФайлыРазметки, ReadOnly = true)]
    public string Installation => _row.Installation;

    /// <summary>
    /// Order 99 keeps the only editable entry below all seven read-only ones.
    /// </summary>
    [PropertyOrder(99)]
    [Property(Text = PlatformLocalizationDictionary.ВСпецификации)]
    public bool InSpecification
    {
        // Nothing is cached here: each get asks _nodes, and each set writes through at once with
        // the same node and unit pair.
        get => _nodes.InSpecification(_device.Node, _device.Unit);
        set => _nodes.SetInSpecification(_device.Node, _device.Unit, value);
    }

    /// <summary>Монтаж показывается только для приборов, устанавливаемых по месту.</summary>
    public sealed class InstallationShown : IFilterPropertyProvider
    {
        private readonly NodeDeviceProperties _properties;

        public InstallationShown(NodeDeviceProperties properties)
        {
            ArgumentNullException.ThrowIfNull(properties);
            _properties = properties;
        }

        /// <summary>
        /// Checked each time Visible is read, using the outer instance's private device, which the
        /// nested class can reach; other unit types hide Installation.
        /// </summary>
        public bool Visible => _properties._device.Unit is IInstalledFieldDevice;
    }
}
