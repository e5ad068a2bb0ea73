/*
 * Defines the database record type for extra lighting equipment. It has a user-entered type
 * string, which also feeds the record's category, and a mass field. It also keeps a static
 * reference to the empty object handed in through SetEmptyObject.
 */
using Prisarix.CAE.Db.DbUnits;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    [DataType(Name = "ElLightUtility", Text = ElsLocalizationDictionary.Доп_ОборудованиеСветильников, Category = ElsLocalizationDictionary.Электроприемники_Светильники)]
    public sealed class DbElLightUtility : DbAcadDbData
    {
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // EmptyObjRef is static, so each call from any instance overwrites one reference
            // shared by the whole type.
            EmptyObjRef = emptyObject;
        }

        public static IDbObject EmptyObjRef { get; private set; }

        private string _lightUtilityUserType;

        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Тип, Category = PlatformLocalizationDictionary.Общие, Name = "OtherType", TypeConverter = typeof(DbCurrentFieldValueListConverter<string>))]
        [DataOldEnumFieldName("LightUtilityType", typeof(ElLightUtilityTypeEnumConverter))]
        public string LightUtilityUserType
        {
            get => _lightUtilityUserType;
            // The value goes through the base class's SetCategoryChangedValue rather than a plain
            // assignment, because Category below is computed from this field.
            set => SetCategoryChangedValue(ref _lightUtilityUserType, value);
        }

        /// <summary>
        /// Category is rebuilt on every read from the user type and the base category through
        /// StringUtils.CombineCategory; nothing is cached.
        /// </summary>
        public override string Category => StringUtils.CombineCategory(LightUtilityUserType, base.Category);

        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Масса, Category = PlatformLocalizationDictionary.Электрические)]
        public override string Mass { get; set; } = string.Empty;
    }
}
