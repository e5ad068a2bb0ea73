/*
 * Holds the data for one device row of the composition table in seven string columns. Each column
 * is shown read-only both as a grid column and in the property panel. Every field starts as an
 * empty string and every setter rejects null, so the getters never return null. Column numbers 0
 * to 6 and property orders 1 to 7 follow the same sequence, and NodeDeviceProperties reads these
 * values for its panel.
 */
using System;
using System.ComponentModel;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Nodes;

/// <summary>
/// Строка прибора комплекса в таблице «Состав»; все колонки только для чтения.
/// </summary>
public sealed class NodeDeviceRow
{
    /// <summary>
    /// Empty defaults let a fresh row show blank cells before any column is filled.
    /// </summary>
    private string _node = string.Empty;
    private string _position = string.Empty;
    private string _device = string.Empty;
    private string _deviceTable = string.Empty;
    private string _controller = string.Empty;
    private string _marking = string.Empty;
    private string _installation = string.Empty;

    /// <summary>
    /// ColumnNumber counts from 0 while PropertyOrder counts from 1. A new column needs both
    /// shifted together to keep the grid and panel in the same order.
    /// </summary>
    [ColumnInfo(Name = nameof(Node), Text = AsuProjectEditorLocalizationDictionary.Комплекс, ColumnNumber = 0, ReadOnly = true)]
    [PropertyOrder(1)]
    [Property(Text = AsuProjectEditorLocalizationDictionary.Комплекс, ReadOnly = true)]
    public string Node { get => _node; set { ArgumentNullException.ThrowIfNull(value); _node = value; } }

    /// <summary>
    /// ReadOnly covers only the grid and panel; code still fills each column through the public
    /// setter, which throws ArgumentNullException on null.
    /// </summary>
    [ColumnInfo(Name = nameof(Position), Text = PlatformLocalizationDictionary.Позиция, ColumnNumber = 1, ReadOnly = true)]
    [PropertyOrder(2)]
    [Property(Text = PlatformLocalizationDictionary.Позиция, ReadOnly = true)]
    public string Position { get => _position; set { ArgumentNullException.ThrowIfNull(value); _position = value; } }

    /// <summary>
    /// The column and the property use the same caption key, so the header and the panel label
    /// always read alike.
    /// </summary>
    [ColumnInfo(Name = nameof(Device), Text = AsuDbLocalizationDictionary.ПозицийПриборовВИзделииСДанныхКонфигурации, ColumnNumber = 2, ReadOnly = true)]
    [PropertyOrder(3)]
    [Property(Text = AsuDbLocalizationDictionary.ПозицийПриборовВИзделииСДанныхКонфигурации, ReadOnly = true)]
    public string Device { get => _device; set { ArgumentNullException.ThrowIfNull(value); _device = value; } }

    [ColumnInfo(Name = nameof(DeviceTable), Text = AsuProjectEditorLocalizationDictionary.ТаблицаПрибора, ColumnNumber = 3, ReadOnly = true)]
    [PropertyOrder(4)]
    [Property(Text = AsuProjectEditorLocalizationDictionary.ТаблицаПрибора, ReadOnly = true)]
    public string DeviceTable { get => _deviceTable; set { ArgumentNullException.ThrowIfNull(value); _deviceTable = value; } }

    [ColumnInfo(Name = nameof(Controller), Text = AsuDbLocalizationDictionary.КонтроллерКонтураКомплекса, ColumnNumber = 4, ReadOnly = true)]
    [PropertyOrder(5)]
    [Property(Text = AsuDbLocalizationDictionary.КонтроллерКонтураКомплекса, ReadOnly = true)]
    public string Controller { get => _controller; set { ArgumentNullException.ThrowIfNull(value); _controller = value; } }

    [ColumnInfo(Name = nameof(Marking), Text = AsuProjectEditorLocalizationDictionary.Маркировка, ColumnNumber = 5, ReadOnly = true)]
    [PropertyOrder(6)]
    [Property(Text = AsuProjectEditorLocalizationDictionary.Маркировка, ReadOnly = true)]
    public string Marking { get => _marking; set { ArgumentNullException.ThrowIfNull(value); _marking = value; } }

    /// <summary>
    /// The grid always shows this column, while the properties panel hides it for units that are
    /// not installed field devices.
    /// </summary>
    [ColumnInfo(Name = nameof(Installation), Text = AsuDbLocalizationDictionary.МонтажныеЧертежиИФайлыРазметки, ColumnNumber = 6, ReadOnly = true)]
    [PropertyOrder(7)]
    [Property(Text = AsuDbLocalizationDictionary.МонтажныеЧертежиИФайлыРазметки, ReadOnly = true)]
    public string Installation { get => _installation; set { ArgumentNullException.ThrowIfNull(value); _installation = value; } }
}
