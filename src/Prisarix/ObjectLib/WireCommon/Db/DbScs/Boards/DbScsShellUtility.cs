/*
 * Describes a cabinet accessory record whose type field decides two things: which size and rail
 * fields the property grid shows, through the dynamic filters, and how the catalog category string
 * is built. The type and the custom name both go through SetCategoryChangedValue, because the
 * Category getter reads them to add a localized sub-category under the base category. SlotSize
 * clamps negative input to zero. The empty object is kept in a static, so all instances share one.
 */
using System;
using Prisarix.CAE.Db.DbUnits;
using Prisarix.CAE.Model.Localization;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using static Prisarix.ObjectLib.WireCommon.Db.PropertyVisible.PropertyVisible;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards
{
    /// <summary>
    /// Cabinet accessory; its type picks which size fields are shown and which sub-category it goes
    /// under.
    /// </summary>
    [DataType(Text = WireCommonLocalizationDictionary.АксессуарыШкафов, Name = "ScsShellUtility",
             Category = PlatformLocalizationDictionary.ЭлектрошкафДляУстановкиЭлектротехническогоОборудования,
             Application = new[] { ApplicationTypeEnum.SCS })]
    public sealed class DbScsShellUtility : DbAcadDbData, IDbScsShellUtility
    {
        // Backing field for the accessory type. It is written only through the DbShellUtilityType
        // setter, so the category-change handling runs on each assignment.
        private ScsShellUtilityTypeEnum _dbShellUtilityType;

        // Replaces the static on every call, so the last empty object passed in is the one every
        // instance sees.
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        // The private setter means only SetEmptyObject changes this value. It stays null until
        // SetEmptyObject is first called.
        public static IDbObject EmptyObjRef { get; private set; }


        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипЭлемента,
            Category = PlatformLocalizationDictionary.Theoher,
            DefaultValue = ScsShellUtilityTypeEnum.SHELL_DOOR)]
        public ScsShellUtilityTypeEnum DbShellUtilityType
        {
            get => _dbShellUtilityType;
            // Type is part of Category, so a change goes through SetCategoryChangedValue.
            set => SetCategoryChangedValue(ref _dbShellUtilityType, value);
        }

        // Starts empty rather than null, so an OTHER accessory with no name yet falls into the
        // generic user-type group in Category.
        private string _dbOtherName = string.Empty;

        // Shown only when the type is OTHER; it then names the sub-category.
        [DynamicPropertyFilter(typeof(IsDbShellUtilityTypeAreOther))]
        [PropertyOrder(203)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипЭлемента_,
            Category = PlatformLocalizationDictionary.Theoher)]
        public string DbOtherName
        {
            get => _dbOtherName;
            // A name change alters Category, though only while the type is OTHER, so it uses the
            // same category-aware setter as the type.
            set => SetCategoryChangedValue(ref _dbOtherName, value);
        }

        // Overrides the inherited Mass to give it this type's order and group in the grid. It
        // starts as an empty string, not null.
        [PropertyOrder(204)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса,
            Category = PlatformLocalizationDictionary.Theoher)]
        public override string Mass { get; set; } = string.Empty;

        // Height, width and segment length are shown only for cable ducts and DIN rails.
        [DynamicPropertyFilter(typeof(IsDbShellUtilityTypeDuctOrRail))]
        [PropertyOrder(300)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Height,
            Category = PlatformLocalizationDictionary.Gabarit)]
        public double Height { get; set; }

        // Uses the same filter as Height, so width is shown for the same accessory types.
        [DynamicPropertyFilter(typeof(IsDbShellUtilityTypeDuctOrRail))]
        [PropertyOrder(301)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Ширина,
            Category = PlatformLocalizationDictionary.Gabarit)]
        public double Width { get; set; }

        [DynamicPropertyFilter(typeof(IsDbShellUtilityTypeDuctOrRail))]
        [PropertyOrder(302)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ДлинаСегмента_Мм,
            Category = PlatformLocalizationDictionary.Gabarit)]
        public double SegmentLength { get; set; }

        private int _slotSize;

        // Hidden rail field in rack units; negative input is stored as 0, e.g. -2 becomes 0.
        [DynamicPropertyFilter(typeof(IsDbShellUtilityTypeRail))]
        [PropertyOrder(303)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Высота_Units_,
            Category = PlatformLocalizationDictionary.Theoher, Visible = false)]
        public int SlotSize
        {
            get => _slotSize;
            // Because the clamp runs on every assignment, the getter never returns a negative
            // value; for example, 3 stays 3 and -1 becomes 0.
            set => _slotSize = Math.Max(0, value);
        }

        // Category is the base category plus a backslash and a localized kind name, for example
        // base "X" with PANEL gives "X\" followed by the panel text. A type with no case leaves a
        // trailing backslash.
        public override string Category
        {
            get
            {
                // The separator is added before the switch, so every path keeps it. A null base
                // category still yields just "\" because string concatenation treats null as
                // empty.
                var category = base.Category + "\\";
                switch (DbShellUtilityType)
                {
                    case ScsShellUtilityTypeEnum.SHELL_DOOR:
                        // Each listed case appends exactly one localized kind name and then
                        // breaks, so the result has one sub-level below the base.
                        category += WireCommonLocalizationDictionary.ДвериШкафа.GetLocalizedString();
                        break;
                    case ScsShellUtilityTypeEnum.PANEL:
                        category += WireCommonLocalizationDictionary.Панели.GetLocalizedString();
                        break;
                    case ScsShellUtilityTypeEnum.LOCK:
                        category += WireCommonLocalizationDictionary.ЗамкиДляЗапиранияДверей.GetLocalizedString();
                        break;
                    case ScsShellUtilityTypeEnum.HEAD:
                        category += WireCommonLocalizationDictionary.Крышки.GetLocalizedString();
                        break;
                    case ScsShellUtilityTypeEnum.SHELF:
                        category += WireCommonLocalizationDictionary.Полки.GetLocalizedString();
                        break;
                    case ScsShellUtilityTypeEnum.FAN_BLOCK:
                        category += WireCommonLocalizationDictionary.БлокиВентиляторов.GetLocalizedString();
                        break;
                    case ScsShellUtilityTypeEnum.FOUNDATION:
                        category += WireCommonLocalizationDictionary.Основания.GetLocalizedString();
                        break;
                    case ScsShellUtilityTypeEnum.CABLE_DUCT:
                        category += WireCommonLocalizationDictionary.Короба.GetLocalizedString();
                        break;
                    case ScsShellUtilityTypeEnum.DIN_RAIL:
                        category += WireCommonLocalizationDictionary.DinРейки.GetLocalizedString();
                        break;
                    case ScsShellUtilityTypeEnum.OTHER:
                        // An OTHER accessory without a name falls under the generic user-type
                        // group; otherwise its own name becomes the sub-category.
                        if (string.IsNullOrEmpty(DbOtherName))
                        {
                            // Both null and empty names take this branch; for example, an empty
                            // DbOtherName gives the base, a backslash, then the localized
                            // user-type text.
                            category += WireCommonLocalizationDictionary.Пользов_тип.GetLocalizedString();
                        }
                        else
                        {
                            // The custom name is appended exactly as entered, without
                            // localization.
                            category += DbOtherName;
                        }
                        break;
                }
                // The string is rebuilt on each read, calling GetLocalizedString again, so nothing
                // is cached between reads.
                return category;
            }
        }
    }
}
