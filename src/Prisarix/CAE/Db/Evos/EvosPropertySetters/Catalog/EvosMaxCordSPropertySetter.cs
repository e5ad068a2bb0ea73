/*
 * Sets the catalog's maximum connectable conductor cross-section: the base class turns away
 * negative input, and this setter turns the rest, read as square millimetres, into an Area.
 */
using Evos.Api.Model;
using Evos.Api.Common.Families;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;

/// <summary>
/// Класс установщика максимального сечения подключаемого проводника.
/// </summary>
public sealed class EvosMaxCordSPropertySetter : NonNegativeDoublePropertySetter<Area>
{
	/// <inheritdoc/>
	protected override IExchangePropertyDescription<Area> PropertyDescription => CommonFamilies.КаталогМаксимальноеСечениеПроводника.МаксимальноеСечениеПодключаемогоПроводника;

	/// <inheritdoc/>
	protected override bool TryCreatePropertyValue(double propertyValue, out Area evosPropertyValue)
	{
		// The input is converted from mm² to m² before Area.TryCreate, so 2.5 becomes 2.5e-6; a
		// false result makes the base class return FailedCreationSpecialValue.
		return Area.TryCreate(ValueObjectsAccess.SquareMeter.FromSquareMillimeter(propertyValue), out evosPropertyValue);
	}
}
