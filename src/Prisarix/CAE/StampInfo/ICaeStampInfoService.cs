/*
 * Combines custom field values and the project-service role with a settable StampType.
 */
using System;
using Prisarix.Utils;

namespace Prisarix.CAE.StampInfo;

public interface ICaeStampInfoService : ICustomFieldValuesSource, IAppProjectService
{
	public Type StampType { get; set; }
}
