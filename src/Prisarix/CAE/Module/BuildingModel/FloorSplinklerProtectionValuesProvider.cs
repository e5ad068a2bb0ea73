/*
 * Supplies the two fixed choices Да and Нет for a floor's sprinkler protection property, localized
 * on every call; the objects argument is not used.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
namespace Prisarix.CAE.Module.BuildingModel
{
    [UsedImplicitly]
    public sealed class FloorSplinklerProtectionValuesProvider : ValueListConverterNonExclusive<object, string>
    {
        protected override List<string> GetValues(object objects)
        {
            return new List<string>
            {
                CaeProjectLocalizationDictionary.Да.GetLocalizedString(),
                CaeProjectLocalizationDictionary.Нет.GetLocalizedString(),
            };
        }
    }
}
