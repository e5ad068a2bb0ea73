/*
 * Sets a required fraction property. Negative input and input above 1 are refused with different
 * results. A value in range is wrapped as a ZeroToOneScalar and written to the subclass's property
 * description.
 */
using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters;

/// <summary>
/// Класс установщика свойств с типом данных ZeroToOneScalar.
/// </summary>
public abstract class ZeroToOneDoublePropertySetter : EvosPropertySetter<double>
{
	/// <summary>
	/// Получает описание свойства.
	/// </summary>
	protected abstract IExchangePropertyDescription<ZeroToOneScalar> PropertyDescription { get; }

	/// <inheritdoc/>
	protected sealed override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, double propertyValue)
	{
		Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));

		if (propertyValue < 0)
		{
			return SettingPropertyResult.NegativeValueWasNotFilledIn;
		}

		// NaN is not filtered first here: it fails both comparisons, so TryCreate decides it. For
		// example, 0.5 passes and 1.5 fails.
		if (propertyValue > 1 || !ValueObjectsAccess.ZeroToOneScalar.TryCreate(propertyValue, out ZeroToOneScalar propertyScalarValue))
		{
			return SettingPropertyResult.FailedCreationSpecialValue;
		}

		evosProperties.SetValue(this.PropertyDescription, propertyScalarValue);
		return SettingPropertyResult.Success;
	}
}
