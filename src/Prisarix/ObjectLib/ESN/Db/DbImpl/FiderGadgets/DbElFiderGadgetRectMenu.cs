/*
 * Builds the toolbar shown in the property grid for fider gadgets and carries out its commands.
 * GetToolStripItems returns four buttons: add a utility, pick a specification id, copy and delete.
 * Each button holds the selected object and is wired to a private handler, and every handler does
 * nothing unless that object is a DbObjectProvider. The id and add-utility commands both ask the
 * shared database proxy to let the user pick a record from tables limited to given types. They
 * then either copy its DbId onto the gadget or wrap the record in a new DbUtilityUnit under the
 * gadget.
 */
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Images = Prisarix.Platform.Images;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;

/// <summary>
/// Меню РФ
/// </summary>
public sealed class DbElFiderGadgetRectMenu : IRectPropertyGridMenuProvider
{
    #region Fields

    /// <summary>
    /// Resolved once when the menu is created and shared by the id-pick and add-utility handlers,
    /// which both use it to show the table selection.
    /// </summary>
    private readonly IDatabaseProxyComponent _databaseProxyComponent;

    #endregion

    #region Constructors

    public DbElFiderGadgetRectMenu()
    {
        _databaseProxyComponent = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>();
    }

    #endregion

    /// <inheritdoc/>
    public List<RectPropertyGridButtonCommandItem> GetToolStripItems(object? selectedObject)
    {
        // Every call builds fresh items with their own handlers, and the order of the Add calls is
        // the order of the returned list.
        List<RectPropertyGridButtonCommandItem> list = [];

        RectPropertyGridButtonCommandItem item = new()
        {
            Image = Images.Add_16x16,
            Text = ElsLocalizationDictionary.ДобавитьКомплектацию.GetLocalizedString(),
            ToolTip = ElsLocalizationDictionary.ДобавитьКомплектацию.GetLocalizedString(),
            SelectedObject = selectedObject
        };
        item.Click += AddUtilityClick;
        list.Add(item);

        RectPropertyGridButtonCommandItem itemEditId = new(PlatformLocalizationDictionary.ОбозначениеДляСпецификации,
            Data.Images.id_card_16x16, selectedObject, true);
        itemEditId.Click += DbIdClick;
        list.Add(itemEditId);

        RectPropertyGridButtonCommandItem itemCopy = new()
        {
            Image = Images.Copy16x16,
            Text = ElsLocalizationDictionary.СоздатьКопию.GetLocalizedString(),
            ToolTip = ElsLocalizationDictionary.СоздатьКопию.GetLocalizedString(),
            SelectedObject = selectedObject
        };
        itemCopy.Click += CopyItemClick;
        list.Add(itemCopy);

        RectPropertyGridButtonCommandItem itemDelKit =
            new(PlatformLocalizationDictionary.DeleteTitle, Images.DeleteLevel16x16, selectedObject, true);
        itemDelKit.Click += DelKitItemClick;
        list.Add(itemDelKit);

        return list;
    }

    #region Private methods

    private void CopyItemClick(object? sender, RectPropertyGridButtonEventArg e)
    {
        // Any selection that is not a DbObjectProvider is ignored without feedback.
        if (e.SelectedObject is not DbObjectProvider dbKitItem)
            return;

        // The copy is attached only when the original has a Parent, so a copy of a parentless item
        // is created and then dropped.
        DbKitItem? copy = dbKitItem.CreateCopy();
        if (dbKitItem.Parent != null)
        {
            // The copy goes at the end of the parent's Children, and the RectChildren change is
            // raised only when that parent is a DbKitItem.
            dbKitItem.Parent.Children.Add(copy);
            (dbKitItem.Parent as DbKitItem)?.InvokePropertyChanged(nameof(DbObjectProvider.RectChildren));
        }
    }

    private void DbIdClick(object? sender, RectPropertyGridButtonEventArg e)
    {
        if (e.SelectedObject is not DbObjectProvider fidergadget)
            return;
        // The selection is limited to the exact runtime type of the current record, so the new id
        // always comes from the same kind of record.
        List<Type> types = [fidergadget.DbObject.GetType()];
        bool isSelectObject = _databaseProxyComponent.TrySelectDbObjectFromTables(types, null, fidergadget.DataSource,
            out object? selectDbObject);
        // If the selection is cancelled or fails, or returns something that is not an IDbObject,
        // DbId stays as it was.
        if (!isSelectObject)
            return;

        if (selectDbObject is not IDbObject select)
            return;

        // Only the id is copied here, and the gadget's DbObject is not assigned in this handler.
        fidergadget.DbId = select.DbId;
    }

    private void AddUtilityClick(object? sender, RectPropertyGridButtonEventArg e)
    {
        if (e.SelectedObject is not DbObjectProvider gadget) return;

        AddDbFiderGadgetUtility(gadget);
        // Raised after the unit has been added so that views listing the gadget's RectChildren
        // pick up the new child.
        gadget.InvokePropertyChanged(nameof(DbObjectProvider.RectChildren));
    }

    private void AddDbFiderGadgetUtility(DbObjectProvider fiderGadget)
    {
        // The allowed record types come from DbElFiderKitItem.UtilityTypes.
        AddDbUtilityFromDb(DbElFiderKitItem.UtilityTypes, fiderGadget);
    }

    private void AddDbUtilityFromDb(List<Type> types, DbKitItem fider)
    {
        // An empty type list returns before any selection dialog is shown.
        if (types.Count == 0)
            return;

        bool isSelected = _databaseProxyComponent.TrySelectDbObjectFromTables(types, null, fider.DataSource,
            out object? selectedObject);

        if (!isSelected)
            return;

        if (selectedObject is not IDbObject dbObject)
            return;

        // The typed source is looked up by the runtime type of the picked record, and it is null
        // when the fider has no DataSource.
        IDataTypedSource? dataTypedSource = fider.DataSource?.DataTypedSources[dbObject.GetType()];
        DbUtilityUnit utility = new();
        AddDbUtilityUnit(dbObject, utility, fider, dataTypedSource);
    }

    private void AddDbUtilityUnit(IDbObject newObj, DbUtilityUnit? utilityUnit, DbKitItem parent,
        IDataTypedSource? typedSource)
    {
        // The unit is added to Children first and filled afterwards.
        parent.Children.Add(utilityUnit);

        if (utilityUnit != null)
        {
            // UtilityTypeId takes the name of the typed source the record came from, while DbId
            // and UtilityObject link the unit to the picked record.
            utilityUnit.UtilityTypeId = typedSource!.Name;
            utilityUnit.DbId = newObj.DbId;
            utilityUnit.UtilityObject = newObj;
        }

        // Opens the new unit's property page so it appears expanded in the grid.
        if (utilityUnit is IRectPropertyItem rpi)
            rpi.IsPropPageOpened = true;

        // The kit is told its structure changed only when the parent belongs to one.
        parent.Kit?.OnStructureChanged();
    }

    private void DelKitItemClick(object? sender, RectPropertyGridButtonEventArg e)
    {
        // Deletion is handed to the parent fider, and it happens only when the selected item's
        // Parent is a DbElFiderKitItem.
        if (e.SelectedObject is DbObjectProvider dbKitItem)
            if (dbKitItem.Parent is DbElFiderKitItem dbFider)
                dbFider.RemoveFiderFilling(dbKitItem);
    }

    #endregion
}
