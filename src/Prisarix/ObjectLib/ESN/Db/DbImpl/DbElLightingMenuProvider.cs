/*
 * Supplies the context menu for lighting records. GetItems returns one item, which lets the user
 * pick a folder and import lighting data from IES files. OnSetKiFromOldDbClick copies KiTable
 * parent data for selected records from another open data source, matching records by Text through
 * FindInOld.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Prisarix.Data;
using static Prisarix.Data.AddIn;
using Prisarix.ObjectLib.ESN.Db.LightingsFromIes;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Wpf;
using IDataObject = Prisarix.Data.IDataObject;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    public sealed class DbElLightingMenuProvider : IDataTypeContextMenu
    {
        public List<DataTypeContextMenuItem> GetItems(List<IDataObject> dataObjects = null)
        {
            var itemS = new List<DataTypeContextMenuItem>();
            var importItem = new DataTypeContextMenuItem("_importDataFromIesFiles", ElsLocalizationDictionary.ИмпортироватьДанныеИзФайловIes.GetLocalizedString(), ImportFromIesItmClick)
            {
                Image = ElectricaImages.edit
            };
            itemS.Add(importItem);

            return itemS;
        }

        private void ImportFromIesItmClick(List<IDataObject> objects)
        {
            var iesParser = new ElLightingsFromIes();
            iesParser.SelectFolderAndImportLightings();
        }

        private void OnSetKiFromOldDbClick(IReadOnlyList<IDataObject> objects)
        {
            // With nothing selected it returns before any dialog; the first object supplies the
            // data type and the KiTable field used for all objects.
            if (objects.Count == 0) return;
            var fieldParent = ((IExportable)objects[0]).DataType.DataFieldsParent["KiTable"];
            // The user picks the old database from all open sources. Cancelling or choosing
            // something that is not a data source leaves oldDataTypedSource null and ends the
            // method.
            var dataSources = Prisarix.Data.AddIn.DataBase.AllSources.Select(w => w.DataSource).ToList<IItem>();
            var dlg = new ItemSelector();
            dlg.SetItems(dataSources);
            dlg.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
            var oldDataTypedSource = (dlg.SelectedItem as IDataSource)?.DataTypedSources[((IExportable)objects[0]).DataType];
            if (oldDataTypedSource == null) return;
            foreach (var dataObject in objects)
            {
                // Records with no same-Text match in the old source, or whose old record has no
                // KiTable data, are left unchanged.
                var oldDo = FindInOld(oldDataTypedSource, dataObject);
                if (oldDo == null) continue;
                var oldKiObj = fieldParent.GetParentData(oldDo);
                if (oldKiObj == null) continue;
                // The old KiTable object is exported into the first object's data source, and the
                // resulting record becomes the new parent.
                var newDo = new DataBaseExporter(((IDataSourceProvider)objects[0]).DataSource).Export(oldKiObj);
                fieldParent.SetParentData(dataObject, newDo);
            }
        }

        private IDataObject FindInOld(IDataTypedSource oldTypedSource, IDataObject curDataObject)
        {
            // Matching uses exact Text equality and takes the first hit, so duplicate names in the
            // old source all resolve to the earliest record.
            return oldTypedSource.DataObjects.FirstOrDefault(oldDataOBject => oldDataOBject.Text == curDataObject.Text);
        }
    }
}
