/*
 * Editor selector that hands the choice of a column's document output mask to the column item
 * itself.
 */
using Prisarix.Kit.Doc_Core;

namespace Prisarix.Studio.DocCore
{
  public class DocumentOutputMaskSelector
    : Prisarix.Kit.Editors.ISelectObjectEditorSelector
  {
    private readonly PatternTableColumnItem _columnItem;

    public DocumentOutputMaskSelector(PatternTableColumnItem columnItem)
    {
      _columnItem = columnItem;
    }
    public object Select()
    {
      return _columnItem.SelectDocumentOutputMask();
    }
  }
}
