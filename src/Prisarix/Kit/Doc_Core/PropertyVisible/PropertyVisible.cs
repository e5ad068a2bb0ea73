/*
 * Filters that decide whether dependent properties are shown. Each nested class implements
 * IFilterPropertyProvider and takes the item being edited, which Guard rejects when null. Visible
 * is recomputed from that item's current state on every read, so changing the column type,
 * rounding mode or chapter flag shows or hides properties without recreating the filter.
 */
using Prisarix.Platform.Localization;
using System.Linq;
using Prisarix.Kit.Localization;

namespace Prisarix.Kit.Doc_Core.PropertyVisible
{
	public class PropertyVisible
	{
		public sealed class ColumnTypeIsAdd : Kit.Reflection.IFilterPropertyProvider
		{
			private readonly IPatternTableColumnItem _item;

			public ColumnTypeIsAdd(IPatternTableColumnItem item)
			{
				Guard.ThrowIf.Argument.IsNull(item, nameof(item));
				_item = item;
			}

			public bool Visible
			{
				get
				{
					return _item.ColumnType == PatternGroupColumnType.ADD;
				}
			}
		}

		public sealed class ColumnTypeIsAddAndAddColumnTypeIsDigital : Kit.Reflection.IFilterPropertyProvider
		{
			private readonly IPatternTableColumnItem _item;

			public ColumnTypeIsAddAndAddColumnTypeIsDigital(IPatternTableColumnItem item)
			{
				Guard.ThrowIf.Argument.IsNull(item, nameof(item));
				_item = item;
			}

			public bool Visible
			{
				get
				{
					return _item.ColumnType == PatternGroupColumnType.ADD &&
							_item.AddColumnType == PatternGroupAddColumnType.DIGITAL;
				}
			}
		}

		public sealed class ColumnTypeIsAddAndAddColumnTypeIsString : Kit.Reflection.IFilterPropertyProvider
		{
			private readonly IPatternTableColumnItem _item;

			public ColumnTypeIsAddAndAddColumnTypeIsString(IPatternTableColumnItem item)
			{
				Guard.ThrowIf.Argument.IsNull(item, nameof(item));
				_item = item;
			}

			public bool Visible
			{
				get
				{
					return _item.ColumnType == PatternGroupColumnType.ADD &&
							_item.AddColumnType == PatternGroupAddColumnType.STRING;
				}
			}
		}


		public sealed class ParentIsPatternGroupItem : Kit.Reflection.IFilterPropertyProvider
		{
			private readonly IDocPattern _pattern;

			public ParentIsPatternGroupItem(IDocPattern pattern)
			{
				Guard.ThrowIf.Argument.IsNull(pattern, nameof(pattern));
				_pattern = pattern;
			}

			public bool Visible
			{
				get
				{
					// Only the direct parent is checked. A group item higher up does not count.
					return _pattern.Parent is IPatternGroupItem;
				}
			}
		}

		public sealed class PatternGroupItemIsNotChapter : Kit.Reflection.IFilterPropertyProvider
		{
			private readonly IPatternGroupItem _item;

			public PatternGroupItemIsNotChapter(IPatternGroupItem item)
			{
				Guard.ThrowIf.Argument.IsNull(item, nameof(item));
				_item = item;
			}

			public bool Visible
			{
				get
				{
					return !_item.IsChapter;
				}
			}
		}

		public sealed class RoundPrecisionIsVisible : Kit.Reflection.IFilterPropertyProvider
		{
			private readonly IPatternTableColumnItem _item;

			public RoundPrecisionIsVisible(IPatternTableColumnItem item)
			{
				Guard.ThrowIf.Argument.IsNull(item, nameof(item));
				_item = item;
			}

			public bool Visible
			{
				get
				{
					// Precision is shown only for an added DIGITAL column whose RoundType is
					// Round, Ceiling or Floor. Any other RoundEnum value hides it.
					if (_item.ColumnType != PatternGroupColumnType.ADD)
					{
						return false;
					}

					if (_item.AddColumnType != PatternGroupAddColumnType.DIGITAL)
					{
						return false;
					}

					return new System.Collections.Generic.List<RoundEnum> { RoundEnum.Round, RoundEnum.Ceiling, RoundEnum.Floor }.Any(t => { return t == _item.RoundType; });
				}
			}
		}
	}
}
