/*
 * Writes the socket-part count into a uint catalog property through the base class's integer
 * helper.
 */
using Evos.Api.Model;
using Evos.Api.Common.Families;
using Prisarix.CAE.Db.Evos.Models;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Socket;

/// <summary>
/// Класс установщика количества розеточных частей.
/// </summary>
public sealed class EvosSocketPartCountPropertySetter : EvosPropertySetter<int>
{
	/// <inheritdoc/>
	protected override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, int propertyValue)
	{
		Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));
		// The int is cast to uint only when it is non-negative; a negative count returns
		// NegativeValueWasNotFilledIn and leaves the property unset.
		return SetUIntPropertyValue(CommonFamilies.КаталогРозетка.КоличествоРозеточныхЧастей, evosProperties, propertyValue);
	}
}
