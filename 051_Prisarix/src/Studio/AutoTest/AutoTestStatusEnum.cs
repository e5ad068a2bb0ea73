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
	Ignored
}
