using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.Models;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters;

/// <summary>
/// Класс установщика свойства, для значений которого допускаются пропуск.
/// </summary>
public abstract class SkippableDoublePropertySetter : EvosPropertySetter<double>
{
	/// <summary>
	/// Метод установки свойства, значение которого не пропускается.
	/// </summary>
	/// <param name="evosProperties">Экземпляр свойства элемента.</param>
	/// <param name="propertyValue">Значение свойства.</param>
	/// <returns>Результат установки значения.</returns>
	protected abstract SettingPropertyResult SetNonSkippedEvosProperty(IExchangePropertyValues evosProperties, double propertyValue);

	/// <inheritdoc/>
	protected sealed override SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, double propertyValue)
	{
		Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));

		// NaN marks an optional value as absent: it is skipped on purpose and never checked for
		// range.
		if (double.IsNaN(propertyValue))
		{
			this.OnSkipping(evosProperties);
			return SettingPropertyResult.OptionalSkipped;
		}

		return this.SetNonSkippedEvosProperty(evosProperties, propertyValue);
	}

	/// <summary>
	/// Метод, выполняемый, когда свойство пропускается.
	/// </summary>
	/// <param name="evosProperties">Экземпляр свойства элемента.</param>
	protected virtual void OnSkipping(IExchangePropertyValues evosProperties)
	{
	}
}
