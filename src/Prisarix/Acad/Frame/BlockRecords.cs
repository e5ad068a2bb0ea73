/*
 * Serialized shape of the records file: record infos keyed by name, plus category order numbers.
 */
using Prisarix.Studio.Attributes;
using System;
using System.Collections.Generic;

namespace Prisarix.Acad.Frame;

[Serializable]
public sealed class BlockRecords
{
	[Serialize]
	public Dictionary<string, BlockRecordInfo> BlockRecordInfos { get; set; }

	[Serialize]
	public Dictionary<string, int> CategoriesOrderInfo { get; set; }
}
