/*
 * Defines the abstract base for a cable canal mount system record in the database. It holds
 * naming, catalog, image and layer fields, which attributes expose to the property grid and the
 * data store. Setting DbName also sets the inherited Text, and setting DbCatalog also sets
 * Category. In editable mode the context menu offers one pick command, which goes through
 * LinkItemClick to the virtual LinkToDb; that method does nothing here. Fire-proof members return
 * fixed defaults until a subclass overrides them, while SetCanal and PostDistance must be supplied
 * by subclasses. SetEmptyObject writes a static property shared by every subclass.
 */
using System.Collections.Generic;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;
using Prisarix.Data;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.Graphic.DrawStyles;
using Prisarix.Kit.ImageContainer;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Utils.Reflection;
using Prisarix.Wpf.PropertyGrid.Editors;
using System;
using Prisarix.Kit.PropertyPage;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;

/// <summary>
/// Система крепления кабельного канала
/// </summary>
[ItemSerializable]
public abstract class DbCanalMountSystem : DbKit, IPropertyGridImageProvider,
                                                 INotSpecExtraEquipment,
                                                 IDbFireProofCanalMountSystem
{
    /// <summary>
    /// Наименование
    /// </summary>
    [PropertyOrder(100)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Наименование,
                        Main = true,
                        Category = PlatformLocalizationDictionary.Обозначение)]
    [Property(Text = PlatformLocalizationDictionary.Наименование,
        Category = PlatformLocalizationDictionary.Обозначение)]
    public override string DbName
    {
        get => _dbName;
        // Writing the name also writes the inherited Text, so the displayed text follows DbName.
        // Reading returns only the backing field, so a later change to Text is not reflected here.
        set => Text = _dbName = value;
    }
    /// <summary>
    /// Stays null until DbName is first assigned, so ToString can return null.
    /// </summary>
    string _dbName;


    /// <summary>
    /// Обозначение
    /// </summary>
    [PropertyOrder(101)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbNaming,
                        Category = PlatformLocalizationDictionary.Обозначение)]
    [Property(Text = PlatformLocalizationDictionary.DbNaming,
        Category = PlatformLocalizationDictionary.Обозначение)]
    public string DbNaming { get; set; }


    /// <summary>
    /// Описание
    /// </summary>
    [PropertyOrder(102)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Описание,
                        EditorType = typeof(MultilineEditor),
                        MaxLength = 4096,
                        Category = PlatformLocalizationDictionary.Обозначение)]
    [Property(Text = PlatformLocalizationDictionary.Описание,
              EditorType = typeof(MultilineEditor),
              Category = PlatformLocalizationDictionary.Обозначение)]
    public string DbDescription { get; set; }
    

    /// <summary>
    /// Раздел
    /// </summary>
    [PropertyOrder(104)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Раздел,
                        MaxLength = 4096,
                        Category = PlatformLocalizationDictionary.Обозначение,
                        Description = PlatformLocalizationDictionary.DbSectionDescription)]
    [Property(Text = PlatformLocalizationDictionary.Раздел,
              Category = PlatformLocalizationDictionary.Обозначение,
              Description = PlatformLocalizationDictionary.DbSectionDescription)]
    public string DbCatalog
    {
        get => _dbCatalog;
        // Writing the catalog also writes the inherited Category, so grouping follows DbCatalog.
        set => Category = _dbCatalog = value;
    }
    /// <summary>
    /// Starts as an empty string rather than null, but Category is only updated once the setter
    /// runs.
    /// </summary>
    string _dbCatalog = string.Empty;


    /// <summary>
    /// Изображение
    /// </summary>
    [DataOldImageFieldName("DbImage")]
    [PropertyOrder(105)]
    [DataFieldParent(Text = PlatformLocalizationDictionary.Изображение,
                     Category = PlatformLocalizationDictionary.Обозначение,
                     MainImage = true,
                     HasResetMenuItem = true)]
    public DbImages DbImageRef { get; set; }


    /// <summary>
    /// Слой корпуса
    /// </summary>
    [PropertyOrder(201)]
    [Property(Text = PlatformLocalizationDictionary.СлойКорпуса, Category = PlatformLocalizationDictionary.Слой,
              TypeConverter = typeof(LayersConverter))]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.СлойКорпуса, Category = PlatformLocalizationDictionary.Слой,
                        TypeConverter = typeof(LayersConverter))]
    public string LayerName { get; set; }


    /// <summary>
    /// Цвет слоя на фасаде
    /// </summary>
    [PropertyOrder(202)]
    [Property(Text = PlatformLocalizationDictionary.ЦветНаФасаде, Category = PlatformLocalizationDictionary.Слой)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ЦветНаФасаде, Category = PlatformLocalizationDictionary.Слой)]
    public CwColor LayerColor { get; set; }


    /// <summary>
    /// Включить в работу
    /// </summary>
    [PropertyOrder(203)]
    [Property(Text = PlatformLocalizationDictionary.ВключитьВРаботу, Category = PlatformLocalizationDictionary.Слой)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ВключитьВРаботу, Category = PlatformLocalizationDictionary.Слой,
                        DefaultValue = true)]
    public bool LayerIsPrintable { get; set; } = true;


    /// <summary>
    /// Толщина линии
    /// </summary>
    [PropertyOrder(204)]
    [Property(Text = PlatformLocalizationDictionary.ТолщинаЛинии, Category = PlatformLocalizationDictionary.Слой)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.ТолщинаЛинии, Category = PlatformLocalizationDictionary.Слой,
                        DefaultValue = LineWeigh.Default)]
    public LineWeigh LayerLineWeigh { get; set; }


    /// <inheritdoc />
    public override IEnumerable<Enum> Images => new List<Enum> { Prisarix.ObjectLib.WireCommon.Db.Images.CanalMountSystem };

    /// <inheritdoc />
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
        // A new list is built on every call, so callers may change it freely.
        var list = new List<ContextMenuCommandItem>();
        // In read-only mode the pick command is left out and an empty list is returned.
        if (isReadOnly == false)
        {
            var linkItem = new ContextMenuCommandItem("_linkItem", WireCommonLocalizationDictionary.Подобрать___.GetLocalizedString(), null, null);
            // The click goes through LinkItemClick, which ignores the event arguments and calls
            // the overridable LinkToDb.
            linkItem.ClickDelegate = LinkItemClick;
            list.Add(linkItem);
        }
        return list;
    }

    #region IDbFireProofCanalMountSystem

    /// <summary>
    /// Противопожарное прокладывание кабельных линий
    /// </summary>
    public virtual FireProofCableMode FireProofCableMode
    {
        // Always reports NoFireProof, and the empty setter discards assigned values. A subclass
        // must override both accessors to store a mode.
        get => FireProofCableMode.NoFireProof;
        set { }
    }

    /// <summary>
    /// Противопожарная защита
    /// </summary>
    public virtual string FireProofCableSystems => string.Empty;

    /// <summary>
    /// Изображение крепления по уровню
    /// </summary>
    public virtual IImageSource GetBitmapOnLevel(double baseLevel = 0, bool mirror = false) => null;

    /// <summary>
    /// Вызывается, когда производится подбор позиций
    /// </summary>
    void LinkItemClick(MenuItemClickEventArgs eventArgs)
    {
        // The menu event data is not used; subclasses change the behaviour through LinkToDb.
        LinkToDb();
    }

    /// <summary>
    /// Вызывается, когда производится подбор позиции с целью установки ссылки
    /// </summary>
    public virtual void LinkToDb()
    {

    }
    #endregion

    /// <inheritdoc />
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        // The value goes into a static property, so the last call from any instance of any
        // subclass replaces it for all of them.
        EmptyObjRef = emptyObject;
    }

    public override string ToString()
    {
        // Returns DbName as stored, which can be null before a name is assigned.
        return DbName;
    }

    /// <summary>
    /// Its private setter means only SetEmptyObject can change it; it is read through the class,
    /// not through an instance.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    /// <summary>
    /// Устанавливает канал для крепления
    /// </summary>
    public abstract void SetCanal(object canal);

    /// <summary>
    /// Рекомендуемая частота установки узлов крепления
    /// </summary>
    [PropertyOrder(201)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.РекомендуемаяЧастотаУстановкиУзловКрепления_М,
                        DefaultValue = 1.5,
                        Category = PlatformLocalizationDictionary.Крепление,
                        Description = WireCommonLocalizationDictionary.РекомендуемаяЧастотаУстановкиУзловКрепленийПриМаксимальнойНагрузке)]
    public abstract double PostDistance { get; set; }

    #region IPropertyGridImageProvider

    /// <summary>
    /// Returns null when no image reference is set. Because the implementation is explicit, the
    /// property is reachable only through the interface.
    /// </summary>
    IImageSource IPropertyGridImageProvider.PropertyGridImage => DbImageRef?.Image;

    /// <inheritdoc />
    public event EventHandler PropertyGridImageChanged;

    /// <inheritdoc />
    protected void OnPropertyGridImageChanged()
    {
        // Does nothing when there are no subscribers. The method is protected so that subclasses
        // can raise the event after changing the image.
        PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
    }
    #endregion
}
