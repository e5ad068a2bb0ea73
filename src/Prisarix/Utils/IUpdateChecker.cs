namespace Prisarix.Utils;

/// <summary>
/// Интерфейс проверок обновлений
/// </summary>
public interface IUpdateChecker
{
	/// <summary>
	/// Признак -- Не уведомлять о новом обновлении (интерфейсы и дата провайдеры не должны разруливать этот флаг)
	/// </summary>
	bool IsNotifyNewVersion
	{
		// Settable. According to its summary, interfaces and data providers must not handle this
		// flag themselves.
		get;
		set;
	}

	/// <param name="isAuto">Значение признака того, что проверка обновлений вызывается автоматически</param>
	void CheckUpdates(bool isAuto);
}
