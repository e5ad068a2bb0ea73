/*
 * Writes a string into the catalog specification-description property through the base class's
 * string helper.
 */
using Evos.Api.Model;
using Evos.Api.Common.Families;
using Prisarix.CAE.Db.Evos.Models;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;

/// <summary>
/// Класс установщика спецификации.
/// </summary>
public sealed class EvosSpecificationDescriptionPropertySetter : EvosPropertySetter<string>
{
	/// <inheritdoc/>
	protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, string propertyValue)
	{
		Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));
		// Null or empty text is not written; the helper returns EmptyPropertyWasNotFilledIn
		// instead of Success.
		return SetStringPropertyValue(CommonFamilies.КаталогСпецификация.ОписаниеВСпецификации, evosProperties, propertyValue);
	}
}
