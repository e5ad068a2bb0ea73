/*
 * Supplies the four fixed comfort level choices for a floor property. Each entry is taken from the
 * localization dictionary on every call, and the objects argument is not used.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
namespace Prisarix.CAE.Module.BuildingModel
{
    [UsedImplicitly]
    public sealed class FloorComfortLvlValuesProvider : ValueListConverterNonExclusive<object, string>
    {
        protected override List<string> GetValues(object objects)
        {
            return new List<string>
            {
                CaeProjectLocalizationDictionary.БизнесКласс.GetLocalizedString(),
                CaeProjectLocalizationDictionary.СтандартноеЖилье.GetLocalizedString(),
                CaeProjectLocalizationDictionary.Муниципальный.GetLocalizedString(),
                CaeProjectLocalizationDictionary.Специализированный.GetLocalizedString()
            };
        }
    }
}
