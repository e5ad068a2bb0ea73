/*
 * Runs work that reports through IProgressState and returns a boolean result.
 */
using System;

namespace Prisarix.Studio.Forms;

public interface IProgressShower
{
	bool Start(Action<IProgressState> work);
}
