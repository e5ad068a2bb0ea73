/*
 * Builds the rect property grid toolbar for an ElFiderGadget with four commands: add utility unit,
 * choose database record, copy, and delete. The filling and utility services are resolved once
 * when the menu is constructed. Each click handler casts the selected object and silently does
 * nothing when it is not a gadget or has no fider. The record-change and delete handlers then
 * persist through Save or SaveMe, and the copy handler hands creation to the filling service.
 */
using System.Collections.Generic;
using Prisarix.Acad.Module;
using Prisarix.CAE;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica
{
    public sealed class ElFiderGadgetRectMenu : IRectPropertyGridMenuProvider
    {
        private readonly IFiderFillingService _fiderFillingService;
        private readonly ICaeUtilityService _caeUtilityService;

        public ElFiderGadgetRectMenu()
        {
            _fiderFillingService = CwPlatform.ResolveNotNull<IFiderFillingService>();
            _caeUtilityService = CwPlatform.ResolveNotNull<ICaeUtilityService>();
        }

        public List<RectPropertyGridButtonCommandItem> GetToolStripItems(object selectedObject)
        {
            var result = new List<RectPropertyGridButtonCommandItem>();
            var addUtilityUnitItem = new RectPropertyGridButtonCommandItem
            {
                Image = Platform.Images.Plus,
                Text = ElsLocalizationDictionary.AddUtilityUnit.GetLocalizedString(),
                ToolTip = ElsLocalizationDictionary.AddUtilityUnit.GetLocalizedString(),
                SelectedObject = selectedObject
            };
            // The order of the Add calls sets the order of the items in the returned list.
            result.Add(addUtilityUnitItem);
            addUtilityUnitItem.Click += AddUtilityUnitClick;

            var dbIdChangeItem = new RectPropertyGridButtonCommandItem(PlatformLocalizationDictionary.CwDb, Images.iconBrowseSmall, selectedObject, true);
            dbIdChangeItem.Click += DbIdClick;
            result.Add(dbIdChangeItem);

            var copyItem = new RectPropertyGridButtonCommandItem
            {
                Image = Platform.Images.Copy,
                Text = ElsLocalizationDictionary.CopyDevice.GetLocalizedString(),
                ToolTip = ElsLocalizationDictionary.CopyDevice.GetLocalizedString(),
                SelectedObject = selectedObject
            };
            copyItem.Click += CopyClick;
            result.Add(copyItem);

            var delItem = new RectPropertyGridButtonCommandItem(PlatformLocalizationDictionary.CwDelete, Platform.Images.iconDeleteSmall, selectedObject, true);
            delItem.Click += DelClick;
            result.Add(delItem);

            return result;
        }

        private void CopyClick(object sender, RectPropertyGridButtonEventArg e)
        {
            var fiderGadget = e?.SelectedObject as ElFiderGadget;
            var fider = fiderGadget?.Fider;
            if (fider == null)
                return;

            // Asks the service for a new filling of the same runtime type and DbId on the same
            // fider. A null result means nothing was added, so nothing is cloned. Otherwise the
            // remaining state of the source gadget is deep-cloned into the new object.
            var obj = _fiderFillingService.AddFiderFilling(fiderGadget.GetType(), fiderGadget.DbId, fider, true);
            if (obj != null)
                AcadObjectCloner.DeepClone(fiderGadget, obj, true);

        }

        private void AddUtilityUnitClick(object sender, RectPropertyGridButtonEventArg e)
        {
            // Allowed unit types come from DbElFiderKitItem.UtilityTypes.
            if (!(e.SelectedObject is ElFiderGadget fiderUtilityUnit))
                return;

            _caeUtilityService.AddNewUtilityUnit(fiderUtilityUnit, DbElFiderKitItem.UtilityTypes);
        }

        private static void DbIdClick(object sender, RectPropertyGridButtonEventArg e)
        {
            var inst = e.SelectedObject as ElFiderGadget;
            if (inst == null)
                return;

            // Null when no data source is active for the record type or when the selection yields
            // nothing; the handler then does nothing.
            var dbIdObj = Prisarix.Data.AddIn.GetActiveSource(inst.DbIdPrpType)?.UserSelect(inst.DbIdPrpType, inst.DbId);
            if (dbIdObj == null)
                return;
            var fider = inst.Fider;
            // Only a DbObject result changes the id. Going through DbIdPrp rather than DbId raises
            // the title and image notifications and the fider GroupNumber refresh before the
            // gadget is saved.
            if (dbIdObj.Object is DbObject dbObject)
            {
                inst.DbIdPrp = dbObject.DbId;
                inst.Save();
            }

            if (fider == null)
                return;

            // Reached whenever a selection result exists, even if it was not a DbObject, so the
            // fider's scale values are still refreshed and saved.
            fider.SetSingleScaleValues();
            fider.Save();
        }

        private static void DelClick(object sender, RectPropertyGridButtonEventArg e)
        {
            var inst = e.SelectedObject as ElFiderGadget;
            var fider = inst?.Fider;
            if (fider == null)
                return;

            // The fider is saved after the filling is removed so the removal is persisted.
            fider.RemoveFiderFilling(inst);
            fider.SaveMe();
        }
    }
}
