/*
 * Lets the user edit a note string item's mask in a mask editor made by the factory on each call.
 * It uses the item's own SchemaTable, not a sub-object table. With no table the current Mask comes
 * back unshown; otherwise the editor is rooted at the table, shown, and its final mask returned.
 */
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Kit.Editors;

namespace Prisarix.Studio.NoteCore
{

    /// <summary>
    /// Селектор маски строкового объекта выноски
    /// </summary>
    class NoteMaskSelector : ISelectObjectEditorSelector
	{
		public NoteMaskSelector(INoteStringItem stringItem, IDocPatternMaskEditorFactory docPatternMaskEditorFactory)
		{
			Guard.ThrowIf.Argument.IsNull(stringItem, nameof(stringItem));
			Guard.ThrowIf.Argument.IsNull(docPatternMaskEditorFactory, nameof(docPatternMaskEditorFactory));
			_stringItem = stringItem;
			_docPatternMaskEditorFactory = docPatternMaskEditorFactory;
		}

		public object Select()
		{
            // The editor is disposed on both return paths, including the early one.
            using (IDocPatternMaskEditor editor = _docPatternMaskEditorFactory.CreateEditor())
            {
                editor.Mask = _stringItem.Mask;
                var table = _stringItem.SchemaTable;
                if (table == null)
                    return _stringItem.Mask;
                editor.SetRoot(table);
                editor.ShowEditor();

                return editor.Mask;
            }
        }

        
        private readonly INoteStringItem _stringItem;
        private readonly IDocPatternMaskEditorFactory _docPatternMaskEditorFactory;
    }
}
