/*
 * Supplies the context menu for knife-switch data objects: a single item whose click passes the
 * selected objects to the auto value setter service.
 */
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.AutoDbValueSetter;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    public sealed class ElKnifeSwitchMenuProvider : IDataTypeContextMenu
    {
        /// <summary>
        /// An explicit interface implementation that returns the same single item for any
        /// selection; the dataObjects argument is not consulted here.
        /// </summary>
        List<DataTypeContextMenuItem> IDataTypeContextMenu.GetItems(List<IDataObject> dataObjects)
        {
            var result = new List<DataTypeContextMenuItem>();

            var setParamsItem = new DataTypeContextMenuItem(
                "_setParamsFromReferenceData",
                LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.УстановитьЗначенияПараметровПоЭталонномуИзделию),
                SetParamsFromReferenceDataClick)
            {
                Image = ElectricaImages.edit
            };

            result.Add(setParamsItem);

            return result;
        }

        /// <summary>
        /// Resolves the service from the platform container when the item is clicked, not when the
        /// menu is built, then hands it the whole list.
        /// </summary>
        private void SetParamsFromReferenceDataClick(List<IDataObject> objects)
        {
            var autoDbValueSetterService = CwPlatform.ResolveNotNull<IAutoDbValueSetterService>();

            autoDbValueSetterService.SetValuesToKnifeSwitch(objects);
        }
    }
}
