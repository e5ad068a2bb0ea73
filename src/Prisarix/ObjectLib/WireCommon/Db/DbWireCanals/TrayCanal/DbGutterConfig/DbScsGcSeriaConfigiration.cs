/*
 * Represents one configuration of connecting elements for a gutter seria as a database kit whose
 * children are the individual section descriptions. When the kit is first created in the database,
 * it is filled with a default set of 21 sections. The typed properties then find a section by
 * scanning Children for the first child of the right type and, where relevant, the right bend,
 * triple, cross or passage kind. The label doubles as the display text and the catalog doubles as
 * the category. A permanent context-menu item toggles a hidden flag, and a nested comparer orders
 * child categories by a fixed localized list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Data;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Wpf.PropertyGrid.Editors;
using DbImages = Prisarix.ObjectLib.WireCommon.Db.Images;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;

[ItemSerializable]
[DbConverter(typeof(DbScsGcSeriaConfigirationConverter))]
[DataType(Text = WireCommonLocalizationDictionary.КонфигурацииСоединительныхЭлементов,
    Category = WireCommonLocalizationDictionary.КабеленесущиеСистемы_Лотки)]
public sealed class DbScsGcSeriaConfigiration : DbKit, INotSpecExtraEquipment, IItemPermanentMenuItems, IDbScsGcSeriaConfigiration
{
    #region Конструкторы

    /// <summary>
    /// Marks the kit as categorized. KitCategoryComparer below supplies the order for those
    /// categories.
    /// </summary>
    public DbScsGcSeriaConfigiration()
    {
        IsCategorized = true;
    }

    #endregion

    #region Поля

    /// <summary>
    /// Hidden from the field editor but serialized with the item. It starts true and is flipped by
    /// the context-menu handler below.
    /// </summary>
    [DataFieldPrimitive(Visible = false)]
    [ItemPropertySerializable] public bool IsShowVisibleFittings { get; set; } = true;

    #endregion

    /// <summary>
    /// The stored field names differ from the property names. DbName is persisted under the field
    /// name given here, while DbLabel below carries the field name DbName and is the main field.
    /// </summary>
    [PropertyOrder(102)]
    [DataFieldPrimitive(Name = "DbDescription", Text = PlatformLocalizationDictionary.Описание, MaxLength = 4096,
        Category = PlatformLocalizationDictionary.ОбщаяИнформация)]
    public override string DbName { get; set; } = string.Empty;

    [PropertyOrder(103)]
    [DataFieldPrimitive(Name = "Description", Text = PlatformLocalizationDictionary.Комментарий, MaxLength = 4096,
        Category = PlatformLocalizationDictionary.ОбщаяИнформация,
        EditorType = typeof(MultilineEditor))]
    public string DbDescription { get; set; } = string.Empty;

    /// <summary>
    /// Backing value for DbLabel. A new configuration shows a dash until a label is assigned.
    /// </summary>
    private string _dbLabel = "-";

    private string _dbCatalog = string.Empty;

    public override IComparer<string> KitCategoryComparer => CategoryComparer;

    /// <summary>
    /// Text mirrors DbLabel and ignores assignments. Renaming therefore goes through DbLabel, whose
    /// setter raises the text-change notification.
    /// </summary>
    public override string Text
    {
        get => DbLabel;
        set { }
    }

    /// <summary>
    /// Children are added before the base handler runs, so the base sees the full default set.
    /// CreateDefault does not check for existing children, so running it twice on one kit would add
    /// a second set.
    /// </summary>
    public override void OnCreateInDb()
    {
        CreateDefault();
        base.OnCreateInDb();
    }

    [PropertyOrder(100)]
    [DataFieldPrimitive(Name = "DbName", Text = PlatformLocalizationDictionary.ИмяОбъекта, Main = true,
        Category = PlatformLocalizationDictionary.ОбщаяИнформация)]
    public string DbLabel
    {
        get => _dbLabel;
        set
        {
            _dbLabel = value;
            OnTextChanged();
        }
    }

    [PropertyOrder(104)]
    [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Раздел, MaxLength = 4096,
        Category = PlatformLocalizationDictionary.ОбщаяИнформация,
        Description = PlatformLocalizationDictionary.ТекРазделРыдактораБазыДанныхЗначенияХранятсяВБазеДанныхРедакт,
        TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
    [DataOldPrimitiveTableFieldName("PrevDbCatalog", "CurrentDbCatalog", "DbCatalog")]
    public string DbCatalog
    {
        get => _dbCatalog;
        // Assigning the catalog also sets the inherited Category to the same value, so the two are
        // equal after each assignment through this property.
        set => Category = _dbCatalog = value;
    }

    /// <summary>
    /// Adds one child per section kind in a fixed order. The order is: straight segment; partition;
    /// four horizontal bends (direct, 45, optional, optional 0 to 45); three inner and three outer
    /// vertical bends (90, 45, 0 to 90); the universal bend; U and Y triples; U and Y crosses;
    /// horizontal and vertical passages; joint; and cork. The lookups below return the first match,
    /// so this order decides which child is found when kinds repeat.
    /// </summary>
    private void CreateDefault()
    {
        Children.Add(new DbGcStrightSegment());
        Children.Add(new DbGcStrightPartition());

        var hBend90 = new DbGcHBend { BendType = ScsBendTypeEnum.DIRECT };
        Children.Add(hBend90);

        var hBend45 = new DbGcHBend { BendType = ScsBendTypeEnum.ANGLE_45 };
        Children.Add(hBend45);

        var hOptionalBend = new DbGcHBend { BendType = ScsBendTypeEnum.OPTIONAL };
        Children.Add(hOptionalBend);

        var hOptionalBend0To45 = new DbGcHBend { BendType = ScsBendTypeEnum.OPTIONAL_0_45 };
        Children.Add(hOptionalBend0To45);

        var gcVbendInner = new DbGcVBendInner { BendType = ScsVerticalBendTypeEnum.ANGLE_90 };
        Children.Add(gcVbendInner);

        var gcVbendInner45 = new DbGcVBendInner { BendType = ScsVerticalBendTypeEnum.ANGLE_45 };
        Children.Add(gcVbendInner45);

        var gcVbendInner0To90 = new DbGcVBendInner { BendType = ScsVerticalBendTypeEnum.ANGLE_0_90 };
        Children.Add(gcVbendInner0To90);

        var gcVbendOuter = new DbGcVBendOuter { BendType = ScsVerticalBendTypeEnum.ANGLE_90 };
        Children.Add(gcVbendOuter);

        var gcVbendOuter45 = new DbGcVBendOuter { BendType = ScsVerticalBendTypeEnum.ANGLE_45 };
        Children.Add(gcVbendOuter45);

        var gcVbendOuter0To90 = new DbGcVBendOuter { BendType = ScsVerticalBendTypeEnum.ANGLE_0_90 };
        Children.Add(gcVbendOuter0To90);

        var gcVBendUniversal = new DbGcVBendUniversal();
        Children.Add(gcVBendUniversal); 

        var tripleU = new DbGcTriple { TripleType = ScsGcTripleType.TRIPLE_U };
        Children.Add(tripleU); 

        var tripleY = new DbGcTriple { TripleType = ScsGcTripleType.TRIPLE_Y };
        Children.Add(tripleY);

        var crossU = new DbGcCross { CrossType = ScsGcCrossType.CROSSE_U };
        Children.Add(crossU);

        var crossY = new DbGcCross { CrossType = ScsGcCrossType.CROSSE_Y };
        Children.Add(crossY);

        var hPassage = new DbGcMsPassage { PassageType = ScsGutterPassageTypeEnum.HORIZONTAL };
        Children.Add(hPassage);

        var vPassage = new DbGcMsPassage { PassageType = ScsGutterPassageTypeEnum.VERTICAL };
        Children.Add(vPassage);

        Children.Add(new DbGcMsJoint());
        Children.Add(new DbGcMsCork());
    }

    /// <summary> Прямые отрезки </summary>
    public DbGcStrightSegment GutterSegment => GetChild<DbGcStrightSegment>();

    /// <summary>
    /// Unlike the other lookups, this getter creates a partition and appends it to Children when
    /// the kit lacks one. Reading it can therefore change the kit's structure, and it never returns
    /// null.
    /// </summary>
    public DbGcStrightPartition GutterPartition
    {
        get
        {
            var result = GetChild<DbGcStrightPartition>();
            if (result == null)
            {
                result = new DbGcStrightPartition();
                Children.Add(result);
            }
            return result;
        }
    }

    /// <summary>
    /// The lookups ending in Old return a child of a separate section type. CreateDefault adds none
    /// of these types.
    /// </summary>
    public DbGcGutterSeria GutterOld => GetChild<DbGcGutterSeria>();

    public DbGcMsPartition PartitionOld => GetChild<DbGcMsPartition>();

    public DbGcMsCover CoverOld => GetChild<DbGcMsCover>();

    /// <summary>
    /// Scans Children in order and returns the first horizontal bend with the DIRECT type, or null
    /// if there is none. The sibling getters below follow the same pattern with other bend and
    /// vertical bend types.
    /// </summary>
    public DbGcHBend HBend90
    {
        get
        {
            foreach (IItem item in Children)
            {
                if (item is not DbGcHBend bend) continue;
                if (bend.BendType == ScsBendTypeEnum.DIRECT) return bend;
            }
            return null;
        }
    }

    public DbGcHBend HBend45
    {
        get
        {
            foreach (IItem item in Children)
            {
                if (item is not DbGcHBend bend) continue;
                if (bend.BendType == ScsBendTypeEnum.ANGLE_45) return bend;
            }
            return null;
        }
    }

    public DbGcHBend HBend0To45
    {
        get
        {
            foreach (IItem item in Children)
            {
                if (item is not DbGcHBend bend) continue;
                if (bend.BendType == ScsBendTypeEnum.OPTIONAL_0_45) return bend;
            }
            return null;
        }
    }

    /// <summary>
    /// The 0 to 90 getter matches the OPTIONAL bend type, which is the type CreateDefault gives to
    /// its plain optional bend.
    /// </summary>
    public DbGcHBend HBend0To90
    {
        get
        {
            foreach (IItem item in Children)
            {
                if (item is not DbGcHBend bend) continue;
                if (bend.BendType == ScsBendTypeEnum.OPTIONAL) return bend;
            }
            return null;
        }
    }

    public DbGcMsBend HBendOld => GetChild<DbGcMsBend>();

    public DbGcVBendInner VBendInner90
    {
        get
        {
            foreach (IItem item in Children)
            {
                if (item is not DbGcVBendInner bend) continue;
                if (bend.BendType == ScsVerticalBendTypeEnum.ANGLE_90) return bend;
            }
            return null;
        }
    }

    public DbGcVBendInner VBendInner45
    {
        get
        {
            foreach (IItem item in Children)
            {
                if (item is not DbGcVBendInner bend) continue;
                if (bend.BendType == ScsVerticalBendTypeEnum.ANGLE_45) return bend;
            }
            return null;
        }
    }

    public DbGcVBendInner VBendInner0To90
    {
        get
        {
            foreach (IItem item in Children)
            {
                if (item is not DbGcVBendInner bend) continue;
                if (bend.BendType == ScsVerticalBendTypeEnum.ANGLE_0_90) return bend;
            }
            return null;
        }
    }

    public DbGcMsVerticalInnerBend VerticalBendInnerOld => GetChild<DbGcMsVerticalInnerBend>();

    public DbGcVBendOuter VBendOuter90
    {
        get
        {
            foreach (IItem item in Children)
            {
                if (item is not DbGcVBendOuter bend) continue;
                if (bend.BendType == ScsVerticalBendTypeEnum.ANGLE_90) return bend;
            }
            return null;
        }
    }

    public DbGcVBendOuter VBendOuter45
    {
        get
        {
            foreach (IItem item in Children)
            {
                if (item is not DbGcVBendOuter bend) continue;
                if (bend.BendType == ScsVerticalBendTypeEnum.ANGLE_45) return bend;
            }
            return null;
        }
    }

    public DbGcVBendOuter VBendOuter0To90
    {
        get
        {
            foreach (IItem item in Children)
            {
                if (item is not DbGcVBendOuter bend) continue;
                if (bend.BendType == ScsVerticalBendTypeEnum.ANGLE_0_90) return bend;
            }
            return null;
        }
    }

    public DbGcMsVerticalOuterBend VerticalBendOuterOld => GetChild<DbGcMsVerticalOuterBend>();

    public DbGcVBendUniversal VBendUniversal => GetChild<DbGcVBendUniversal>();

    /// <summary>
    /// Any triple that is not TRIPLE_U counts as Y. With the default children, the scan skips the U
    /// triple and returns the TRIPLE_Y child, but a kit holding only U triples yields null.
    /// </summary>
    public DbGcTriple TripleY
    {
        get
        {
            foreach (IItem item in Children)
            {
                if (item is not DbGcTriple triple) continue;
                if (triple.TripleType != ScsGcTripleType.TRIPLE_U) return triple;
            }
            return null;
        }
    }

    public DbGcTriple TripleU
    {
        get
        {
            foreach (IItem item in Children)
            {
                if (item is not DbGcTriple triple) continue;
                if (triple.TripleType == ScsGcTripleType.TRIPLE_U) return triple;
            }
            return null;
        }
    }

    public DbGcMsTriple TripleOld => GetChild<DbGcMsTriple>();

    /// <summary>
    /// Same rule as TripleY: the first cross whose type is not CROSSE_U is returned.
    /// </summary>
    public DbGcCross CrossY
    {
        get
        {
            foreach (IItem item in Children)
            {
                if (item is not DbGcCross cross) continue;
                if (cross.CrossType != ScsGcCrossType.CROSSE_U) return cross;
            }
            return null;
        }
    }

    public DbGcCross CrossU
    {
        get
        {
            foreach (IItem item in Children)
            {
                if (item is not DbGcCross cross) continue;
                if (cross.CrossType == ScsGcCrossType.CROSSE_U) return cross;
            }
            return null;
        }
    }

    public DbGcMsCross CrossOld => GetChild<DbGcMsCross>();

    public DbGcMsPassage HPassage
    {
        get
        {
            foreach (IItem item in Children)
            {
                if (item is not DbGcMsPassage passage) continue;
                if (passage.PassageType == ScsGutterPassageTypeEnum.HORIZONTAL) return passage;
            }
            return null;
        }
    }

    /// <summary>
    /// Any passage that is not HORIZONTAL is treated as vertical, mirroring the Y lookups.
    /// </summary>
    public DbGcMsPassage VPassage
    {
        get
        {
            foreach (IItem item in Children)
            {
                if (item is not DbGcMsPassage passage) continue;
                if (passage.PassageType != ScsGutterPassageTypeEnum.HORIZONTAL) return passage;
            }
            return null;
        }
    }

    public DbGcMsJoint Joint => GetChild<DbGcMsJoint>();

    public DbGcMsCork Cork => GetChild<DbGcMsCork>();

    /// <summary>
    /// Flips the flag, then asks the owning kit, if there is one, to report a structure change.
    /// With no kit attached, only the flag changes.
    /// </summary>
    private void ShowFittingsVisiblePageClick(MenuItemClickEventArgs eventArgs)
    {
        IsShowVisibleFittings = !IsShowVisibleFittings;
        Kit?.OnStructureChanged();
    }

    public override string ToString()
    {
        return DbLabel;
    }

    /// <summary>
    /// Returns a fresh single-item list on each call. isReadOnly is not consulted, so the toggle is
    /// offered in read-only mode too. The check mark takes the value IsShowVisibleFittings has when
    /// the list is built.
    /// </summary>
    public List<ContextMenuCommandItem> GetPermanentMenuItems(bool isReadOnly)
    {
        var items = new List<ContextMenuCommandItem>();

        var menuItem = new ContextMenuCommandItem("_hideUnusedFittings", WireCommonLocalizationDictionary.СкрытьНеиспользуемыеСоединительныеЭлементы, DbImages.Eye, ShowFittingsVisiblePageClick)
        {
            Checked = IsShowVisibleFittings,
            CheckOnClick = true
        };
        items.Add(menuItem);
        return items;
    }

    public override IEnumerable<Enum> Images => new List<Enum> { DbImages.GcSeriaConfigiration };

    /// <summary>
    /// Shared by all configurations, since the comparer holds no per-instance state.
    /// </summary>
    private static readonly GcCategoryComparer CategoryComparer = new();

    class GcCategoryComparer : IComparer<string>
    {
        /// <summary>
        /// The strings are localized once, when the nested class is first used, and are matched
        /// exactly. A category gets a fixed position only if it equals one of these texts character
        /// for character.
        /// </summary>
        private static readonly List<string> Sorter = new()
        {
            LocalizationManager.Localize(WireCommonLocalizationDictionary.DirectSection),
            WireCommonLocalizationDictionary.СекцияУгловаяГоризонтальная.GetLocalizedString(),
            WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнутренняя.GetLocalizedString(),
            WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяВнешняя.GetLocalizedString(),
            WireCommonLocalizationDictionary.СекцияУгловаяВертикальнаяУниверсальная.GetLocalizedString(),
            WireCommonLocalizationDictionary.СекцияТ_образнаяГоризонтальная.GetLocalizedString(),
            WireCommonLocalizationDictionary.СекцияX_образнаяГоризонтальная.GetLocalizedString(),
            WireCommonLocalizationDictionary.СекцияСоединительнаяПереходная.GetLocalizedString(),
            WireCommonLocalizationDictionary.СоединительНаСтык.GetLocalizedString(),
            WireCommonLocalizationDictionary.ТорцеваяЗаглушка.GetLocalizedString()
        };
        /// <summary>
        /// Listed categories compare by their position in Sorter. An unlisted category sorts before
        /// any listed one, and two unlisted ones compare ordinally, with null names treated as
        /// unlisted. Example: if x is the straight-section name (index 0) and y is unlisted, then
        /// indexX is 0 and indexY is -1, so the method returns 1 and y comes first.
        /// </summary>
        int IComparer<string>.Compare(string x, string y)
        {
            var indexX = Sorter.IndexOf(x);
            var indexY = Sorter.IndexOf(y);

            if ((indexX != -1) && (indexY != -1))
                return indexX.CompareTo(indexY);

            if (indexX != -1)
                return 1;
            if (indexY != -1)
                return -1;
            return string.Compare(x, y, StringComparison.Ordinal);
        }
    }

}
