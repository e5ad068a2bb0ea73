/*
 * Editor selector that delegates picking a mask coefficient to the table column it was created
 * for.
 */
using Prisarix.Kit.Doc_Core;

namespace Prisarix.Studio.DocCore
{
  public class MaskCoefSelector
    : Prisarix.Kit.Editors.ISelectObjectEditorSelector
  {
    private readonly PatternTableColumnItem _columnItem;
    public MaskCoefSelector(PatternTableColumnItem columnItem)
    {
      _columnItem = columnItem;
    }
    public object Select()
    {
      return _columnItem.SelectMaskCoef();
    }
  }
}
