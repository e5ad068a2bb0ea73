/*
 * Describes the read-only release features of an automat record. It combines the guard and
 * current-choice, module, property-grid image, current-scale and voltage-type contracts. Each flag
 * carries DataFieldPrimitive metadata whose localized text and category come from
 * ElsLocalizationDictionary. The first four flags share one category, and the last flag sits in a
 * category of its own.
 */
using Prisarix.Data;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.DbImpl;

namespace Prisarix.ObjectLib.ESN.Db.Model
{
    public interface IDbElAutomat : IGuardAndCurrentChoiceProvider, IDbIsModuleProvider, IPropertyGridImageProvider, ICurrentScaleProvider, IVoltageTypeProvider
    {
        /// <summary>
        /// Unlike HasUzo and HasUzdp, this flag and IsElectronicR set no DefaultValue in their
        /// metadata.
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НаличиеТепловогоРасцепителя, Description = ElsLocalizationDictionary.НаличиеТепловогоРасцепителя,
            Category = ElsLocalizationDictionary.ТипыРасцепителей)]
        bool IsHeatR { get; }

        /// <summary>
        /// Наличие диференциального расцепителя РО/УЗО
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НаличиеДифференциальногоРасцепителя, Description = ElsLocalizationDictionary.НаличиеДифференциальногоРасцепителя,
            Category = ElsLocalizationDictionary.ТипыРасцепителей, DefaultValue = false)]
        bool HasUzo { get; }

        /// <summary>
        /// Наличие расцепителя от дугового пробоя
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НаличиеРасцепителяОтДуговогоПробоя, Description = ElsLocalizationDictionary.НаличиеРасцепителяОтДуговогоПробоя,
            Category = ElsLocalizationDictionary.ТипыРасцепителей, DefaultValue = false)]
        bool HasUzdp { get; }

        /// <summary>
        /// Наличие Электронного расцепителя
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НаличиеЭлектронногоРасцепителя, Description = ElsLocalizationDictionary.НаличиеЭлектронногоРасцепителя,
            Category = ElsLocalizationDictionary.ТипыРасцепителей)]
        bool IsElectronicR { get; }

        /// <summary>
        /// This flag's metadata gives only Text and Category, with no Description, and its category
        /// differs from the other four flags.
        /// </summary>
        [DataFieldPrimitive(Text = ElsLocalizationDictionary.НаличиеКратностиТокаДляВремениTm_дляФункцииI2t_, Category = ElsLocalizationDictionary.РасцепительВЗонеКЗ)]
        bool IsMultiplicityOfCurrentForTmTime { get; }
    }
}
