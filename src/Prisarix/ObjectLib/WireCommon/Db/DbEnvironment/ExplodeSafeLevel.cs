/*
 * A database record describing an explosion-protection marking. It has a display name and four
 * enum characteristics: level, protection type, mixture category and mixture group. Each carries a
 * data-field default for storage and a property-grid entry. Only level and mixture category are
 * editable in the grid, under the environment-characteristics category. The other three appear
 * read-only under the "Other" category.
 */
using Prisarix.Data;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.Studio;
using Prisarix.Reflection;
using System;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment
{
    /// <summary>
    /// The type is limited to the Electrica application. Unlike ClimateTable, it is not marked
    /// Serializable.
    /// </summary>
    [DataType(
        Name = "ExplodeSafeLevel",
        Text = WireCommonLocalizationDictionary.МаркировкиПоВзрывозащите,
        Category = WireCommonLocalizationDictionary.ПараметрыИсполнения,
        Application = new[] { ApplicationTypeEnum.Electrica }
        )]
    
    public sealed class ExplodeSafeLevel : INotSpecExtraEquipment, IDbIdProvider
    {
        // This is the Main field and defaults to "-", so a new record shows "-" rather than an
        // empty name.
        [PropertyOrder(101)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.MarkingOfExplosionProtection,
            Main = true
            )]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.MarkingOfExplosionProtection,
            Category = PlatformLocalizationDictionary.Other,
            ReadOnly = true)]
        public string SafeLevelName { get; set; } = "-";

        // DefaultValue L2 belongs to the data-field attribute. The CLR default of the property is
        // the enum member whose value is 0, which need not be L2.
        [PropertyOrder(102)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.ExplosionProtectionLevel,
            DefaultValue = EnvExplosionLevelEnum.L2
            )]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.ExplosionProtectionLevel,
            Category = WireCommonLocalizationDictionary.EnvironmentCharacteristics)]
        public EnvExplosionLevelEnum ExplLevel { get; set; }

        // This field is read-only in the grid and has a data default of EXPL_D. As with the other
        // enum fields, no Name is given, unlike SafeLevelName's neighbours in other types.
        [PropertyOrder(103)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.ТипВзрывозащиты,
            DefaultValue = EnvExplosionTypeEnum.EXPL_D
            )]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.ТипВзрывозащиты,
            Category = PlatformLocalizationDictionary.Other,
            ReadOnly = true)]
        public EnvExplosionTypeEnum ExplType { get; set; }

        // This field is editable in the grid and has a data default of I.
        [PropertyOrder(104)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.CategoryExplosiveMixture,
            DefaultValue = EnvExplosionMixtureCategoryEnum.I
            )]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.CategoryExplosiveMixture,
            Category = WireCommonLocalizationDictionary.EnvironmentCharacteristics)]
        public EnvExplosionMixtureCategoryEnum ExplMixCategory { get; set; }

        // This field is read-only in the grid and has a data default of T1.
        [PropertyOrder(105)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.GroupExplosiveMixture,
            DefaultValue = EnvExplosionMixtureGroupEnum.T1
            )]
        [Reflection.Property(
            Text = WireCommonLocalizationDictionary.GroupExplosiveMixture,
            Category = PlatformLocalizationDictionary.Other,
            ReadOnly = true)]
        public EnvExplosionMixtureGroupEnum ExplGroup { get; set; }

        // DbId has no data-field attribute and starts at 0.
        public Int32 DbId { get; set; }
    }
}
