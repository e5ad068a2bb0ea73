/*
 * This selector makes database pickers offer DbPipe records.
 */
using Prisarix.Data.UI;
using Prisarix.WS.DbObjects;
using System;

namespace Prisarix.Piping.Common.Base;

public class TbVerticalTraceDbIdListSelector : IObjectTypeSelector
{
	public Type SelectType()
	{
		return typeof(DbPipe);
	}
}
