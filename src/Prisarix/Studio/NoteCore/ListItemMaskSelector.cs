/*
 * Lets the user edit a string list item's object mask in a mask editor made by the factory on each
 * call. Without a sub-object schema table the current Mask comes back and the editor is never
 * shown. Otherwise the editor is rooted at that table, shown, and whatever mask it then holds is
 * returned.
 */
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Kit.Editors;

namespace Prisarix.Studio.NoteCore
{
    /// <summary>
    /// Селектор маски объекта
    /// </summary>
    public class ListItemMaskSelector : ISelectObjectEditorSelector
	{
        private readonly INoteStringListItem _listItem;
        private readonly IDocPatternMaskEditorFactory _docPatternMaskEditorFactory;

		public ListItemMaskSelector(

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
            // Seeding the editor with the current Mask means an unchanged editor returns the same
            // value; disposal covers both returns.
            using (IDocPatternMaskEditor editor = _docPatternMaskEditorFactory.CreateEditor())
            {
                editor.Mask = _listItem.Mask;
                var table = _listItem.SubObjectsSchemaTable;
                if (table == null)
                    return _listItem.Mask;
                editor.SetRoot(table);
                editor.ShowEditor();

                return editor.Mask;
            }
        }
	}
}
