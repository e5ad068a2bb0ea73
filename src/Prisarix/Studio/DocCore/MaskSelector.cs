/*
 * Editor selector that delegates picking a column's mask to that column item. The column must not
 * be null.
 */
using Prisarix.Kit.Doc_Core;

namespace Prisarix.Studio.DocCore
{
  public class MaskSelector : Prisarix.Kit.Editors.ISelectObjectEditorSelector
  {
    private readonly PatternTableColumnItem _columnItem;
    public MaskSelector(PatternTableColumnItem columnItem)
    {
      Guard.ThrowIf.Argument.IsNull(columnItem, nameof(columnItem));
      _columnItem = columnItem;
    }

    public object Select() => _columnItem.SelectMask();
  }
}
