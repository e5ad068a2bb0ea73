/*
 * Gives the base null-to-string converter its display text, which is the localized string of the
 * project dictionary's Задать entry.
 */
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module;
using Prisarix.Platform.Localization;
using Prisarix.Studio.WPF.PropertyGrid;

namespace Prisarix.Heating.Nets.Calc
{
    internal class AirTemperatureConverter : NullToStringBaseConverter
    {
        public override string StringValue => CaeProjectLocalizationDictionary.Задать.GetLocalizedString();
    }
}
