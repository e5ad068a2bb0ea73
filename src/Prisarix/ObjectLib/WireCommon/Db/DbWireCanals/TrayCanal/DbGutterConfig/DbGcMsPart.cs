/*
 * Base for the editable parts of a gutter configuration in the database tree. It holds the
 * IsEnabled and IsUse flags and builds the context menu that attaches children. The add-parts
 * command asks the data source for a user selection among the GetUtilityTypes tables, filtered by
 * UserSelectPredicate, and wraps the chosen record in a DbUtilityUnit child. Subclasses that
 * return true from IsSubDbElements also get an entry that adds an empty DbGcMsAcceesory child.
 * Each addition ends by telling the kit that its structure changed.
 */
#region

using System;
using System.Collections.Generic;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using static Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.DbTables.GutterConfig.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbAccessories;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using static Prisarix.ObjectLib.WireCommon.Db.Images;

#endregion

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;

[ItemSerializable]
public class DbGcMsPart : DbKitItem, IDbGcMsPart
{
    /// <summary>
    /// Defaults to true, so a newly created part is enabled.
    /// </summary>
    private bool _isEnabled = true;

    public DbGcMsPart()
    {
        IsUse = true;
        IsCategorized = false;
    }

    /// <summary>
    /// Subclasses return true to get the extra add-accessory menu entry, as DbGcMsPassage does.
    /// </summary>
    protected virtual bool IsSubDbElements => false;

    [DatabaseSerializable]
    [PropertyOrder(100)]
    [Property(Text = nameof(WireCommonLocalizationDictionary.НаличиеДанногоТипаСоединения))]
    [DynamicPropertyFilter(typeof(IsDbGcMsPartsFilterProperty))]
    public bool IsEnabled
    {
        get => _isEnabled;
        set
        {
            // Subclass icons depend on this flag (filled versus empty), so the images are
            // refreshed on every set, even when the value is unchanged.
            _isEnabled = value;
            OnImagesChanged();
        }
    }

    [DatabaseSerializable]
    [PropertyOrder(101)]
    [Property(Text = nameof(WireCommonLocalizationDictionary.ИспользоватьТиповуюСекцию_элемент))]
    [DynamicPropertyFilter(typeof(IsDbGcMsPartsEnabledAndFilter))]
    public bool IsUse { get; set; }

    /// <summary>
    /// In read-only mode the list stays empty, so no command can edit the children.
    /// </summary>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
        var items = new List<ContextMenuCommandItem>();
        if (!isReadOnly)
        {
            var itemAddParts = new ContextMenuCommandItem("_addParts",
                WireCommonLocalizationDictionary.AddParts, AddUtility, AddPartsClick);
            items.Add(itemAddParts);

            if (IsSubDbElements)
            {
                var itemAddAcceesoryParts = new ContextMenuCommandItem("_addAccesory",
                    WireCommonLocalizationDictionary.AddAcceesory, AddAcceesory,
                    AddAcceesoryPartsClick);

                items.Add(itemAddAcceesoryParts);
            }
        }

        return items;
    }

    private void AddAcceesoryPartsClick(MenuItemClickEventArgs eventArgs)
    {
        var part = new DbGcMsAcceesory();
        Children.Add(part);
        Kit?.OnStructureChanged();
    }

    private void AddPartsClick(MenuItemClickEventArgs eventArgs)
    {
        var types = GetUtilityTypes();
        // An empty type list makes the command do nothing, without opening a selection.
        if (types.Count == 0)
        {
            return;
        }

        // A cancelled selection, or a result that is not an IDbObject, leaves the tree untouched.
        var obj = SelectDbObjectFromTables(types, UserSelectPredicate) as IDbObject;
        if (obj == null)
        {
            return;
        }

        // The typed source's name, stored as UtilityTypeId together with DbId, identifies which
        // table and record the new unit refers to. The unit is added to Children before these
        // fields are set.
        var typedSource = DataSource.DataTypedSources[obj.GetType()];
        var unit = new DbUtilityUnit();
        Children.Add(unit);
        unit.UtilityTypeId = typedSource.Name;
        unit.DbId = obj.DbId;
        unit.UtilityObject = obj;
        Kit?.OnStructureChanged();
    }

    private object SelectDbObjectFromTables(List<Type> types, UserSelectPredicate predicate)
    {
        // Returns null when there is no data source or when the user makes no selection.
        var sel = DataSource?.UserSelect(types.ToArray(), predicate);
        if (sel == null)
        {
            return null;
        }

        return sel.Object;
    }

    /// <summary>
    /// A fitting passes only when its FittingType is OTHER, while objects of any other type always
    /// pass. The base type list holds no fittings, so this check matters only when an override of
    /// GetUtilityTypes adds them.
    /// </summary>
    private bool UserSelectPredicate(object obj)
    {
        if (obj is DbScsGcFitting dbScsGcFitting)
        {
            if (dbScsGcFitting.FittingType != ScsGutterFittingTypeEnum.OTHER)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Builds a new list on every call. Overrides can change which tables are offered for
    /// selection.
    /// </summary>
    protected virtual List<Type> GetUtilityTypes()
    {
        var types = new List<Type>
        {
            typeof(DbCaeMaterialUtilitySet),
            typeof(DbCaeMaterialUtility),
            typeof(DbScsGcAccessoryUnit),
            typeof(DbScsGcBoltingAccessoryUnits)
        };
        return types;
    }

    public override IEnumerable<Enum> Images => new List<Enum> { WireCommon.Db.Images.UtilitySet };
}
