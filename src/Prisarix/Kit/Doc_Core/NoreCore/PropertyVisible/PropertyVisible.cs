/*
 * Visibility filters for item properties, each wrapping a note item given to its constructor (null
 * is rejected) and computing Visible from that item's state. NoteStringListItem names them in
 * DynamicPropertyFilter attributes to show its grouping settings only when they apply.
 */
namespace Prisarix.Kit.Doc_Core.NoreCore.PropertyVisible
{
	public class PropertyVisible
	{
		#region NoteStringItem
		public sealed class NoteStringItemHasChildren : Kit.Reflection.IFilterPropertyProvider
		{
			private readonly INoteStringItem _item;

			public NoteStringItemHasChildren(INoteStringItem item)
			{
				Guard.ThrowIf.Argument.IsNull(item, nameof(item));
				_item = item;
			}
			public bool Visible => _item.HasChildren;
		}

		public sealed class NoteStringItemIsDigit : Kit.Reflection.IFilterPropertyProvider
		{
			private readonly INoteStringItem _item;

			public NoteStringItemIsDigit(INoteStringItem item)
			{
				Guard.ThrowIf.Argument.IsNull(item, nameof(item));
				_item = item;
			}
			public bool Visible => _item.IsDigit;
		}

		public sealed class NoteStringItemIsNotCeilRoundDigit : Kit.Reflection.IFilterPropertyProvider
		{
			private readonly INoteStringItem _item;

			public NoteStringItemIsNotCeilRoundDigit(INoteStringItem item)
			{
				Guard.ThrowIf.Argument.IsNull(item, nameof(item));
				_item = item;
			}
			/// <summary>
			/// Visible only for digit items that do not use ceiling rounding.
			/// </summary>
			public bool Visible => !_item.CeilRound && _item.IsDigit;
		}
		#endregion

		#region NoteStringListItem
		public sealed class SubObjectIsNotNull : Kit.Reflection.IFilterPropertyProvider
		{
			private readonly INoteStringListItem _item;

			public SubObjectIsNotNull(INoteStringListItem item)
			{
				Guard.ThrowIf.Argument.IsNull(item, nameof(item));
				_item = item;
			}

			/// <summary>
			/// SubObjectType is non-null only when ObjectList resolves to a field whose elements
			/// have a known type, so the grouping settings appear only then.
			/// </summary>
			public bool Visible => _item.SubObjectType != null;
		}

		public sealed class NoteStringListItemSubObjectIsNotNullAndAllowStraightening : Kit.Reflection.IFilterPropertyProvider
		{
			private readonly INoteStringListItem _item;

			public NoteStringListItemSubObjectIsNotNullAndAllowStraightening(INoteStringListItem item)
			{
				Guard.ThrowIf.Argument.IsNull(item, nameof(item));
				_item = item;
			}

			/// <summary>
			/// The splitter is shown only when grouping applies and straightening is switched on.
			/// </summary>
			public bool Visible => _item.SubObjectType != null && _item.AllowStraightening;
		}
		#endregion
	}
}
