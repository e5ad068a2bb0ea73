using System;
using System.ComponentModel;

namespace Prisarix.Platform.UI.Updater;

/// <summary>
/// Результат асинхронной проверки обновлений: ответ сервера строкой.
/// </summary>
public class CheckUpdatesCompletedEventArgs : AsyncCompletedEventArgs
{
	private readonly object[] _results;

	public CheckUpdatesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
		: base(exception, cancelled, userState)
	{
		_results = results;
	}

	/// <summary>
	/// Ответ сервера; после неудачного или отменённого вызова бросает его исключение.
	/// </summary>
	public string Result
	{
		get
		{
			RaiseExceptionIfNecessary();
			return (string)_results[0];
		}
	}
}
