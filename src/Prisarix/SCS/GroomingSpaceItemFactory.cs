/*
 * Builds the grooming spaces of an SCS canal from the kind of database record behind it. A tube
 * record gives one circular space sized by its inner diameter, and a cable canal record gives one
 * rectangular space of width and depth. A gutter mount system gives a rectangular space per gutter
 * on each plain, plus a linear space for the rest of the plain where room is left. Every space
 * starts with the canal's maximum fill from its grooming settings. OCS canals and records of any
 * other type get an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWires.FireProofLines;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using TubeCanal = Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal;
using CableCanal = Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal;
using TrayCanal = Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal;

namespace Prisarix.SCS;

internal sealed class GroomingSpaceItemFactory : IGroomingSpaceItemFactory
{
    /// <summary>
    /// The number argument is appended to the label of tube and cable spaces; gutter spaces ignore
    /// it.
    /// </summary>
    public List<GroomingSpaceItem> CreateSpaceItems(IScsCanal canal, int number)
    {
        var list = new List<GroomingSpaceItem>();

        if (canal.CanalType == ScsCanalTypeEnum.OCS)
        {
            return list;
        }

        // The three type checks run in sequence, each replacing the list. When none matches, the
        // empty list created above is returned.
        if (canal.Db is TubeCanal.DbMountSystem.DbTbMountSystem tubeDb)
        {
            list = AddTubeSpace(canal, tubeDb, canal.GroomingSettings, number);
        }

        if (canal.Db is CableCanal.DbMountSystem.DbCcMountSystem cableDb)
        {
            list = AddCableSpace(canal, cableDb, canal.GroomingSettings, number);
        }

        if (canal.Db is TrayCanal.DbGcSystem.DbGcMountSystem gutterCanalDb)
        {
            list = CreateGutterSpaceItems(gutterCanalDb, canal.GroomingSettings);
        }

        return list;
    }

    /// <summary>
    /// Returns a one-item list. Without tube data the space keeps a generic name and zero diameter,
    /// so it has no usable area, but it is still returned. The label is the record name followed by
    /// the count, e.g. name "A" and count 2 give "A2".
    /// </summary>
    private List<GroomingSpaceItem> AddTubeSpace(IScsCanal canal, TubeCanal.DbMountSystem.DbTbMountSystem tubeCanal, GroomingSettings settings, int canalCount)
    {
        var space = new GroomingSpaceItem(GroomingSpaceTypeEnum.CIRCLE, settings.MaxFill);
        var list = new List<GroomingSpaceItem> { space };
        var innerDiameterProp = tubeCanal.TubeCanal;

        space.SpaceName = WireCommonLocalizationDictionary.ARECH.GetLocalizedString();
        space.D = 0;
        space.SpaceLabel = tubeCanal.DbName + canalCount;

        if (innerDiameterProp == null)
        {
            return list;
        }

        // The cable limit is copied only for the by-number restriction; otherwise
        // RestrictCablesCount is left as the constructor set it.
        if (canal.RestrictCablesType == ScsRestrictionCablesInCanalEnum.BY_NUMBER)
        {
            space.RestrictCablesCount = canal.RestrictCablesCount;
        }

        space.SpaceName = tubeCanal.DbName;
        space.D = innerDiameterProp.InternalDiameter;

        return list;
    }

    /// <summary>
    /// Same pattern as AddTubeSpace for a rectangular space. Width and height are zero placeholders
    /// when the record lacks cable canal data; otherwise width comes from its width and height from
    /// its depth.
    /// </summary>
    private List<GroomingSpaceItem> AddCableSpace(IScsCanal canal, Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem.DbCcMountSystem cableCanal, GroomingSettings settings, int canalCount)
    {
        var cableInformatiom = cableCanal.CableCanal;
        var space = new GroomingSpaceItem(GroomingSpaceTypeEnum.RECT, settings.MaxFill);
        var list = new List<GroomingSpaceItem> { space };

        space.SpaceName = WireCommonLocalizationDictionary.COMMON_NOMINAL_BASE.GetLocalizedString();
        space.W = space.H = 0;
        space.SpaceLabel = cableCanal.DbName + canalCount;

        if (cableInformatiom == null)
        {
            return list;
        }

        if (canal.RestrictCablesType == ScsRestrictionCablesInCanalEnum.BY_NUMBER)
        {
            space.RestrictCablesCount = canal.RestrictCablesCount;
        }

        space.SpaceName = cableInformatiom.DbName;
        space.W = cableInformatiom.CabelWidth;
        space.H = cableInformatiom.CabelDepth;

        return list;
    }

    /// <summary>
    /// Linear shelf spaces are suppressed for two application types and allowed for all others.
    /// </summary>
    private static bool IsAllowShelfGroom()
    {
        return ApplicationInformation.ApplicationType switch
        {
            ApplicationTypeEnum.KOMPACT => false,
            ApplicationTypeEnum.SIMENS => false,
            _ => true
        };
    }

    /// <summary>
    /// Gutters without a database record get no space at all, unlike tubes and cable canals, which
    /// keep a placeholder.
    /// </summary>
    private List<GroomingSpaceItem> CreateGutterSpaceItems(Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem.DbGcMountSystem scsGutterCanal, GroomingSettings settings)
    {
        var list = new List<GroomingSpaceItem>();

        foreach (var plain in scsGutterCanal.Plains)
        {
            // Sums the full GutterDepth of each gutter that has a record, while the spaces
            // themselves use the useful depth and height.
            var totalDepth = 0.0;

            foreach (var gutter in plain.Gutters)
            {
                var space = new GutterGroomingSpaceItem(gutter, GroomingSpaceTypeEnum.RECT, settings.MaxFill) { PlainName = plain.Label, SpaceName = WireCommonLocalizationDictionary.GROOMING_SPACE_SAME_FILL.GetLocalizedString() };

                space.W = space.H = 0;

                var db = gutter.Gutter;
                if (db != null)
                {
                    space.SpaceName = gutter.Label + ": (" + db.DbName + ")";
                    space.SpaceLabel = gutter.Label;
                    space.W = db.GutterUsefullDepth;
                    space.H = db.GutterUsefullHeight;

                    totalDepth += db.GutterDepth;

                    // A fire-proof system gutter that has exactly one volume has that volume cut
                    // to 50% before AddNewVolume is called. A gutter that already holds more
                    // volumes is left as it is.
                    if (gutter.FireProofCableSystemProp != null && gutter.FireProofMode == FireProofCableMode.FIRE_PROOF_SYSTEM)
                    {
                        var volumeItem = space.Volumes.FirstOrDefault();
                        if (volumeItem != null && space.Volumes.Count == 1)
                        {
                            volumeItem.VolumeSize = 50;

                            space.AddNewVolume();
                        }
                    }

                    list.Add(space);
                }
            }

            // AutoSelect runs before WidthSelection is read, so the linear-space test uses the
            // width it selects.
            plain.AutoSelect();

            // A linear space takes the plain width not used by gutters, but only when the gutters
            // use less than 90% of it. Example: width 300 and gutter depths 100 and 150 give 270 >
            // 250, so a linear space of width 50 is added; depths totalling 280 give none.
            if (plain.WidthSelection * 0.9 > totalDepth && IsAllowShelfGroom())
            {
                var space = new GroomingSpaceItem(GroomingSpaceTypeEnum.LINEAR, settings.MaxFill)
                {
                    PlainName = plain.Label,
                    SpaceName = string.Format(WireCommonLocalizationDictionary.GROOMING_SPACE_LINEAR.GetLocalizedString(), plain.Label,
                        (plain.WidthSelection - totalDepth).ToInvariantString()),
                    SpaceLabel = plain.Label + WireCommonLocalizationDictionary.GROOMING_SPACE_LINEAR_SUFFIX.GetLocalizedString(),
                    W = plain.WidthSelection - totalDepth,
                };

                list.Add(space);
            }
        }

        return list;
    }
}
