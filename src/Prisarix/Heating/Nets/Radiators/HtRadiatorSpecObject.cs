/*
 * Describes a sectional radiator as one row of a specification table, exposing its database record
 * and radiator object as spec fields and supplying a localized default description.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Heating.DB.Localization;
using Prisarix.Heating.DbObjects;
using Prisarix.Heating.Nets.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.Nets.Radiators
{
    [SpecTable(
        Text = HtNetsLocalizationDictionary.РадиаторыСекционные,
        Category = HtNetsLocalizationDictionary.ОтопительныеПриборы
    )]
    public sealed class HtRadiatorSpecObject : HtDeviceSpecObject
    {
        /// <summary>
        /// Конструктор для LanguageNameProvider
        /// </summary>
        public HtRadiatorSpecObject() : base(null)
        {
        }

        /// <summary>
        /// Конструктор для спецификации устройства
        /// </summary>
        /// <param name="device">Радиатор</param>
        public HtRadiatorSpecObject(HeatingReDrawableDevice device) : base(device)
        {
        }

        /// <summary>
        /// Null when no device was passed, as with the parameterless constructor, or when the
        /// device's Db is not a DbRadiator, so the field stays empty instead of throwing.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.ТипУстройства)]
        public DbRadiator Db => _device?.Db as DbRadiator;

        /// <summary>
        /// Null unless the wrapped device is a Radiator.
        /// </summary>
        [SpecField(Text = HtDbLocalizationDictionary.Радиатор)]
        public Radiator Radiator => _device as Radiator;

        protected override string GetDefaultDescription() =>
            HtNetsLocalizationDictionary.РадиаторСекционный.GetLocalizedString();
    }
}
