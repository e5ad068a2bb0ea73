/*
 * One named record of a block object. Construction looks up its display info and reads its current
 * text from the block; setting Text writes back through the block object.
 */
using Prisarix.Acad.Objects;
using Prisarix.Utils;

namespace Prisarix.Acad.Frame;

public sealed class BlockObjectRecord
{
	private readonly AcadBlockObject _object;
	private string _text;

	public BlockObjectRecord(string blockName, string recordName, AcadBlockObject obj)
	{
		BlockName = blockName;
		var service = CwPlatform.ResolveNotNull<IBlockRecordsService>();
		BlockRecordInfo recordBlockInfo = service.GetRecordInfo(recordName);
		RecordName = recordName;
		_object = obj;
		BlockRecordInfo = recordBlockInfo;
		_text = _object.GetBlockDataText(BlockName, RecordName);
	}

	public string Text
	{
		get { return _text; }
		set
		{
			if (_text == value) return;
			// Equal values skip the write. The cache changes only when the block object reports
			// success, so a refused write leaves Text at its old value.
			if (_object.SetBlockDataText(BlockName, RecordName, value)) _text = value;
		}
	}

	public string RecordName { get; }

	public string BlockName { get; }

	public BlockRecordInfo BlockRecordInfo { get; }
}
