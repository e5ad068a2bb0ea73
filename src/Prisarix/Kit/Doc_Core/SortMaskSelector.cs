/*
 * Lets the user edit a group's sort mask in a mask editor rooted at that group. The filter accepts
 * only the group, its parent and table column items. Select returns the mask held by the editor
 * after ShowEditor and does not write it back to the group. The editor is disposed when Select
 * returns.
 */
using Prisarix.Kit.Editors;
using Prisarix.Kit.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Tree;

namespace Prisarix.Kit.Doc_Core
{
	public sealed
		class
		SortMaskSelector:
		ISelectObjectEditorSelector
	{
		private readonly IPatternGroupItem _groupItem;
		private readonly IDocPatternMaskEditorFactory _docPatternMaskEditorFactory;

		/// <summary>
		/// Конструктор класса <see cref="SortMaskSelector"/>
		/// </summary>
		/// <param name="groupItem">Группа</param>
		public SortMaskSelector(
			IPatternGroupItem groupItem,
			IDocPatternMaskEditorFactory docPatternMaskEditorFactory )
		{
			_groupItem = groupItem;
			_docPatternMaskEditorFactory = docPatternMaskEditorFactory;
		}

		/// <summary>
		/// Выбор маски для редактора свойств
		/// </summary>
		public
		object Select()
		{
			using
				IDocPatternMaskEditor
					editor =
						_docPatternMaskEditorFactory.CreateEditor();

			editor.Mask = _groupItem.SortMask;

			IItemComposite
				root =
					_groupItem;

			editor.SetRoot( root );

			// The group and its parent are matched by reference, while columns are matched by type
			// wherever they sit.
			editor.Filter =
				delegate( IItem item )
				{
					if ( item == _groupItem )
					{
						return
							true;
					}

					if ( item == _groupItem.Parent )
					{
						return
							true;
					}

					if ( item is
						PatternTableColumnItem )
					{
						return
							true;
					}

					return
						false;
				};

			editor
				.ShowEditor();

			return
				editor
					.Mask;
		}
	}
}
