/*
 * A space command variant whose Execute takes a list of data objects.
 */
using System.Collections.Generic;
using Prisarix.Platform.WindowCommandsCallback;

namespace Prisarix.Data.Forms.WPF;

public interface IUpdateSpaceDbCommand : IDbSpaceDbCommand
{
	void Execute(List<IDataObject> data);
}
