/*
 * Describes the item type behind block record properties: a fixed name, BlockObjectRecord as the
 * underlying type, and a property list that BlockObjectItemObject fills. The block records service
 * is resolved once, at construction.
 */
using Prisarix.Reflection;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Prisarix.Acad.Frame;

internal sealed class BlockObjectItemType : ItemType
{
	private readonly IBlockRecordsService _blockRecordsService;
	public override List<IItemProperty> ItemPropertes { get; } = new List<IItemProperty>();

	public BlockObjectItemType()
	{
		Name = "BlockObjectItemType";
		_blockRecordsService = CwPlatform.ResolveNotNull<IBlockRecordsService>();
	}

	public override object Editor
	{
		get { return null; }
		set { }
	}

	public override Type Type => typeof(BlockObjectRecord);

	public override TypeConverter TypeConverter
	{
		// Hands out a new ExpandableObjectConverter on each read.
		get { return new ExpandableObjectConverter(); }
		set { }
	}

	/// <summary>
	/// Category order follows the service's Compare, so CategoriesOrderInfo numbers decide it.
	/// </summary>
	public override Comparison<string> CategoryComparison => _blockRecordsService.Compare;
}
