/*
 * Holds the building-level values taken from a floor contour, so they can be handed to the IFC
 * properties generator as one object and attached to the building under the "Building" name. The
 * Property attributes supply each value's localized text, category and value-provider type.
 * BuildingModelIfcGenerator fills every property from the first floor's contour, and a non-empty
 * BuildingDescription becomes the IFC building name.
 */
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.Reflection;

namespace Prisarix.IfcTools
{
    public sealed class BuildingData
    {
        /// <summary>
        /// The PropertyOrder numbers set the sequence, not the declaration order: this property is
        /// 101, while BuildingSectionsNumber is declared second but numbered 105, so it comes last.
        /// </summary>
        [PropertyOrder(101)]
        [Property(
            Text = CaeProjectLocalizationDictionary.НазваниеучастниккоторыйуведомитЗаказчикаОпроизводведенны,
            Description = "[CUSTOMER_NAME]",
            Category = CaeProjectLocalizationDictionary.ДанныеОбъекта)]
        public string? BuildingDescription { get; set; }

        [PropertyOrder(105)]
        [Property(
            Text = CaeProjectLocalizationDictionary.СекцийВдоме,
            Category = CaeProjectLocalizationDictionary.ДанныеОбъекта,
            TypeConverter = typeof(BuildingSectionValuesProvider))]
        public string BuildingSectionsNumber { get; set; } = default!;

        [PropertyOrder(102)]
        [Property(
            Text = CaeProjectLocalizationDictionary.МетодыУстройстваВеТИ,
            Category = CaeProjectLocalizationDictionary.ДанныеОбъекта,
            TypeConverter = typeof(BuildingConstructionMethodValuesProvider))]
        public string BuildingConstructionMethod { get; set; } = string.Empty;

        [PropertyOrder(103)]
        [Property(
            Text = CaeProjectLocalizationDictionary.КлассыПожарнойОпасности,
            Category = CaeProjectLocalizationDictionary.ДанныеОбъекта,
            TypeConverter = typeof(BuildingFireProtectionValuesProvider))]
        public string BuildingFireProtectionClass { get; set; } = string.Empty;

        [PropertyOrder(104)]
        [Property(
            Text = CaeProjectLocalizationDictionary.СекцииИлиБлоки,
            Category = CaeProjectLocalizationDictionary.ДанныеОбъекта,
            TypeConverter = typeof(BuildingSectionValuesProvider))]
        public string BuildingSection { get; set; } = string.Empty;
    }
}
