/*
 * Defines the voltmeter record type, a control-and-measurement device with a nominal voltage
 * defaulting to 220 V and an upper measuring bound. It names itself with the localized Вольтметр
 * string both as its default short name and as its feeder component name.
 */
using System.ComponentModel;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.Common;
using Prisarix.Common.Extensions;
using Prisarix.Data;
using Prisarix.Graphic;
using Prisarix.Kit.PropertyPage;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.Evos.PropertySetters;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Вольтметр
    /// </summary>
    [DataType(Name = "ElVoltmeter", Text = ElsLocalizationDictionary.Вольтметры, Category = ElsLocalizationDictionary.ПриборыКонтроляИУчета)]
    public sealed class DbElVoltmeter : DbElControlMeasureDevice
    {
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // Writes a static property, so every voltmeter shares one empty-object reference; this
            // one is separate from the one held by other device classes.
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Пустой объект
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }
        
        /// <summary>
        /// Номинальное напряжение, В.
        /// </summary>
        [PropertyOrder(200)]
        [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.НоминальноеНапряжение_В, Name = "DbVoltage", Category = PlatformLocalizationDictionary.ЭлектрическиеСвойства)]
        public double DbVoltage { get; set; } = 220;

        /// <summary>
        /// Верхний предел диапазона измерения
        /// </summary>
        [PropertyOrder(202)]
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.ВерхнийПределДиапазонаИзмерения_В, Name = "DbUpperMeasureBound", Category = PlatformLocalizationDictionary.ЭлектрическиеСвойства)]
        public double UpperMeasureBound { get; set; }

        /// <summary>
        /// Наименование класса как значения объекта DbName по умолчанию
        /// </summary>
        public override string GetDefaultShortName()
        {
            // Uses the singular Вольтметр key, while the type's catalogue text above uses the
            // plural Вольтметры key.
            return ElsLocalizationDictionary.Вольтметр.GetLocalizedString();
        }
        
        /// <summary>
        /// Компонент в составе фидера
        /// </summary>
        public override string FiderGadgetName
        {
            // Returns the same text as GetDefaultShortName, so the feeder name does not follow any
            // user-entered name.
            get { return ElsLocalizationDictionary.Вольтметр.GetLocalizedString(); }
        }
    }
}
