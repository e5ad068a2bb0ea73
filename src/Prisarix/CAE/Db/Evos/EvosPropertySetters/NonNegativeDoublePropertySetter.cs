using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.Models;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters;

/// <summary>
/// Класс установщика неотрицательных вещественных свойств, значения которых не могут быть пропущены.
/// </summary>
/// <typeparam name="TPropertyValue">Тип значения свойства.</typeparam>
public abstract class NonNegativeDoublePropertySetter<TPropertyValue> : EvosPropertySetter<double>
{
	/// <summary>
	/// Получает описание свойства <typeparamref name="TPropertyValue"/>.
	/// </summary>
	protected abstract IExchangePropertyDescription<TPropertyValue> PropertyDescription { get; }

	/// <summary>
	/// Метод создает значение свойства из вещественного неотрицательного значения.
	/// </summary>
	/// <param name="propertyValue">Значение свойства в исходном типе.</param>
	/// <param name="evosPropertyValue">Значение свойства в выходном типе.</param>
	/// <returns>Флаг, указывающий, получилось ли корректно трансформировать значение свойства.</returns>
	protected abstract bool TryCreatePropertyValue(double propertyValue, out TPropertyValue evosPropertyValue);

	/// <inheritdoc/>
	protected sealed override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, double propertyValue)
	{
		Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));

		// Checked before conversion so negative input gets its own result code rather than a
		// generic creation failure; NaN passes this test and is left to the conversion.
		if (propertyValue < 0)
		{
			return SettingPropertyResult.NegativeValueWasNotFilledIn;
		}

		// A failed conversion leaves the property unset and is reported as a creation failure.
		if (!this.TryCreatePropertyValue(propertyValue, out TPropertyValue? propertyValues))
		{
			return SettingPropertyResult.FailedCreationSpecialValue;
		}

		evosProperties.SetValue(this.PropertyDescription, propertyValues);
		return SettingPropertyResult.Success;
	}
}
