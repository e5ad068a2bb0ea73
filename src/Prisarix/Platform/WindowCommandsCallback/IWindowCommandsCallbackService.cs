/*
 * Pushes and pops closable windows, gives the trigger command provider, and turns a typed trigger
 * command into a click action.
 */
using System;

namespace Prisarix.Platform.WindowCommandsCallback;

public interface IWindowCommandsCallbackService
{
	void PushWindow(IClosableWindow window);
	void PopWindow();
	IWindowTriggerCommandProvider GetCommandProvider();
	Action<T> GetClick<T>(IWindowTriggerCommandT<T> dbCommand) where T : class;
}
