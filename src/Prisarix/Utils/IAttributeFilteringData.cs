using System;
using System.Collections.Generic;

namespace Prisarix.Utils;

/// <summary>
/// Интерфейс для типов, предоставляющих данные для фильтрации по атрибутаму
/// </summary>
public interface IAttributeFilteringData
{
	/// <summary>
	/// Возвращает все типы с атрибутом
	/// </summary>
	/// <param name="attributeType">Тип аттрибута</param>
	IEnumerable<Type> GetTypesWithAttribute(Type attributeType);
}
