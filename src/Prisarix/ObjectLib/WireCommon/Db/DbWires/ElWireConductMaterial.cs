/*
 * Describes a conductor material record with a display name and a thermal constant Bconst, stored
 * under the data type name ElWireConductMaterial. ElWireMark holds one of these in its Material
 * property and falls back to the shared empty instance when none is set.
 */
using Prisarix.Data;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.Graphic;
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWires
{
    [DataType(Text = WireCommonLocalizationDictionary.МатериалыЖил, Name = "ElWireConductMaterial", Category = WireCommonLocalizationDictionary.Кабельно_проводниковаяПродукция, Application = new[] { ApplicationTypeEnum.Electrica }, ExceptApplication = new[] { ApplicationTypeEnum.SCS })]
    public sealed class ElWireConductMaterial : INotSpecExtraEquipment, IDbIdProvider
    {
        // Shared instance with no name and a Bconst of zero; ElWireMark.MaterialSafe returns it
        // whenever Material is null, so all such marks see this same object.
        public static ElWireConductMaterial EmptyWireConductMaterial { get; } = new ElWireConductMaterial();

        /// <summary>
        /// Название материала жилы
        /// </summary>
        [Property(Text = WireCommonLocalizationDictionary.МатериалЖил, Category = PlatformLocalizationDictionary.ДопустимыеЗначения, ReadOnly = true)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.МатериалЖил, Name = "condMatName", Main = true)]
        public string CondMatName { set; get; }

        /// <summary>
        /// Тепловая характеристика материала (В)
        /// </summary>
        [Property(Text = WireCommonLocalizationDictionary.B_Тепл_Хар_каМатериала_мм_4__кА_2_c__, Category = PlatformLocalizationDictionary.ДопустимыеЗначения, ReadOnly = true)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.B_Тепл_Хар_каМатериала_мм_4__кА_2_c__)]
        public double Bconst { set; get; }

        #region Методы

        /// <summary>
        /// Получить строковое представление объекта
        /// </summary>
        /// <returns>Строковое представление объекта</returns>
        public override string ToString()
        {
            // Returns null for an instance whose CondMatName was never set, such as
            // EmptyWireConductMaterial.
            return CondMatName;
        }

        #endregion Методы

        #region Поля

        // Required by IDbIdProvider; unlike the two properties above it carries no data field
        // attribute.
        public int DbId { get; set; }

        #endregion Поля
    }
}
