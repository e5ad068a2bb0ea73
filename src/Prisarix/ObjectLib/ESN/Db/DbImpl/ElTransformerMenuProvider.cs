/*
 * Adds a right-click menu for transformer records with a single item that fills in parameters from
 * reference data. Selecting the item hands the chosen objects to the platform's auto value setter
 * service.
 */
using System.Collections.Generic;
using Prisarix.CAE.Model.BoM;
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl;


public sealed class ElTransformerMenuProvider : IDataTypeContextMenu {
    /// <summary>
    /// Returns the same single item whatever objects are passed in; the item carries its command
    /// id, localized caption, click handler and edit icon.
    /// </summary>
    List<DataTypeContextMenuItem> IDataTypeContextMenu.GetItems(List<IDataObject> dataObjects) {
        List<DataTypeContextMenuItem> result = [];
        var setParamsItem = new DataTypeContextMenuItem("_setParamsFromReferenceData", WireCommon.Db.Localization.WireCommonLocalizationDictionary.ПодобратьПараметры.GetLocalizedString(), SetParamsFromReferenceDataClick) { Image = ElectricaImages.edit };
        result.Add(setParamsItem);
        return result;
    }


    /// <summary>
    /// Resolves the setter service at click time and passes it the objects the menu was opened for.
    /// </summary>
    private void SetParamsFromReferenceDataClick(List<IDataObject> objects) {
        CwPlatform.ResolveNotNull<AutoDbValueSetter.IAutoDbValueSetterService>().SetValuesToTransformator(objects);
    }
}
