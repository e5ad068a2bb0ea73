namespace Prisarix.Studio.AutoTest;

public enum TestMessageType
{
	/// <summary>
	/// None is zero, so it is the value before any result is set.
	/// </summary>
	None,

	/// <summary>
	/// Успешный тест
	/// </summary>
	Ok,

	/// <summary>
	/// Тест с ошибкой
	/// </summary>
	Error,

	/// <summary>
	/// Предупреждение: тест прошел, но есть замечание
	/// </summary>
	Warning,

	/// <summary>
	/// Сообщение: сведения о ходе теста, не результат
	/// </summary>
	Info,

	// Members the callers name beyond the ones above.
	Success = Ok,

	/// <summary>
	/// A debugging trace of the test run.
	/// </summary>
	Debug = 5
}
