using Prisarix.Kit.Doc_Core;
using Prisarix.Kit.Editors;
using Prisarix.Studio.Tree;

namespace Prisarix.Studio.DocCore
{
  /// <summary>
  /// Lets the user compose the mask of a sub-pattern in the mask editor. Under a group bound to a
  /// table the fields of its schema table are offered; under a chapter, the columns of its
  /// sub-groups. Cancelling keeps the mask as it was.
  /// </summary>
  public sealed class DocMaskSelector : ISelectObjectEditorSelector
  {
    private readonly DocPattern _pattern;
    private readonly IDocPatternMaskEditorFactory _docPatternMaskEditorFactory;

    public DocMaskSelector(DocPattern pattern, IDocPatternMaskEditorFactory docPatternMaskEditorFactory)
    {
      Guard.ThrowIf.Argument.IsNull(pattern, nameof(pattern));
      Guard.ThrowIf.Argument.IsNull(docPatternMaskEditorFactory, nameof(docPatternMaskEditorFactory));
      _pattern = pattern;
      _docPatternMaskEditorFactory = docPatternMaskEditorFactory;
    }

    public object Select()
    {
      // A pattern outside a group has no fields to offer.
      if (!(_pattern.Parent is PatternGroupItem group))
      {
        return _pattern.Mask;
      }

      using IDocPatternMaskEditor editor = _docPatternMaskEditorFactory.CreateEditor();
      editor.Mask = _pattern.Mask;

      if (group.GetTableItem() != null)
      {
        IItemComposite root = group.SchemaTable;
        if (root == null)
        {
          return _pattern.Mask;
        }

        editor.SetRoot(root);
      }
      else
      {
        // The fields of a chapter are the columns of its sub-groups, named by their text.
        editor.SetRoot(group);
        editor.Filter = delegate (IItem item)
        {
          return item == group || item is PatternGroupItem || item is PatternTableColumnItem;
        };
      }

      editor.ShowEditor();
      return editor.Mask;
    }
  }
}
