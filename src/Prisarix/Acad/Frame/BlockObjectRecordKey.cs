/*
 * Pair of block and record names; Tuple supplies value equality and hashing over both.
 */
using System;

namespace Prisarix.Acad.Frame;

public sealed class BlockObjectRecordKey(string blockName, string recordName) : Tuple<string, string>(blockName, recordName)
{
	public string BlockName
	{
		get { return Item1; }
	}

	public string RecordName
	{
		get { return Item2; }
	}
}
