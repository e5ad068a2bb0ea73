using Prisarix.Data;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Studio;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWires
{
    /// <summary>
    /// Типы изоляционных материалов кабеля
    /// </summary>
    [DataType(Text = WireCommonLocalizationDictionary.МатериалыИзоляцииКабелей, Name = "ElWireIsolationMaterial", Category = WireCommonLocalizationDictionary.Кабельно_проводниковаяПродукция, Application = new[] { ApplicationTypeEnum.Electrica }, ExceptApplication = new[] { ApplicationTypeEnum.SCS })]
    public sealed class ElWireIsolationMaterial : INotSpecExtraEquipment, IDbIdProvider
    {
        // Shared fallback used by ElWireMark.IsolationMaterialSafe; it carries the default
        // temperatures 80, 160, 250 and 350 °C, so calculations on an unset mark still get these
        // values.
        public static ElWireIsolationMaterial EmptyWireIsolationMaterial { get; } = new ElWireIsolationMaterial();

        /// <summary>
        /// Имя материала, применяющегося в качестве изоляции на жилах кабелей
        /// </summary>
        [PropertyOrder(100)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.НазваниеИзолирующегоМатериала, Name = "mName", Main = true, Category = WireCommonLocalizationDictionary.ХарактеристикиИзоляции)]
        public string MaterialName { set; get; }

        /// <summary>
        /// Получить строковое представление объекта
        /// </summary>
        /// <returns>Строковое представление объекта</returns>
        public override string ToString()
        {
            // May return null when MaterialName was never assigned.
            return MaterialName;
        }


        // Identity used for storage; ElWireMark links to this entry through its
        // "isolationMaterialId" parent field.
        public int DbId { get; set; }

        /// <summary>
        /// Значение расчетной длительнодопустимой температуры жилы, °С (из циркуляра Ц-02-98(э))
        /// </summary>
        [PropertyOrder(101)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Tд_д__Длит_Допуст_Темп_Жилы___С, Description = WireCommonLocalizationDictionary.ЗначениеРасчетнойДлительнодопустимойТемпературыЖилы__С_ИзЦиркуляра_Ц_02_98_Э_, DefaultValue = 80, Category = WireCommonLocalizationDictionary.ХарактеристикиИзоляции)]
        public double Tlong { set; get; } = 80.0;

        /// <summary>
        /// Min значение температуры, °С, нагрева жил при определении пригодности кабелей к дальнейшей эксплуатации после короткого замыкания (из циркуляра Ц-02-98(э))
        /// </summary>
        [PropertyOrder(102)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Tприг_мин__ЗначениеТемпературыНагреваЖилПриОпределенииПригодностиКабелейКДальнейшейЭксплуатацииПослеКороткогоЗамыканияMin___С, Description = WireCommonLocalizationDictionary.ЗначениеТемпературыНагреваЖилПриОпределенииПригодностиКабелейКДальнейшейЭксплуатацииПослеКороткогоЗамыканияMin__С_ИзЦиркуляра_Ц_02_98_Э_, DefaultValue = 160, Category = WireCommonLocalizationDictionary.ХарактеристикиИзоляции)]
        public double TkzUseabilityMin { set; get; } = 160.0;

        /// <summary>
        /// Max значение температуры, °С, нагрева жил при определении пригодности кабелей к дальнейшей эксплуатации после короткого замыкания (из циркуляра Ц-02-98(э))
        /// </summary>
        [PropertyOrder(103)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Tприг_макс__ЗначениеТемпературыНагреваЖилПриОпределенииПригодностиКабелейКДальнейшейЭксплуатацииПослеКороткогоЗамыканияMax___С, Description = WireCommonLocalizationDictionary.ЗначениеТемпературыНагреваЖилПриОпределенииПригодностиКабелейКДальнейшейЭксплуатацииПослеКороткогоЗамыканияMax__С_ИзЦиркуляра_Ц_02_98_Э_, DefaultValue = 250, Category = WireCommonLocalizationDictionary.ХарактеристикиИзоляции)]
        public double TkzUseabilityMax { set; get; } = 250.0;

        /// <summary>
        /// Значение температуры нагрева жил, °С, при проверке на невозгорание (из циркуляра Ц-02-98(э))
        /// </summary>
        [PropertyOrder(104)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Tвозг__Темп_Нагр_ЖилПриПроверкеНаНевозгорание___С, Description = WireCommonLocalizationDictionary.ЗначениеТемпературыНагреваЖилПриПроверкеНаНевозгорание__С_ИзЦиркуляра_Ц_02_98_Э_, DefaultValue = 350, Category = WireCommonLocalizationDictionary.ХарактеристикиИзоляции)]
        public double Tfire { set; get; } = 350.0;
    }
}
