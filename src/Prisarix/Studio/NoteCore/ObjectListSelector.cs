/*
 * Edits a string-list item's ObjectList mask in a mask editor rooted at the item's schema table.
 * The editor tree shows only the table itself and the fields that hold a sub-list, and whatever
 * mask the editor holds once it closes becomes the result. Without a schema table, the current
 * mask comes back unchanged and the editor is never shown.
 */
using JetBrains.Annotations;
using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Kit.Editors;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.NoteCore
{
    public class ObjectListSelector : ISelectObjectEditorSelector
    {
        private readonly INoteStringListItem _listItem;
        private readonly IDocPatternMaskEditorFactory _docPatternMaskEditorFactory;

        /// <summary>
        /// Both dependencies are required; a null argument throws at construction.
        /// </summary>
        public ObjectListSelector([NotNull] INoteStringListItem listItem, [NotNull] IDocPatternMaskEditorFactory docPatternMaskEditorFactory)
        {
            Guard.ThrowIf.Argument.IsNull(listItem, nameof(listItem));
            Guard.ThrowIf.Argument.IsNull(docPatternMaskEditorFactory, nameof(docPatternMaskEditorFactory));
            _listItem = listItem;
            _docPatternMaskEditorFactory = docPatternMaskEditorFactory;
        }

        #region ISelectObjectEditorSelector implementation

        public object Select()
        {
            using (IDocPatternMaskEditor editor = _docPatternMaskEditorFactory.CreateEditor())
            {
                editor.Mask = _listItem.ObjectList;
                IItemComposite root = _listItem.SchemaTable;
                if (root == null)
                {
                    return _listItem.ObjectList;
                }
                // The root must pass the filter, or none of its fields would be reachable beneath
                // it.
                editor.Filter = delegate (IItem item)
                {
                    if (item == root)
                    {
                        return true;
                    }
                    return item is DocSchemaTableField docSchemaTableField && docSchemaTableField.HazSubList;
                };
                editor.SetRoot(root);
                editor.ShowEditor();
                // The mask is read back after ShowEditor returns, however the editor was closed.
                return editor.Mask;
            }
        }

        #endregion
    }
}
