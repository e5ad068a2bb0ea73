/*
 * Lets the user edit a string list item's group mask in a mask editor made by the factory on each
 * call. Without a sub-object schema table the current GroupMask comes back and the editor is never
 * shown. Otherwise the editor is rooted at that table, shown, and whatever mask it then holds is
 * returned.
 */
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Kit.Editors;

namespace Prisarix.Studio.NoteCore
{
	/// <summary>
	/// Селектор маски группы объектов списка параметров выноски
	/// </summary>
	public class ListItemGroupMaskSelector : ISelectObjectEditorSelector
	{
		private readonly INoteStringListItem _listItem;
		private readonly IDocPatternMaskEditorFactory _docPatternMaskEditorFactory;

		public ListItemGroupMaskSelector(

            INoteStringListItem listItem,


			IDocPatternMaskEditorFactory docPatternMaskEditorFactory)
		{
			Guard.ThrowIf.Argument.IsNull(listItem, nameof(listItem));
			Guard.ThrowIf.Argument.IsNull(docPatternMaskEditorFactory, nameof(docPatternMaskEditorFactory));
			_listItem = listItem;
			_docPatternMaskEditorFactory = docPatternMaskEditorFactory;
		}

        public object Select()
        {
            // The using block disposes the editor on both return paths, including the early one
            // when there is no table.
            using (IDocPatternMaskEditor editor = _docPatternMaskEditorFactory.CreateEditor())
            {
                editor.Mask = _listItem.GroupMask;
                var table = _listItem.SubObjectsSchemaTable;
                if (table == null)
                    return _listItem.GroupMask;
                editor.SetRoot(table);
                editor.ShowEditor();

                return editor.Mask;
            }
        }
    }
}
