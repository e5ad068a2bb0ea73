/*
 * Builds the sort table for the database tree. DbSorter resolves the global database loader once
 * when it is constructed. Each request for a new sort table wraps the loader's current database
 * assembly in a temporary data source, makes it the only root of a new DataBaseTreeControl, and
 * lets that control fill a DbSortTableItem. The three item classes are the node kinds of that
 * table: a root with a localized caption, plus category and typed-source variants that differ only
 * in their image and in the instance they create when copied.
 */
using System.Collections.Generic;
using Prisarix.Data.Forms.WPF;
using Prisarix.Data.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Data
{
    public sealed class DbSorter : Sorter<DbSortTableItem>
    {
        /// <summary>
        /// Set once in the constructor; CreateNewSortTable reads DbAssembly on every call, so a
        /// database loaded after the sorter was built is still picked up.
        /// </summary>
        private readonly DataBaseMager.IGlbDbLoader _glbDbLoader;

        public DbSorter()
        {
            _glbDbLoader = CwPlatform.ResolveNotNull<DataBaseMager.IGlbDbLoader>();
        }

        protected override DbSortTableItem CreateNewSortTable()
        {
            // With no database assembly there is nothing to sort, so null is returned instead of
            // an empty table, and callers must handle null.
            if (_glbDbLoader.DbAssembly == null)
                return null;

            DbSortTableItem sortTable = new DbSortTableItem();

            IDataSource dataSource = AddIn.DataModel.CreateDataSource(_glbDbLoader.DbAssembly);
            dataSource.Text = "Temp";
            // Empty tables are kept visible so that they also get entries in the sort table.
            dataSource.HideEmptyTable = false;

            // The control is used only to walk the tree; it starts with no sort table and is not
            // kept after this method returns.
            DataBaseTreeControl control = new DataBaseTreeControl { SortTable = null };
            control._treeControl.AddRoot(dataSource);

            // The new item is filled from the tree whose single root is the temporary data source
            // added above.
            control.BuildSortTable(sortTable);

            return sortTable;
        }
    }

    [ItemSerializable(Name = "DbSortTableItem")]
    public class DbSortTableItem : SortTableItem
    {
        #region Constructor

        public DbSortTableItem()
        {
            Text = LocalizationManagerExtension.GetLocalizedString<DataBaseLocalizationDictionary>(DataBaseLocalizationDictionary.БазаДанных);
            OwnExpandFlag = true;
        }
        #endregion Constructor
#region IConverterProvider Members

        public override IEnumerable<System.Enum> Images => 
            new List<System.Enum> { Platform.Images.DataBase };

        #endregion IConverterProvider Members

# region Copy Members

        /// <summary>
        /// Each subclass overrides CreateItem with its own type, so a copied node keeps its
        /// concrete kind and image.
        /// </summary>
        protected override IItem CreateItem()
        {
            return new DbSortTableItem();
        }

#endregion Copy Members
    }

    [ItemSerializable(Name = "DbSortTableItemCategory")]
    public class DbSortTableItemCategory : DbSortTableItem
    {
        #region IDescription Members

        public override IEnumerable<System.Enum> Images => 
            new List<System.Enum> { Platform.Images.Category };

        #endregion IDescription Members

# region Copy Members

        protected override IItem CreateItem()
        {
            return new DbSortTableItemCategory();
        }
#endregion Copy Members
    }

    [ItemSerializable(Name = "DbSortTableItemTypedSource")]
    public class DbSortTableItemTypedSource : DbSortTableItem
    {
        #region IDescription Members

        public override IEnumerable<System.Enum> Images =>
            new List<System.Enum> { Platform.Images.Table };

        #endregion IDescription Members

# region Copy Members

        protected override IItem CreateItem()
        {
            return new DbSortTableItemTypedSource();
        }

#endregion Copy Members
    }
}
