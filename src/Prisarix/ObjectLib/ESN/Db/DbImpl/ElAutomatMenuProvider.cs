/*
 * Adds one context-menu item for selected data objects. Clicking it passes them to
 * SetValuesToAutomat on the IAutoDbValueSetterService.
 */
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.AutoDbValueSetter;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    public sealed class ElAutomatMenuProvider : IDataTypeContextMenu
    {
        /// <summary>
        /// A new list is built on each call, and dataObjects is not examined, so the item is
        /// offered for any selection.
        /// </summary>
        List<DataTypeContextMenuItem> IDataTypeContextMenu.GetItems(List<IDataObject> dataObjects)
        {
            List<DataTypeContextMenuItem> retValue = new List<DataTypeContextMenuItem>();

            DataTypeContextMenuItem itemAskAbout =
                new DataTypeContextMenuItem(
                    name: "_setParamsFromReferenceData",
                    text: WireCommonLocalizationDictionary.УстановитьВсеПараметрыПоСправочнымДанным.GetLocalizedString(),
                    click: SetParamsFromReferenceDataClick)
                {
                    Image = ElectricaImages.edit
                };

            retValue.Add(itemAskAbout);
            return retValue;
        }

        /// <summary>
        /// The service is resolved when the item is clicked, not when the menu is built.
        /// </summary>
        private void SetParamsFromReferenceDataClick(List<IDataObject> objects)
        {
            CwPlatform.ResolveNotNull<IAutoDbValueSetterService>()
                .SetValuesToAutomat(objects);
        }
    }
}
