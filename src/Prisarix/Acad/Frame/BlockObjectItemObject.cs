/*
 * Wraps a block object so the property tree can show it. The constructor snapshots the records in
 * the block's Data, then builds a BlockObjectItemType holding one BlockObjectItemProperty per
 * record. ItemPropertes reads those properties back, filtered to that type.
 */
using Prisarix.Acad.Objects;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.Acad.Frame;

public sealed class BlockObjectItemObject : ItemComposite, IItemObject
{
	private readonly List<BlockObjectRecord> _blockObjectRecords;

	public BlockObjectItemObject(AcadBlockObject blObj)
	{
		_blockObjectRecords = blObj.Data.Values.ToList();
		Object = blObj;
		BuildItemType();
	}

	public List<BlockObjectItemProperty> ItemPropertes
	{
		// Builds a new list on every read, so adding to or removing from the result does not
		// change ItemType.
		get { return ItemType.ItemPropertes.OfType<BlockObjectItemProperty>().ToList(); }
	}

	private void BuildItemType()
	{
		ItemType = new BlockObjectItemType();
		foreach (var blockObjectRecord in _blockObjectRecords)
			ItemType.ItemPropertes.Add(new BlockObjectItemProperty(blockObjectRecord));
	}

	public IItemType ItemType { get; private set; }

	public void SaveObject(object objectToSave)
	{
	}

	public object Object { get; }

	public void StopUpdate()
	{
	}

	public void BeginUpdate()
	{
	}
}
