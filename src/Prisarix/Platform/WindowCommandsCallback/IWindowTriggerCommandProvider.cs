using System;
using System.Collections.Generic;


namespace Prisarix.Platform.WindowCommandsCallback;

/// <summary>
/// Предоставляет возможность проставлять зависимости от той или иной команды.
/// </summary>
public interface IWindowTriggerCommandProvider
{
	/// <summary>
	/// Тип окна WindowType. Определяет какое именно окно предусловием трюггера является
	/// для команд.
	/// </summary>
	Type WindowType
	{
		// A Type rather than an instance, so one provider serves every window of that type with
		// the same command list.
		get;
	}

	/// <summary>
	/// Возвращает все разрешенные команды для WindowType
	/// </summary>
	IReadOnlyList<IWindowTriggerCommand> GetCommands();
}
