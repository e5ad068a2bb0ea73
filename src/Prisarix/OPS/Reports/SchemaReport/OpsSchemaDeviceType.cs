/*
 * Tree node for one OPS device type in the schema report settings, serialized with its id, name
 * and system type. It is built from a DbOpsDeviceType and shows the type name as its text. It
 * picks an icon by system type and offers one context command, which removes the node from its
 * parent.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

namespace Prisarix.OPS.Reports.SchemaReport;

/// <summary> Тип устройства </summary>
[ItemSerializable]
public sealed class OpsSchemaDeviceType : ItemComposite
{
    public OpsSchemaDeviceType ()
    {
    }

    public OpsSchemaDeviceType (DbOpsDeviceType dt)
    {
        // Copies the id, name and system type of the db type; the node keeps no reference to dt
        // itself.
        DeviceTypeId   = dt.DbId;
        DeviceTypeName = dt.DbName;
        SystemType = dt.SystemType;
    }

    /// <summary> Код типа устройства. </summary>
    [ItemPropertySerializable]
    public int DeviceTypeId { get; private set; }

    [Property (Text = OpsAddinLocalizationDictionary.ТипУстройств, ReadOnly = true)]
    [ItemPropertySerializable]
    public string DeviceTypeName { get; set; }

    /// <summary>
    /// The tree label is the type name, so changing DeviceTypeName changes what the node displays.
    /// </summary>
    public override string Text => DeviceTypeName;

    [ItemPropertySerializable]
    public OpsSystemType SystemType { get; set; }

    public override IEnumerable<Enum> Images
    {
        get
        {
            // Six system types have their own icon, each returned as a new one-item list. Power
            // maps to the power source image and Infrastructure to the 24V plugs image. Any other
            // value falls back to base.Images.
            switch (SystemType)
            {
                case OpsSystemType.Security: return new List<Enum> { OpsImages.OpsImages.DeviceTypeSecurity };                            
                case OpsSystemType.Fire: return new List<Enum> { OpsImages.OpsImages.DeviceTypeFire };                            
                case OpsSystemType.Command: return new List<Enum> { OpsImages.OpsImages.DeviceTypeCommand };                            
                case OpsSystemType.DataTransfer: return new List<Enum> { OpsImages.OpsImages.DeviceTypeData };                            
                case OpsSystemType.Power: return new List<Enum> { OpsImages.OpsImages.OPSPowerSource };                            
                case OpsSystemType.Infrastructure: return new List<Enum> { OpsImages.OpsImages.Plugs24V };                            
                default: return base.Images;
            }
        }
    }

    public override List<ContextMenuCommandItem> GetMenuItems (bool isReadOnly)
    {
        var items = new List<ContextMenuCommandItem>();
        // A single command with id _deleteDeviceType; its menu text and tooltip use the same
        // localized string, and a click runs DeleteDeviceType.
        var item = new ContextMenuCommandItem ("_deleteDeviceType", OpsAddinLocalizationDictionary.УдалитьТипУстройств.GetLocalizedString());
        item.ToolTip = OpsAddinLocalizationDictionary.УдалитьТипУстройств.GetLocalizedString();
        item.ClickDelegate = DeleteDeviceType;
        items.Add (item);

        return items;
    }

    void DeleteDeviceType (MenuItemClickEventArgs eventArgs)
    {
        var parent = Parent;
        // A node without a parent is left as is; otherwise it removes itself from its parent's
        // Children.
        if (parent == null)
            return;
        parent.Children.Remove (this);
    }

}
