/*
 * Describes one port inside an SCS port object: its mark, purpose, cord, used pairs and marking
 * mask are stored with the database, while the connector type is read from the parent port
 * object's database record and falls back to an empty type when there is none. The display text is
 * built from the mark and the purpose, so the setters of those two values raise a text change. The
 * mask property is edited through MaskSelector, which receives this kit and offers masks for
 * markable SCS ports.
 */
using System;
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.Data.Forms.Design;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Utils;
using ObjectLibScsImages = Prisarix.ObjectLib.SCS.Db.Images;

namespace Prisarix.ObjectLib.SCS.Db.DbWp;

/// <summary>
///     Объект SCS порта
/// </summary>
[ItemSerializable]
public class ScsPortDbKit : DbKitItem, IPortPourposeProvider
{
    /// <summary>
    ///     Маркировка порта
    /// </summary>
    private string _portMark = "P";

    #region DataSerializable(Storable) Properties

    /// <summary>
    ///     Назначение порта
    /// </summary>
    private ScsPortPourposeEnum _portPourpose;

    /// <summary>
    ///     Маркировка шнура
    /// </summary>
    [Property(Text = WireCommonLocalizationDictionary.МаркировкаШнура,
        Category = WireCommonLocalizationDictionary.Используется)]
    [DatabaseSerializable]
    public string CordMark { get; set; } = "LU";

    /// <summary>
    ///     Используемый шнур
    /// </summary>
    [Property(Text = WireCommonLocalizationDictionary.ИспользуемыйШнур,
        Category = WireCommonLocalizationDictionary.Используется,
        EditorType = typeof(DbEditorExistObjectNotFiltred))]
    [DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
    public ElWire UsingCord { get; set; } = new();

    /// <summary>
    ///     список используемых пар
    /// </summary>
    [DatabaseSerializable]
    [Property(Text = ObjectLibScsLocalizationDictionary.ИспользуемыеПары_,
        Category = WireCommonLocalizationDictionary.Используется)]
    public string UsingPairs { get; set; } = string.Empty;

    /// <summary>
    ///     Маркировка порта
    /// </summary>
    [PropertyOrder(101)]
    [Property(Text = ObjectLibScsLocalizationDictionary.ШаблонМаркировки,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства0,
        EditorType = typeof(SelectObjectEditor<MaskSelector>))]
    [DatabaseSerializable]
    public string Mask { get; set; } =
        $"<{LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.Стан)}>.<{LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.НомерРМВПомещении)}>.<{LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.ОбозначениеПорта)}>";

    /// <summary>
    ///     Маркировка порта
    /// </summary>
    [PropertyOrder(102)]
    [Property(Text = ObjectLibScsLocalizationDictionary.МаркировкаПорта,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства0)]
    [DatabaseSerializable]
    public string PortMark
    {
        // The field initializer makes "P" the mark of every new port, and that is also what Text
        // shows until it is changed.
        get => _portMark;
        set
        {
            // Text is derived from _portMark, so the field is updated first and the change is
            // signalled after it; signalling first would let listeners read the old label.
            _portMark = value;
            OnTextChanged();
        }
    }

    /// <summary>
    ///     Назначение порта
    /// </summary>
    [PropertyOrder(103)]
    [Property(Text = ObjectLibScsLocalizationDictionary.НазначениеПорта,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства0)]
    [DatabaseSerializable]
    public ScsPortPourposeEnum PortPourpose
    {
        // Returns the raw field, which holds the enum's default member until a value is set.
        get => _portPourpose;
        set
        {
            _portPourpose = value;
            // Purpose is the second argument of Text, so it needs the same notification as the
            // mark.
            OnTextChanged();
        }
    }

    /// <summary>
    ///     Тип порта
    /// </summary>
    [PropertyOrder(105)]
    [Property(Text = ObjectLibScsLocalizationDictionary.ТипРазъема,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства0, ReadOnly = true)]
    public ScsPortType PortType =>
        (Parent as ScsPortObjectDbKit)?.Db is null
            ? ScsPortType.EmptyPortType
            : (Parent as ScsPortObjectDbKit).Db.PortType ?? ScsPortType.EmptyPortType;

    /// <summary>
    ///     Учитывать соединение с
    /// </summary>
    [PropertyOrder(104)]
    [Property(Text = ObjectLibScsLocalizationDictionary.УчитыватьСоединение,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства0)]
    [DynamicPropertyFilter(typeof(DbPorts.PropertyVisible.PropertyVisible.PortPourposeIsScs))]
    [DatabaseSerializable]
    public ScsPortUsingEnum PortUsing { get; set; }

    #endregion

    #region IDbKitItem Members

    /// <summary>
    /// Fills the localized port template with the mark and with the purpose's string value from
    /// EnumManager. It reads the fields rather than the properties and is recomputed on every get,
    /// so no label is cached and the setters only need to signal the change.
    /// </summary>
    public override string Text => string.Format(
        LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.Порт_0__1_), _portMark,
        EnumManager.GetStringValue(typeof(ScsPortPourposeEnum), _portPourpose));

    /// <summary>
    ///     Набор индексов картинок
    /// </summary>
    public override IEnumerable<Enum> Images => new List<Enum> { ObjectLibScsImages.Port };

    #endregion
}
