namespace Prisarix.Studio.AutoTest;

/// <summary>
/// Автотесты
/// </summary>
public enum AutoTestStatusEnum
{
	/// <summary>
	/// Не запускался
	/// </summary>
	NotRunned,
 
	/// <summary>
	/// Успех
	/// </summary>
	Success,

	/// <summary>
	/// Провал
	/// </summary>
	Failed,

	/// <summary>
	/// Игнорирован
	/// </summary>
	Ignored,

	/// <summary>
	/// Выполняется
	/// </summary>
	Processing,

	/// <summary>
	/// Состояние неизвестно (тест не запускался); то же, что <see cref="NotRunned"/>
	/// </summary>
	Unknown = NotRunned,

	/// <summary>
	/// Провал; то же, что <see cref="Failed"/>
	/// </summary>
	Fail = Failed
}
