/*
 * Marks the start and end of a CAD command, with matching events, and asks whether one is running,
 * optionally warning the user.
 */
using System;

namespace Prisarix.Platform.PlatformIfaces;

public interface ICadCommandChecker
{
	void StartCommand();
	void EndCommand();
	bool CheckIsCommandStarted(bool showWarning);

	event EventHandler StartCommandEvent;
	event EventHandler EndCommandEvent;
}
