using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Evos.Api.Model;

namespace Prisarix.CAE.Db.Evos.Models;

/// <summary>
/// Класс результата выполнения команды экспорта свойств объекта.
/// </summary>
public sealed class ExportObjectPropertiesResult
{
	/// <summary>
	/// Класс результата выполнения команды экспорта свойств объекта.
	/// </summary>
	/// <param name="propertyContainer">Заполненная обертка свойства.</param>
	/// <param name="issues">Список свойств, чьи значения невозможно вычислить.</param>
	public ExportObjectPropertiesResult(IExchangePropertyContainer propertyContainer, IReadOnlyList<PropertyExportIssue> issues)
	{
		Guard.ThrowIf.Argument.IsNull(propertyContainer, nameof(propertyContainer));
		Guard.ThrowIf.Argument.IsNull(issues, nameof(issues));

		// The container is exposed read-only so consumers of the result cannot change the exported
		// values.
		PropertyContainer = propertyContainer.AsReadOnly();
		Issues = issues;
	}

	/// <summary>
	/// Получает заполненную обертку свойства.
	/// </summary>
	public IReadOnlyExchangePropertyContainer PropertyContainer { get; }

	/// <summary>
	/// Получает список свойств, чьи значения невозможно вычислить.
	/// </summary>
	public IReadOnlyList<PropertyExportIssue> Issues { get; }

	/// <summary>
	/// Получает свойства, чьи значения невозможно вычислить (свойства из <see cref="Issues"/> по порядку).
	/// </summary>
	public IEnumerable<PropertyInfo> UnsetProperties => Issues.Select(issue => issue.Property);

	/// <inheritdoc/>
	public override string ToString() => $"PropertyContainer: {PropertyContainer}\n  Unset properties: [\n    {string.Join(",\n    ", Issues.Select(issue => issue.Property.Name))}\n  ]";
}
