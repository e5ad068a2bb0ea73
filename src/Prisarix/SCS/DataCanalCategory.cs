/*
 * Acts as a canal category folder whose children mirror the mount-system records of the database
 * source for its canal type. Build runs from the constructor: it picks the record type, adds the
 * current records as children and subscribes to the source's collection changes. Later adds,
 * inserts, removes, bulk changes and resets in the source then update the tree. In editable mode
 * the context menu gains two commands: one creates a new record in that source, the other exports
 * the source to the regional database.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using static Prisarix.Data.AddIn;
using Prisarix.Data.DataBaseMager;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Kit.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;
// ReSharper disable LocalizableElement

namespace Prisarix.SCS
{
    [ItemSerializable]
    internal sealed class DataCanalCategory : CanalCategory
    {
        /// <summary>
        /// Resolved in the constructor and used only by the export command, to wrap the source
        /// database.
        /// </summary>
        private readonly IGlbDbLoader _glbDbLoader;
        private readonly IDatabaseProxyComponent _databaseProxyComponent;

        public DataCanalCategory(ScsCanalTypeEnum canalType) : base(canalType)
        {
            _glbDbLoader = CwPlatform.ResolveNotNull<IGlbDbLoader>();
            _databaseProxyComponent = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>();
            Build();
        }

        /// <summary>
        /// Maps the canal type to its record type. An unhandled type leaves the folder empty and
        /// unsubscribed.
        /// </summary>
        private void Build()
        {
            Type type = null;

            switch (CanalType)
            {
                case ScsCanalTypeEnum.CableCanal:
                    type = typeof(DbCcMountSystem);
                    break;
                case ScsCanalTypeEnum.TrayCanal:
                    type = typeof(DbGcMountSystem);
                    break;
                case ScsCanalTypeEnum.TubeCanal:
                    type = typeof(DbTbMountSystem);
                    break;
                default:
                    return;
            }

            // A missing database or typed source also returns early. In that case no records are
            // listed and no change subscription is made.
            var db = _databaseProxyComponent.GetDb(type);
            var host = db?.DataTypedSources[type];
            if (host == null)
            {
                return;
            }
            foreach (var dataObject in host.DataObjects)
            {
                // Each record object is added through an as-cast, so an object that is not a DbKit
                // is added as null.
                Children.Add(dataObject.Object as DbKit);
            }
            // From this point on, changes in the source reach Children through
            // DataObjects_CollectionChanged.
            host.DataObjects.CollectionChanged += DataObjects_CollectionChanged;
        }

        private void DataObjects_CollectionChanged(object sender, ItemCollectionChangeEventArgs e)
        {
            var dataObject = e.Element as IDataObject;
            var dataObjects = sender as IDataObjectCollection;
            switch (e.Action)
            {
                case ItemCollectionChangeAction.Add:
                    // Add, Insert and Remove events that carry no data object are ignored.
                    if (dataObject == null)
                    {
                        return;
                    }
                    Children.Add(dataObject.Object as DbKit);
                    break;
                case ItemCollectionChangeAction.Insert:
                    if (dataObject == null)
                    {
                        return;
                    }
                    // Reusing the source index places the child correctly only while Children
                    // keeps the same order as the source.
                    Children.Insert(e.Index, dataObject.Object as DbKit);
                    break;
                case ItemCollectionChangeAction.Remove:
                    if (dataObject == null)
                    {
                        return;
                    }
                    Children.Remove(dataObject.Object as DbKit);
                    break;
                // A bulk change fully syncs the children: those no longer in the source are
                // removed, then source records missing from the children are appended. For
                // example, children A, B, C with source B, C, D becomes B, C, D.
                case ItemCollectionChangeAction.Changed:
                    if (dataObjects == null)
                    {
                        return;
                    }
                    var sourceKits = new List<DbKit>();
                    foreach (var item in dataObjects)
                    {
                        sourceKits.Add(item.Object as DbKit);
                    }

                    // Stale children are collected into a separate list and removed afterwards, so
                    // Children is not changed while it is being enumerated.
                    var staleKits = new List<DbKit>();
                    foreach (var item in Children)
                    {
                        if (!sourceKits.Contains(item as DbKit))
                        {
                            staleKits.Add(item as DbKit);
                        }
                    }

                    foreach (var item in staleKits)
                    {
                        Children.Remove(item);
                    }

                    // Newly found records are appended at the end, not at their position in the
                    // source.
                    foreach (var item in dataObjects)
                    {
                        if (!Children.Contains(item.Object as DbKit))
                        {
                            Children.Add(item.Object as DbKit);
                        }
                    }

                    break;
                case ItemCollectionChangeAction.Reset:
                    // Reset only clears the folder. Children are not reloaded from the source
                    // here.
                    Children.Clear();
                    break;
                case ItemCollectionChangeAction.None:
                // Move events are ignored, so the child order can drift from the source order.
                case ItemCollectionChangeAction.Move:
                    break;
                default:
                    // Any action value not listed above throws.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            // The base items are kept. In read-only mode they are the only items returned.
            var toreturn = base.GetMenuItems(isReadOnly);
            if (!isReadOnly)
            {
                ContextMenuCommandItem newItem = new ContextMenuCommandItem("addItem", PlatformLocalizationDictionary.Добавить);
                newItem.Image = Prisarix.Platform.Images.Добавить;
                newItem.ClickDelegate += AddItemClick;

                toreturn.Add(newItem);

                // The export command's caption and tooltip use the same localized text.
                var exportMenuItem = new ContextMenuCommandItem(
                        "exportItem",
                        KitLocalizationDictionary.ВыгрузитьВРегиональнуюБазуДанных.GetLocalizedString());
                exportMenuItem.Image = Prisarix.Platform.Images.ВыгрузитьВРегиональнуюБазуДанных;
                exportMenuItem.ToolTip =
                    KitLocalizationDictionary.ВыгрузитьВРегиональнуюБазуДанных.GetLocalizedString();
                exportMenuItem.ClickDelegate += ExportItemClick;

                toreturn.Add(exportMenuItem);
            }

            return toreturn;
        }

        private void ExportItemClick(MenuItemClickEventArgs eventArgs)
        {
            // Each handled canal type exports the source of its own mount-system record type. Any
            // other type does nothing.
            switch (CanalType)
            {
                case ScsCanalTypeEnum.CableCanal:
                    ExportForCanalType(typeof(DbCcMountSystem));
                    break;
                case ScsCanalTypeEnum.TrayCanal:
                    ExportForCanalType(typeof(DbGcMountSystem));
                    break;
                case ScsCanalTypeEnum.TubeCanal:
                    ExportForCanalType(typeof(DbTbMountSystem));
                    break;
            }
        }

        /// <summary>
        /// Wraps the source's database through the loader and exports the records of that source's
        /// data type.
        /// </summary>
        private void ExportForCanalType(Type canalType)
        {
            var dbSource = _databaseProxyComponent.GetDb(canalType);
            var ds = dbSource.DataTypedSources[canalType];
            Prisarix.Data.AddIn.DataBase.ExportFromExternal(new ObservableCollection<IDataBaseInfo> { _glbDbLoader.GetDataBaseWrapper(dbSource) }, ds.DataType );
        }

        /// <summary>
        /// Creates a new record in the source for this canal type and adds it as a child straight
        /// away.
        /// </summary>
        private void AddItemClick(MenuItemClickEventArgs eventArgs)
        {
            switch (CanalType)
            {
                case ScsCanalTypeEnum.CableCanal:
                    var cCds = _databaseProxyComponent.GetDb(typeof(DbCcMountSystem)).DataTypedSources[typeof(DbCcMountSystem)];
                    var cCnew = cCds.AddNewDataObject();
                    Children.Add(cCnew.Object as DbKit);
                    break;

                case ScsCanalTypeEnum.TrayCanal:
                    var gdsnew = _databaseProxyComponent.GetDb(typeof(DbGcMountSystem)).DataTypedSources[typeof(DbGcMountSystem)];
                    var gcnew = gdsnew.AddNewDataObject();
                    Children.Add(gcnew.Object as DbKit);
                    break;

                case ScsCanalTypeEnum.TubeCanal:
                    var tbds = _databaseProxyComponent.GetDb(typeof(DbTbMountSystem)).DataTypedSources[typeof(DbTbMountSystem)];
                    var tbnew = tbds.AddNewDataObject();
                    Children.Add(tbnew.Object as DbKit);
                    break;
            }
        }
    }
}
