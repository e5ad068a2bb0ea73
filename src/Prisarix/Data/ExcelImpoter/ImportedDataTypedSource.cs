/*
 * Categorized, checkable tree node for one table in the import result; it shows the table's text
 * and images and holds ImportedDataObject children. Removing one or several children first asks
 * the user to confirm, then takes them out of Children and has the importer clear its extra data
 * for them. If the user declines, nothing changes.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Data.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Data.ExcelImpoter
{
    internal class ImportedDataTypedSource : ItemComposite
    {
        private readonly AdvancedExcelDataBaseImporter _advancedExcelImporter;


        #region Constructor

        internal ImportedDataTypedSource(IDataTypedSource typedSource, AdvancedExcelDataBaseImporter advancedExcelImporter)
        {
            IsCategorized = true;
            TypedSource = typedSource;
            _advancedExcelImporter = advancedExcelImporter;
        }



        #endregion

        #region Type Source Prosperities

        private IDataTypedSource TypedSource { get; }
       

        #endregion

        #region Public Methods and Properties

        public override bool IsCheckable
        {
            get { return true; }
        }

        public override IEnumerable<System.Enum> Images { get { return TypedSource.Images; } }

        /// <summary>
        /// Setting Text renames the underlying typed source, not just this node.
        /// </summary>
        public override string Text { get { return TypedSource.Text; } set { TypedSource.Text = value; } }

        #endregion

        #region Routines
        internal void RemoveImportedObject(ImportedDataObject importedObject)
        {
            if (CwPlatform.ResolveNotNull<IMessageBox>().Show(string.Format(DataBaseLocalizationDictionary.ВыДействительноХотитеУдалитьИзИмпортаОбъект__0___.GetLocalizedString(), importedObject.Text),
                DataBaseLocalizationDictionary.ПодтвержениеУдаления.GetLocalizedString(), MessageBoxButton.YesNo,
                MessageBoxImage.Question) != DialogResult.Yes)
                return;
            // The node leaves the tree first, and the importer then clears its data for it.
            Children.Remove(importedObject);
            _advancedExcelImporter.ClearAdditionalInfoForImportedObject(importedObject);
        }

        internal void RemoveImportedObjects(List<ImportedDataObject> importedObjects)
        {
            if (CwPlatform.ResolveNotNull<IMessageBox>().Show(string.Format(DataBaseLocalizationDictionary.ВыДействительноХотитеУдалитьИзИмпортаЭтиОбъекты_количество__0___.GetLocalizedString(), importedObjects.Count),
                DataBaseLocalizationDictionary.ПодтвержениеУдаления.GetLocalizedString(),
                MessageBoxButton.YesNo, MessageBoxImage.Question) != DialogResult.Yes)
                return;
            // BeginUpdate and EndUpdate group the removals into a single change of the children
            // list.
            Children.BeginUpdate();
            foreach (var importedObject in importedObjects)
                Children.Remove(importedObject);
            Children.EndUpdate();
            ClearAdditionalInfo(importedObjects);
        }

        /// <summary>
        /// Clears the importer's data without asking and without touching Children.
        /// </summary>
        internal void ClearAdditionalInfo(List<ImportedDataObject> importedObjects)
        {
            _advancedExcelImporter.ClearAdditionalInfoForImportedObjects(importedObjects);
        }

        #endregion
    }
}
