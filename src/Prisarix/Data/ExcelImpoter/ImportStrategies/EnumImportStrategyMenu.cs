/*
 * Supplies property-grid toolbar buttons that add or remove pairs of the enum mapping, acting
 * through IAddNewItem on the first selected object. Adding asks for a name in an input dialog that
 * checks it with CheckNewFileValue, then calls AddNewPair. Removing takes the selected row's
 * display name as the key to delete.
 */
using System.Collections.Generic;
using Prisarix.Data.Localization;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI;
using Prisarix.Studio.Forms;
using Prisarix.Utils;

namespace Prisarix.Data.ExcelImpoter.ImportStrategies;

internal sealed class EnumImportStrategyMenu : IPropertyGridMenuProvider
{
  List<PropertyGridButtonCommandItem> IPropertyGridMenuProvider.GetToolStripItems(List<object> objs)
  {
    // With more than one selected object no buttons are offered, since each action targets a
    // single strategy.
    if (objs.Count > 1)
    {
      return new List<PropertyGridButtonCommandItem>();
    }

    List<PropertyGridButtonCommandItem> items = new();

    PropertyGridButtonCommandItem newPairItem = new()
    {
      AutomationId = "_addNewPair",
      Image = Images.NewElement,
      Text = LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.ДобавитьНовуюПару),
      ToolTip = LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.ДобавитьНовуюПару)
    };

    newPairItem.Click += AddNewPair;

    items.Add(newPairItem);

    PropertyGridButtonCommandItem deletePairItem = new()
    {
      AutomationId = "_deletePair",
      Image = Images.Delete,
      Text = LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.УдалитьПару),
      ToolTip = LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.УдалитьПару)
    };

    deletePairItem.Click += RemovePair;
    items.Add(deletePairItem);

    return items;
  }

  private void RemovePair(object sender, PropertyGridButtonEventArg e)
  {
    IAddNewItem addNewListItem = e.GetFirst<IAddNewItem>();
    // Without a selected row there is no key to remove, so the click does nothing.
    if (e.PropertyGrid.SelectedPropertyDescriptor == null)
    {
      return;
    }

    string curName = e.PropertyGrid.SelectedPropertyDescriptor.DisplayName;
    addNewListItem.RemovePair(curName);
  }

  private void AddNewPair(object sender, PropertyGridButtonEventArg e)
  {
    IAddNewItem addNewListItem = e.GetFirst<IAddNewItem>();

    SimpleInputDialog window = new(LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.ВведитеНовоеЗначение_),
      LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.ДобавлениеНовогоЗначенияДляXLSX),
      addNewListItem.CheckNewFileValue) { Owner = sender as System.Windows.Window };

    // Cancelling the dialog leaves the pair list unchanged.
    if (window.ShowDialogOnOwner(CwPlatform.ResolveNotNull<Prisarix.Platform.FormExtension.IDialogStack>()) == false)
    {
      return;
    }

    string name = window.Result;
    addNewListItem.AddNewPair(name);
  }
}
