/*
 * Describes an ammeter as a stored data type, with its display name and category set by the class
 * attributes. Its editable parameters appear in the order given by PropertyOrder. Voltage carries
 * the InstallTypeDirectIntoLine dynamic filter and the secondary transformer current carries
 * InstallTypeThroughTransformator, while InstallType itself and the upper measuring bound carry no
 * filter. Voltage starts at 220 V, and the attribute declares DIRECT_INTO_LINE as the default
 * install type. SetEmptyObject writes to the static EmptyObjRef, so one reference is shared by
 * every instance. The short name and the gadget name are both read from the localization
 * dictionary.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using static Prisarix.ObjectLib.ESN.Db.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.UI;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.ESN.Db.PropertyVisible;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Электроизмерительный прибор
    /// </summary>
    [DataTypeAttribute(Name = "ElAmperemeter", Text = ElsLocalizationDictionary.Амперметры,    Category = ElsLocalizationDictionary.ПриборыКонтроляИУчета
)]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public sealed class DbElAmperemeter : DbElControlMeasureDevice, IDbElAmperemeter, IInstallTypeProvider
    {
        /// <summary>
        /// Напряжение, В
        /// </summary>
        [DataFieldPrimitiveAttribute(Text = WireCommonLocalizationDictionary.алрд, Name = "DbVoltage", Category = PlatformLocalizationDictionary.ОсновныеПараметры)]
        [DynamicPropertyFilterAttribute(typeof(InstallTypeDirectIntoLine))]
        [PropertyOrder(203)]
        public double DbVoltage { get; set; } = 220d;

        /// <summary>
        /// Способ включения
        /// </summary>
        [DataFieldPrimitiveAttribute(Text = ElsLocalizationDictionary.СпособВключения, Category = PlatformLocalizationDictionary.ОсновныеПараметры, DefaultValue = ElControlMeasureDeviceInstallType.DIRECT_INTO_LINE)]
        [PropertyOrder(202)]
        public ElControlMeasureDeviceInstallType InstallType { get; set; }

        /// <summary>
        /// Номинальный вторичный ток трансформатора тока, А.
        /// </summary>
        [DataFieldPrimitiveAttribute(Text = ElsLocalizationDictionary.НоминальныйТокВторичнойОбмоткиТТ_А, Name = "DbSecondaryInom", Category = PlatformLocalizationDictionary.ОсновныеПараметры)]
        [DynamicPropertyFilterAttribute(typeof(InstallTypeThroughTransformator))]
        [PropertyOrder(204)]
        public double DbSecondaryInom { get; set; }

        /// <summary>
        /// Верхний предел диапазона измерения, А.
        /// </summary>
        [DataFieldPrimitiveAttribute(Text = ElsLocalizationDictionary.ВерхнийПределДиапазонаИзмерения_А, Name = "DbUpperMeasureBound", Category = PlatformLocalizationDictionary.ОсновныеПараметры)]
        [PropertyOrder(205)]
        public double UpperMeasureBound { get; set; }

        /// <summary>
        /// Для периодической обновки базы данных
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            // Keeps the reference in a static property, so the last call wins for every instance
            // of this type.
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Ссылка на пустой объект
        /// </summary>
        public static IDbObject EmptyObjRef { get; private set; }

        #region Implementation of IDbObject

        /// <summary>
        /// Calls GetLocalizedString on every call instead of caching the result, so repeated calls
        /// can return different text if the lookup changes.
        /// </summary>
        public override string GetDefaultShortName()
        {
            return ElsLocalizationDictionary.Амп_р.GetLocalizedString();
        }

        #endregion Implementation of IDbObject

        /// <summary>
        /// A read-only override whose getter also resolves the text from the localization
        /// dictionary on each read, so it keeps no stored value.
        /// </summary>
        public override string FiderGadgetName
        {
            get
            {
                return ElsLocalizationDictionary.Амперметр.GetLocalizedString();
            }
        }
    }
}
