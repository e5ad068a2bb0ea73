/*
 * Handles optional fractional properties. The base class routes NaN to a skip, and this override
 * checks the remaining value against 0..1 before wrapping it as a ZeroToOneScalar for the
 * subclass's property description.
 */
using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters;

/// <summary>
/// Класс установщика свойства, для значений которого допускаются пропуск.
/// </summary>
public abstract class SkippableZeroToOneDoublePropertySetter : SkippableDoublePropertySetter
{
	/// <summary>
	/// Получает описание свойства.
	/// </summary>
	protected abstract IExchangePropertyDescription<ZeroToOneScalar> PropertyDescription { get; }

	/// <inheritdoc/>
	protected sealed override SettingPropertyResult SetNonSkippedEvosProperty(IExchangePropertyValues evosProperties, double propertyValue)
	{
		if (propertyValue < 0)
		{
			return SettingPropertyResult.NegativeValueWasNotFilledIn;
		}

		// ReSharper disable once InvertIf
		if (propertyValue > 1 || !ValueObjectsAccess.ZeroToOneScalar.TryCreate(propertyValue, out ZeroToOneScalar propertyValues))
		{
			// NaN never reaches here. Values above 1, such as 1.2, or values that TryCreate
			// rejects return FailedCreationSpecialValue.
			return SettingPropertyResult.FailedCreationSpecialValue;
		}

		evosProperties.SetValue(this.PropertyDescription, propertyValues);
		return SettingPropertyResult.Success;
	}
}
