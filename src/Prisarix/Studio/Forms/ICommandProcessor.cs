/*
 * Runs commands either synchronously or as a BeginProcess and EndProcess pair sharing an
 * IAsyncResult.
 */
using System;

namespace Prisarix.Studio.Forms
{
	public interface ICommandProcessor
	{
		void Process(ICommand command);

		IAsyncResult BeginProcess(ICommand command);

		void EndProcess(IAsyncResult result);
	}
}
