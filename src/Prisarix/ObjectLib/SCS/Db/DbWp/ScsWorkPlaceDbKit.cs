/*
 * Models a work place configuration stored in the database: name, marking prefix, mounting height,
 * layer appearance, a graphic reference and three size values. Its direct children are port
 * objects, each holding one port kit per port, and WpPorts flattens that two-level tree; the
 * default graphic provider compares work places by that flattened count. The Add context-menu
 * command lets the user select a UTP socket record, then creates a port object for it and fills it
 * with blank ports. The dimension interface members mirror the Db size properties, whose setters
 * reject negative values.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.Data;
using Prisarix.Data.SerializationConverters;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.DrawStyles;
using Prisarix.Graphic.Interfaces;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Reflection;
using ObjectLibScsImages = Prisarix.ObjectLib.SCS.Db.Images;
using PlatformImages = Prisarix.Platform.Images;

namespace Prisarix.ObjectLib.SCS.Db.DbWp;

/// <summary>
///     Объект рабочего места
/// </summary>
[ItemSerializable]
[DbConverterAttribute(typeof(ScsWorkPlaceScsCordConverter), PriorityLevel = 1)]
[DataType(Text = ObjectLibScsLocalizationDictionary.КонфигурацииРМ,
    Category = ObjectLibScsLocalizationDictionary.РабочиеМеста)]
[EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<>), null)]
public sealed class ScsWorkPlaceDbKit : DbKit, IDbGraphicProvider, IObjectWithDimensions
{
    /// <summary>
    ///     Имя объекта базы данных
    /// </summary>
    private string _dbName = "-";

    /// <summary>
    ///     Разрешение печати слоя
    /// </summary>
    public bool IsPrintable = true;

    /// <summary>
    ///     Высота
    /// </summary>
    private double _dbHeight = 200;

    /// <summary>
    ///     Ширина
    /// </summary>
    private double _dbWidth = 200;

    /// <summary>
    ///     Глубина
    /// </summary>
    private double _dbDepth = 200;

    #region IDbKitItem Members

    /// <summary>
    ///     Текстовое представление объекта
    /// </summary>
    public override string Text => DbName;

    /// <summary>
    ///     Имя объекта базы данных
    /// </summary>
    [PropertyOrder(100)]
    [DataFieldPrimitive(Text = StudioKitLocalizationDictionary.Имя, Main = true,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства0)]
    [Property(Text = StudioKitLocalizationDictionary.Имя,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства0, ReadOnly = true)]
    [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter), true)]
    public override string DbName
    {
        get => _dbName;
        set
        {
            _dbName = value;
            // Text and ToString both return DbName, so the notification follows the assignment to
            // let listeners read the new name.
            OnTextChanged();
        }
    }

    /// <summary>
    ///     Префикс маркировки
    /// </summary>
    [PropertyOrder(101)]
    [DataFieldPrimitive(Text = ObjectLibScsLocalizationDictionary.ПрефиксМаркировки,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства0)]
    [Property(Text = ObjectLibScsLocalizationDictionary.ПрефиксМаркировки,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства0)]
    public string Mark { get; set; } = "РМ";

    /// <summary>
    ///     Сквозная маркировка портов
    /// </summary>
    [PropertyOrder(104)]
    [DataFieldPrimitive(Text = ObjectLibScsLocalizationDictionary.СквознаяМаркировкаПортов,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства0)]
    [Property(Text = ObjectLibScsLocalizationDictionary.СквознаяМаркировкаПортов,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства0)]
    public bool DirPortMark { get; set; }

    /// <summary>
    ///     Высота установки
    /// </summary>
    [PropertyOrder(105)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Категория_Расположение,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства0)]
    [DataSerializationConverter(Type = typeof(MultiplicationConverter), Parameter = 1000)]
    [Property(Text = PlatformLocalizationDictionary.Категория_Расположение,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства0)]
    public double MountHeight { get; set; }

    #endregion

    #region IDbGraphicProvider Properties

    /// <summary>
    ///     Объект графики
    /// </summary>
    [PropertyOrder(110)]
    [DataFieldParent(Text = PlatformLocalizationDictionary.Категория_Графика,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства0, HasResetMenuItem = true)]
    public DbGraphic DbGraphicRef { get; set; }

    /// <summary>
    ///     Объект трехмерной графики
    /// </summary>
    public IDbGraphic Db3dView => DbGraphicRef;
    #endregion

    #region IObjectWithDimensions Members

    /// <summary>
    ///     Ширина
    /// </summary>
    public double Width => DbWidth;

    /// <summary>
    ///     Высота
    /// </summary>
    public double Height => DbHeight;

    /// <summary>
    ///     Глубина
    /// </summary>
    public double Depth => DbDepth;

    #endregion

    #region Serializable(Portable) Properties

    /// <summary>
    ///     Цвет слоя
    /// </summary>
    [PropertyOrder(202)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Категория_Внешний_вид_слоя,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства)]
    [Property(Text = PlatformLocalizationDictionary.Категория_Внешний_вид_слоя,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства)]
    public CwColor LayerColor { get; set; }

    /// <summary>
    ///     Цвет слоя в формате БД
    /// </summary>
    public int LayerColorDbColor
    {
        // Stores the layer colour as an integer: the getter casts the ARGB value of LayerColor to
        // int, and the setter rebuilds the colour with CwColor.ConvertIntToColor, so both forms
        // share one underlying value.
        get => (int)LayerColor.ToArgb();
        set => LayerColor = CwColor.ConvertIntToColor(value);
    }

    /// <summary>
    ///     Разрешить печать этого слоя
    /// </summary>
    [PropertyOrder(203)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Категория_Разрешить_печать_этого_слоя,
        DefaultValue = true, Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства)]
    [Property(Text = PlatformLocalizationDictionary.Категория_Разрешить_печать_этого_слоя,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства)]
    public bool LayerIsPrintable
    {
        // Backed by the public IsPrintable field, so writing either name changes the same value;
        // the field starts true, matching the declared default.
        get => IsPrintable;

        set => IsPrintable = value;
    }

    /// <summary>
    ///     Толщина линии на слое
    /// </summary>
    [PropertyOrder(204)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Категория_Толщина_линии_на_слое,
        DefaultValue = LineWeigh.Default, Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства)]
    [Property(Text = PlatformLocalizationDictionary.Категория_Толщина_линии_на_слое,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства)]
    public LineWeigh LayerLineWeigh { get; set; }

    /// <summary>
    ///     Высота
    /// </summary>
    [PropertyOrder(500)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Категория_Высота, DefaultValue = 200,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства1)]
    public double DbHeight
    {
        get => _dbHeight;
        set
        {
            // Negative heights are ignored and the previous value stays, while zero is accepted;
            // for example, setting -5 on a new kit leaves 200, and Height then still reports 200.
            if (value >= 0) _dbHeight = value;
        }
    }

    /// <summary>
    ///     Ширина
    /// </summary>
    [PropertyOrder(501)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Категория_Ширина, DefaultValue = 200,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства1)]
    public double DbWidth
    {
        get => _dbWidth;
        set
        {
            // Same rule as height: only values of zero or more replace the stored width.
            if (value >= 0) _dbWidth = value;
        }
    }

    /// <summary>
    ///     Глубина
    /// </summary>
    [PropertyOrder(502)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Категория_Глубина, DefaultValue = 200,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства1)]
    public double DbDepth
    {
        get => _dbDepth;
        set
        {
            // Same rule for depth; a negative value is dropped without an error.
            if (value >= 0) _dbDepth = value;
        }
    }

    #endregion

    /// <summary>
    /// Lists the database object types the Add command may offer; with only the UTP socket type
    /// here, selection is limited to socket records, and an empty list would make AddNewItemToWp
    /// stop at once.
    /// </summary>
    private List<Type> GetPortObjectTypes()
    {
        return new List<Type> { typeof(DbScsUtpSocket) };
    }

    /// <summary>
    ///     Порты рабочего места
    /// </summary>
    public List<ScsPortDbKit> WpPorts
    {
        get
        {
            // A new list is built on every read, so adding to or removing from the result does not
            // change the children; callers that need fresh data must read the property again.
            var ports = new List<ScsPortDbKit>();
            var portObjects = GetChildren<ScsPortObjectDbKit>();
            // Collects the port kits under each port object in the order GetChildren returns them;
            // for example, objects with 2 and 4 ports give 6 ports.
            foreach (var po in portObjects) ports.AddRange(po.GetChildren<ScsPortDbKit>());
            return ports;
        }
    }

    /// <summary>
    ///     Порты рабочего места
    /// </summary>
    public List<ScsPortObjectDbKit> WpPortObjects => GetChildren<ScsPortObjectDbKit>();

    /// <summary>
    ///     Набор индексов картинок
    /// </summary>
    public override IEnumerable<Enum> Images => new List<Enum> { ObjectLibScsImages.WorkPlace };

    /// <summary>
    ///     Строковое представление объекта
    /// </summary>
    public override string ToString()
    {
        // Same string as Text, so anything that calls ToString shows the database name.
        return DbName;
    }

    private bool UserSelectPredicate(object obj)
    {
        return true;
    }

    /// <returns>
    ///     Коллекция объектов <see cref="ContextMenuCommandItem" />
    /// </returns>
    /// <summary>
    ///     Возвращает набор команд в виде объекта <see cref="ContextMenuCommandItem" />, который используется для создания
    ///     контекстно-зависомого меню
    /// </summary>
    /// <param name="isReadOnly">Флаг доступа к данным: True - объект только для чтения, False - есть права на запись</param>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
        // Keeps the base menu items and appends the Add command after them.
        var menus = base.GetMenuItems(isReadOnly);
        var itemAdd = new ContextMenuCommandItem("_add", null, null, null)
        {
            ClickDelegate = e =>
            {
                // The handler uses the tree's current selection rather than the kit that built the
                // menu, and does nothing when there is no selection.
                var selectedItem = e?.TreeControl?.SelectedItem;
                if (selectedItem == null) return;
                // The cast filters out selected items that are not work places.
                var wp = e.TreeControl.SelectedItem as ScsWorkPlaceDbKit;
                if (wp == null) return;
                AddNewItemToWp(wp);
            },
            Image = PlatformImages.Add,
            Text = LocalizationManager.Localize(PlatformLocalizationDictionary.Действие_Добавить),
            ToolTip = LocalizationManager.Localize(PlatformLocalizationDictionary.Действие_Добавить)
        };
        menus.Add(itemAdd);

        return menus;
    }

    /// <summary>
    ///     Добавить порт в рабочее место
    /// </summary>
    /// <param name="workPlace"></param>
    private void AddNewItemToWp(ScsWorkPlaceDbKit workPlace)
    {
        // Port object types come from the target work place, not from this instance.
        var types = workPlace.GetPortObjectTypes();
        // With no types there is nothing to select from, so the database proxy is not asked.
        if (types.Count == 0) return;
        object selectObj;
        // The selection is looked up in the work place's own data source; when the proxy reports
        // no selection, nothing is added.
        if (!CwPlatform.ResolveNotNull<IDatabaseProxyComponent>()
                .TrySelectDbObjectFromTables(types, null, workPlace.DataSource, out selectObj)) return;
        var dbScsPort = selectObj as DbScsPortObject;
        // A selected record that is not a port object is ignored.
        if (dbScsPort == null) return;
        // The new port object links to the chosen record and takes its DbName as its text.
        var newPortObject = new ScsPortObjectDbKit { Db = dbScsPort, Text = dbScsPort.DbName };
        // The port object is attached to the work place before its ports are created, so the ports
        // go into an object already in the tree.
        workPlace.Children.Add(newPortObject);
        // One blank port kit is created per PortCount: a count of 2 gives two ports with mark "P"
        // and cord mark "LU", and a count of zero or less leaves the port object empty and adds
        // nothing to WpPorts.
        for (var i = 0; i < dbScsPort.PortCount; i++)
        {
            var port = new ScsPortDbKit();
            newPortObject.Children.Add(port);
        }
    }

    /// <summary>
    ///     Задать соответствующий объекту пустой элемент для работы по возней ошибки десереализации цепи тегов-идентификаторов
    /// </summary>
    /// <param name="emptyObject">Пустой объект данных этого типа</param>
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        // Stores the object in a static property, so every work place instance shares it and the
        // last call replaces any earlier value.
        EmptyObjRef = emptyObject;
    }

    #region Storable Properties

    /// <summary>
    ///     Объект рабочего места базы данных без ссылок
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    /// <summary>
    ///     Имя слоя
    /// </summary>
    [PropertyOrder(201)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Категория_Имя_слоя,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства,
        TypeConverter = typeof(LayersConverter))]
    [Property(Text = PlatformLocalizationDictionary.Категория_Имя_слоя,
        Category = PlatformLocalizationDictionary.Категория_ОбщиеСвойства)]
    public string LayerName { get; set; } = string.Empty;

    #endregion
}
