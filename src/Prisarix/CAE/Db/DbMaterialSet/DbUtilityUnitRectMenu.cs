/*
 * Supplies the rect property grid toolbar for a utility unit, with a single remove button bound to
 * the selected object. Clicking it removes the unit from its parent without asking for
 * confirmation. It then raises RectChildren on the parent kit so the grid refreshes its child
 * list.
 */
using System.Collections.Generic;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.Data;
using Prisarix.Platform;

namespace Prisarix.CAE.Db.DbMaterialSet
{
    public class DbUtilityUnitRectMenu : IRectPropertyGridMenuProvider
    {
        #region IPropertyGridMenuProvider Members

        public List<RectPropertyGridButtonCommandItem> GetToolStripItems(object selectedObject)
        {
            List<RectPropertyGridButtonCommandItem> result = new List<RectPropertyGridButtonCommandItem>();

            //Кнопка "Удалить"
            RectPropertyGridButtonCommandItem removeItem = new RectPropertyGridButtonCommandItem(PlatformLocalizationDictionary.l_MainContextMenu_RemoveElement, Platform.Images.Delete, selectedObject, true);
            removeItem.Click += DelClick;
            result.Add(removeItem);
            return result;
        }

        private void DelClick(object sender, RectPropertyGridButtonEventArg? e)
        {
            // Acts only on a DbUtilityUnit that still has a parent. Anything else is ignored.
            if (e?.SelectedObject is DbUtilityUnit item && item.Parent is not null)
            {
                // The parent is read before removal, so the notification still reaches it even if
                // removal detaches the unit.
                DbKitItem utilitySet = item.Parent as DbKitItem;

                item.Parent.Children.Remove(item);

                if (utilitySet is not null)
                {
                    utilitySet.InvokePropertyChanged("RectChildren");
                }
            }
        }

        #endregion
    }
}
