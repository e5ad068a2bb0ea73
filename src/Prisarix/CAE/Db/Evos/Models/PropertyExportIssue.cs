using System.Reflection;

namespace Prisarix.CAE.Db.Evos.Models;

/// <summary>
/// Класс проблемы с одним из свойств, устанавливаемых при экспорте объекта базы данных.
/// </summary>
public sealed class PropertyExportIssue
{
	/// <summary>
	/// Класс проблемы с одним из свойств, устанавливаемых при экспорте объекта базы данных.
	/// </summary>
	public PropertyExportIssue(PropertyInfo property, SettingPropertyResult result)
	{
		// Property is required because the issue report prints its Name.
		Guard.ThrowIf.Argument.IsNull(property, nameof(property));

		Property = property;
		Result = result;
	}

	/// <summary>
	/// Свойство, при установке которого возникли проблемы.
	/// </summary>
	public PropertyInfo Property { get; }

	/// <summary>
	/// Результат установки свойства.
	/// </summary>
	public SettingPropertyResult Result { get; }
}
