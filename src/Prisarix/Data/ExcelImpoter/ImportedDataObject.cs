/*
 * Checkable tree node, also checkable by category, for one imported database object. Its remove
 * commands go to the parent ImportedDataTypedSource, which asks for confirmation and has the
 * importer clear its extra data.
 */
using System.Linq;
using Prisarix.Data.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.Data.ExcelImpoter
{
    internal class ImportedDataObject : ImportedObject
    {
        #region Constructor

        public ImportedDataObject(ImportObjectStatus status, IItemObject realObject)
            : base(status, realObject)
        {
        }

        #endregion

        #region Other Properties

        public ImportedDataTypedSource ParentImportedDataTypedSource
        {
            // Null when the parent is not an ImportedDataTypedSource; both remove delegates call
            // through it.
            get { return Parent as ImportedDataTypedSource; }
        }

        #endregion

        #region Protected Methods and Properties
        protected override void RemoveChildDelegate(MenuItemClickEventArgs eventArgs)
        {
            ParentImportedDataTypedSource.RemoveImportedObject(this);
        }

        protected override void RemoveChildrenDelegate(MenuItemClickEventArgs eventArgs)
        {
            // Only the selected items that are ImportedDataObject are passed on.
            ParentImportedDataTypedSource.RemoveImportedObjects(eventArgs.Items.OfType<ImportedDataObject>().ToList());
        }

        public override bool IsCheckable
        {
            get { return true; }
        }

        public IDataObject DataObject
        {
            get { return Object as IDataObject; }
        }

        public override bool IsCategoryCheckable
        {
            get { return true; }
        }

        #endregion
    }
}
