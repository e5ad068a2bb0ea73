/*
 * Panel accessory card. Its category path is the base category plus its element type name, with a
 * localised default when no type name is given. The empty-object reference is kept in a static
 * property, so every instance shares one value.
 */
using Prisarix.CAE.Db.DbUnits;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels
{
    /// <summary>
    /// Элемент комплектации панели
    /// </summary>
    [DataType(Name = "ScsPanelUtilityUnit",
        Text = WireCommonLocalizationDictionary.АксессуарыПанелей, Category = PlatformLocalizationDictionary.Карточки,
        Application = new[] { ApplicationTypeEnum.SCS })]
    public sealed class DbScsPanelUtilityUnit : DbAcadDbData
    {
        // Starts empty, so Category uses the localised default until a type name is set.
        private string _dbOtherName = string.Empty;

        public DbScsPanelUtilityUnit()
        {
        }

		[PropertyOrder(203)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипЭлемента_, Category = PlatformLocalizationDictionary.Body)]
        public string DbOtherName
        {
            get => _dbOtherName;
            // Goes through the category-changed helper because this value is part of Category.
            set => SetCategoryChangedValue(ref _dbOtherName, value);
        }

        public override string Category
        {
            get
            {
                // Example: base "Cards" with an empty DbOtherName gives "Cards\" followed by the
                // localised default; "Bracket" gives "Cards\Bracket". An empty base category gives
                // a path that starts with the backslash.
                string res = base.Category + "\\";
                if (string.IsNullOrEmpty(DbOtherName))
                    res += WireCommonLocalizationDictionary.КомплектацияПанелей.GetLocalizedString();
                else
                    res += DbOtherName;
                return res;
            }
        }

        [PropertyOrder(204)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Mass, Category = PlatformLocalizationDictionary.Body)]
        public override string Mass { get; set; } = string.Empty;

        public static IDbObject EmptyObjRef { get; private set; }

        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // The value is stored statically, so each call replaces the one value all instances
            // see.
            EmptyObjRef = emptyObject;
        }
    }
}
