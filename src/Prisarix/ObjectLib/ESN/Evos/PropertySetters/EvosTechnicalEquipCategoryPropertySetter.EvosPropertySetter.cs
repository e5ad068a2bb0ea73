/*
 * Writes one fixed, localized product-category path into the Evos categorization catalog property.
 * The result is the same whatever value is supplied.
 */
using Evos.Api.Model;

using Prisarix.CAE.Db.Evos;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.CAE.Model.Localization;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;

using static Prisarix.CAE.Model.Localization.CaeModelLocalizationDictionary;
using static Prisarix.ObjectLib.ESN.Db.Localization.ElsLocalizationDictionary;
using EvosPropertySetters = Prisarix.CAE.Db.Evos.EvosPropertySetters;

namespace Prisarix.ObjectLib.ESN.Evos.PropertySetters;

public sealed class EvosTechnicalEquipCategoryPropertySetter : EvosPropertySetters.EvosPropertySetter<string>
{
    protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, string propertyValue)
    {
        Guard.ThrowIf.Argument.IsNull(evosProperties);

        // propertyValue is ignored. The path joins four localized names with backslashes, and the
        // second and third separators are followed by a space.
        var value = $"{LocalizationManager.Localize(ТехническиеСредства)}\\" +
                    $"{LocalizationManager.Localize(Электрооборудование)}\\ {LocalizationManager.Localize(МеханическаяИТранспортнаяЧасть)}\\ " +
                    $"{LocalizationManager.Localize(Привод)}";

        evosProperties.SetValue(global::Evos.Api.Model.PredefinedFamilies.EvosFamilies.ProductCategorization.Catalog, value);
        // Always reports success; no condition here can fail.
        return SettingPropertyResult.Succeed;
    }
}
