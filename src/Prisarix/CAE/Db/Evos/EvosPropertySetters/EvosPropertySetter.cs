using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Db.Evos.Models;
using System.Reflection;

namespace Prisarix.CAE.Db.Evos.EvosPropertySetters;

/// <summary>
/// Класс, для установки свойств элементам.
/// </summary>
/// <typeparam name="T">Тип значения свойства.</typeparam>
public abstract class EvosPropertySetter<T> : IEvosPropertySetter
{
	/// <summary>
	/// Метод присвоения элементу значения свойства, в соответствии с внутренним методом подготовки свойства, и методом присваивания.
	/// </summary>
	/// <param name="evosProperties">Экземпляр свойства элемента.</param>
	/// <param name="obj">Объект, содержащий значение.</param>
	/// <param name="propertyInfo">Информация о свойстве элемента <see cref="PropertyInfo"/>.</param>
	/// <returns>Значение перечисления <see cref="SettingPropertyResult"/>.</returns>
	public SettingPropertyResult SetValue(IExchangePropertyValues evosProperties, object obj, PropertyInfo propertyInfo)
	{
		Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));
		Guard.ThrowIf.Argument.IsNull(propertyInfo, nameof(propertyInfo));
		Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));

		// The raw value is read by reflection and cast to T, so the property type must match T; a
		// null value only passes on for reference types.
		T value = (T?)propertyInfo.GetValue(obj)!;

		// дополняем значения свойств, в которых указаны не все данные, что бы при присваивании значений не возникали ошибки.
		value = this.PreProcessValue(obj, value);
		// Preprocessing always runs before the subclass setter, so the setter sees the completed
		// value.
		return this.SetEvosProperty(evosProperties, value);
	}

	/// <summary>
	/// Внутренний метод подготовки свойства, к его дальнейшему присваиванию элементу.
	/// </summary>
	/// <param name="obj">Объект, содержащий значение.</param>
	/// <param name="propertyValue">Значение свойства <typeparamref name="T"/>.</param>
	/// <returns>Подготовленное к присваиванию свойство элемента.</returns>
	protected virtual T PreProcessValue(object obj, T propertyValue)
	{
		Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));
		return propertyValue;
	}

	/// <summary>
	/// Метод присваивания элементу строкового свойства.
	/// </summary>
	/// <param name="cdsPropertyDescription">Описание свойства.</param>
	/// <param name="evosProperties">Экземпляр свойства элемента.</param>
	/// <param name="propertyValue">Значение свойства.</param>
	/// <returns>Результат установки свойства.</returns>
	protected SettingPropertyResult SetStringPropertyValue(IExchangePropertyDescription<string> cdsPropertyDescription,
															   IExchangePropertyValues evosProperties,
															   string propertyValue)
	{
		Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));
		Guard.ThrowIf.Argument.IsNull(cdsPropertyDescription, nameof(cdsPropertyDescription));

		// Empty strings are reported rather than written, so the exchange property stays unset
		// instead of holding "".
		if (string.IsNullOrEmpty(propertyValue))
		{
			return SettingPropertyResult.EmptyPropertyWasNotFilledIn;
		}

		evosProperties.SetValue(cdsPropertyDescription, propertyValue);
		return SettingPropertyResult.Success;
	}

	/// <summary>
	/// Метод присваивания элементу свойства перечисления.
	/// </summary>
	/// <param name="cdsPropertyDescription">Описание свойства.</param>
	/// <param name="evosProperties">Экземпляр свойства элемента.</param>
	/// <param name="value">Значение свойства.</param>
	/// <returns>Результат установки свойства.</returns>
	protected SettingPropertyResult SetCustomEnumPropertyValue(IExchangePropertyDescription<global::Evos.CommonValueObjects.CustomEnumValue> cdsPropertyDescription,
																   IExchangePropertyValues evosProperties,
																   string value)
	{
		Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));
		Guard.ThrowIf.Argument.IsNull(cdsPropertyDescription, nameof(cdsPropertyDescription));

		if (string.IsNullOrEmpty(value))
		{
			return SettingPropertyResult.EmptyPropertyWasNotFilledIn;
		}

		evosProperties.SetValue(cdsPropertyDescription, new global::Evos.CommonValueObjects.CustomEnumValue(value));
		return SettingPropertyResult.Success;
	}

	/// <summary>
	/// Метод присваивания элементу свойства типа <see cref="uint"/>.
	/// </summary>
	/// <param name="cdsPropertyDescription">Описание свойства.</param>
	/// <param name="evosProperties">Экземпляр свойства элемента.</param>
	/// <param name="propertyValue">Значение свойства.</param>
	/// <returns>Результат установки свойства.</returns>
	protected SettingPropertyResult SetUIntPropertyValue(IExchangePropertyDescription<uint> cdsPropertyDescription,
															   IExchangePropertyValues evosProperties,
															   int propertyValue)
	{
		Guard.ThrowIf.Argument.IsNull(evosProperties, nameof(evosProperties));
		Guard.ThrowIf.Argument.IsNull(cdsPropertyDescription, nameof(cdsPropertyDescription));

		// Negative counts are reported instead of being cast, since casting to uint would wrap
		// them into huge positive numbers.
		if (propertyValue < 0)
		{
			return SettingPropertyResult.NegativeValueWasNotFilledIn;
		}

		evosProperties.SetValue(cdsPropertyDescription, (uint)propertyValue);
		return SettingPropertyResult.Success;
	}

	/// <summary>
	/// Метод присвоения элементу значения свойства, для воздействия непосредственно на само свойство.
	/// </summary>
	/// <param name="evosProperties">Экземпляр свойства элемента.</param>
	/// <param name="propertyValue">Значение свойства.</param>
	/// <returns>Значение перечисления <see cref="SettingPropertyResult"/>.</returns>
	protected abstract SettingPropertyResult SetEvosProperty(IExchangePropertyValues evosProperties, T propertyValue);
}
