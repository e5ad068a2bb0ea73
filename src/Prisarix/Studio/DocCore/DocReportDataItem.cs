/*
 * Serializable tree node with a localized caption that holds a report's saved record items.
 */
using Prisarix.Kit.Localization;

namespace Prisarix.Studio.DocCore
{
  [Prisarix.Studio.Reflection.ItemSerializable]
  public class DocReportDataItem : Prisarix.Studio.Tree.ItemComposite
  {
    public DocReportDataItem()
    {
      Text = Platform.Localization.LocalizationManagerExtension.GetLocalizedString(KitLocalizationDictionary.Данные);
    }
  }
}
