using Evos.Api.Model.Output;

namespace Prisarix.CAE.Db.Evos.Models;

/// <summary>
/// Класс полезной нагрузки результата выполнения команды экспорта свойств объекта.
/// </summary>
public sealed class ExportObjectPropertiesOutputPayload : OutputPayload
{
	/// <summary>
	/// Класс полезной нагрузки результата выполнения команды экспорта свойств объекта.
	/// </summary>
	/// <param name="result">Результат.</param>
	public ExportObjectPropertiesOutputPayload(ExportObjectPropertiesResult result)
	{
		// The result is required because Message is built from it on every read.
		Guard.ThrowIf.Argument.IsNull(result, nameof(result));
		Result = result;
	}

	/// <summary>
	/// Получает результат выполнения команды экспорта свойств объекта.
	/// </summary>
	public ExportObjectPropertiesResult Result { get; }

	/// <inheritdoc/>
	public override string Message => Result.ToString();
}
