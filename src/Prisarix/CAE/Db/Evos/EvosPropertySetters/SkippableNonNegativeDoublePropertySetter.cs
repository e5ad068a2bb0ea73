using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.Models;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters;

/// <summary>
/// Класс установщика свойства, для значений которого допускаются пропуск.
/// </summary>
/// <typeparam name="TPropertyValue">Тип значения свойства.</typeparam>
public abstract class SkippableNonNegativeDoublePropertySetter<TPropertyValue> : SkippableDoublePropertySetter
{
	/// <summary>
	/// Получает описание свойства.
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
	protected sealed override SettingPropertyResult SetNonSkippedEvosProperty(IExchangePropertyValues evosProperties, double propertyValue)
	{
		// Runs only for non-NaN values; negatives are rejected before the value object is built.
		if (propertyValue < 0)
		{
			return SettingPropertyResult.NegativeValueWasNotFilledIn;
		}

		if (!this.TryCreatePropertyValue(propertyValue, out TPropertyValue? propertyValues))
		{
			return SettingPropertyResult.FailedCreationSpecialValue;
		}

		evosProperties.SetValue(this.PropertyDescription, propertyValues);
		return SettingPropertyResult.Success;
	}
}
