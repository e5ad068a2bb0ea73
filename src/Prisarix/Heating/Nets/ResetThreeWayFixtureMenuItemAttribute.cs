/*
 * Provides a context-menu attribute that offers one command to reset a property to
 * DbTap.EmptyObjRef.
 */
using Prisarix.Kit.Localization;
using Prisarix.Platform.Localization;
using Prisarix.PipingDB.Valves;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using System.Collections.Generic;
using System.ComponentModel;
using RST = Prisarix.Platform.Localization.LocalizationManagerExtension;

namespace Prisarix.Heating.Nets;
/// <summary>
/// Сбросить выбор переключателя
/// </summary>
public class ResetThreeWayFixtureMenuItemAttribute : AdvancedMenuItemAttribute
{
  public override IEnumerable<ContextMenuCommandItem> GetMenuItems(PropertyDescriptor property, object instance)
  {
    List<ContextMenuCommandItem> item = new List<ContextMenuCommandItem>();
    ContextMenuCommandItem i = new ContextMenuCommandItem("resetStr", RST.GetLocalizedString(KitLocalizationDictionary.UseDefault), null, null);
    // A new single-item list is built on each request. Clicking the item writes DbTap.EmptyObjRef
    // through the property descriptor onto the instance captured here.
    i.ClickDelegate +=
      args =>
      {
        property.SetValue(instance, DbTap.EmptyObjRef);
      };

    item.Add(i);
    return item;
  }
}
