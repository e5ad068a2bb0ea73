/*
 * Tree node for one canal mount system, holding the segment nodes that GroomingRootItem.Add files
 * under it. Its category label and icon are chosen by testing the mount system's runtime type
 * against three mount system classes in a fixed order. When none matches, it falls back to a dash
 * for the category and to the base icons.
 */
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using System.Collections.Generic;

namespace Prisarix.SCS.CableGrooming;

internal sealed class GroomingCanalItem : ItemComposite
{
    public GroomingCanalItem(DbCanalMountSystem ms)
    {
        // The node text is the database name. The mount system reference is kept so the root can
        // match later segments to this node by identity.
        Text = ms.DbName;
        MountSystem = ms;
        IsCategorized = true;
    }

    public DbCanalMountSystem MountSystem { get; set; }

    public override string Category
    {
        get
        {
            // The tests run in order, so a subclass of an earlier-tested type takes that earlier
            // branch.
            if (MountSystem is DbCcMountSystem)
            {
                return WireCommonLocalizationDictionary.WireCanalCableStructure.GetLocalizedString();
            }
            if (MountSystem is DbGcMountSystem)
            {
                return WireCommonLocalizationDictionary.WireCanalSteelTrayStruct.GetLocalizedString();
            }
            if (MountSystem is DbTbMountSystem)
            {
                return WireCommonLocalizationDictionary.WireCanalTubeStruct.GetLocalizedString();
            }
            return "-";
        }
    }

    public override IEnumerable<System.Enum> Images
    {
        get
        {
            // The type tests mirror Category, so each category label gets its matching icon.
            if (MountSystem is DbCcMountSystem)
            {
                return new List<System.Enum>() { ObjectLib.WireCommon.Db.Images.ControlCableShelf };
            }
            if (MountSystem is DbGcMountSystem)
            {
                return new List<System.Enum>() { ObjectLib.WireCommon.Db.Images.ScsElementsPart3 };
            }
            if (MountSystem is DbTbMountSystem)
            {
                return new List<System.Enum>() { ObjectLib.WireCommon.Db.Images.CableStructtubes };
            }
            // Mount systems of any other type show whatever icons the base item provides.
            return base.Images;
        }
    }
}
