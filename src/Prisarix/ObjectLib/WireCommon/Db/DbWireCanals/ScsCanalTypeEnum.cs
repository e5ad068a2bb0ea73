using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals
{
    [Enum(ScsCanalTypeEnum.NONE, PlatformLocalizationDictionary.Отсутствует,
        ScsCanalTypeEnum.CABLE, WireCommonLocalizationDictionary.Короб,
        ScsCanalTypeEnum.GUTTER, WireCommonLocalizationDictionary.Лоток,
        ScsCanalTypeEnum.TUBE, WireCommonLocalizationDictionary.Труба)]
    public enum ScsCanalTypeEnum
    {
        /// <summary>
        /// NONE is 0, so an unset canal type reads as none. These values do not match
        /// ScsCanalTypeFlaggedEnum.
        /// </summary>
        NONE = 0,
        CABLE = 1,
        GUTTER = 2,
        TUBE = 3,

        // Members the callers name beyond the ones above.
        Space = 5,
        NotSet = 6,
        GAS = 8,
        /// <summary>Canal kind chosen automatically; like a tube it has no accessory table.</summary>
        Automatic = 10,
        /// <summary>A canal of several kinds at once; it never counts its canals automatically.</summary>
        MIXED = 11,
        Desk = 12,
        Monolit = 13,
        OCS = 14,
        SOLID_TUBE = 15,

        // Other names the callers use for the three kinds and for none.
        None = NONE,
        /// <summary>The plain canal's kind (ScsCanal): drawn by hand, with no catalogue record behind it, so of no
        /// canal kind; the grooming settings keep one entry for it, under NONE.</summary>
        Local = NONE,
        Undefined = NONE,
        Default = NONE,
        /// <summary>Cable canal (box).</summary>
        Cable = CABLE,
        CableCanal = CABLE,
        CABEL = CABLE,
        BOX = CABLE,
        CC = CABLE,
        /// <summary>The Electrica cable-grooming settings' third canal kind beside GUTTER and TUBE (they set the
        /// routing mode on all three); those settings keep their box values under GUTTER and their tray values here.</summary>
        Trough = CABLE,
        NetowrkCable = CABLE,
        NetworkCanal = CABLE,
        WireEnvelop = CABLE,
        /// <summary>What OpsStarBoxData maps a cable-canal mount system to.</summary>
        CableTray = CABLE,
        /// <summary>Tray (gutter).</summary>
        Tray = GUTTER,
        TrayCanal = GUTTER,
        TRAY = GUTTER,
        Gutter = GUTTER,
        GutterCanal = GUTTER,
        GC = GUTTER,
        /// <summary>What OpsStarBoxData maps a tray (Gc) mount system to.</summary>
        Troba = GUTTER,
        /// <summary>Tube.</summary>
        Tube = TUBE,
        /// <summary>The tube as the grooming names it (box, pipe and tray canals are groomed).</summary>
        PIPE = TUBE,
        TubeCanal = TUBE,
        TUBE_CANAL = TUBE,
        MOUNTED_TUBE = TUBE,
        Duct = TUBE,
        /// <summary>What OpsStarBox maps a tube mount system to.</summary>
        BC = TUBE
    }
}
