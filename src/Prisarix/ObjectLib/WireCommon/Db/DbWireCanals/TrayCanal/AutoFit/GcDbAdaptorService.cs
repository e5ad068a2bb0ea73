/*
 * Matches each gutter of a mount system against its catalogue data and records the chosen
 * fittings, covers, partitions and accessories on the gutter's SystemGutterFittings. LinkToDbGc
 * gives every gutter of each plain system a new fittings holder and, when the gutter has both
 * Gutter and Configuration, calls one Link method per fitting kind. Each Link method resets its
 * own slots, stops if its configuration part is disabled, then queries the gutter's DataSource
 * with a predicate on type, case-insensitive series and epsilon-equal depth and height. Single
 * slots take the first match, lists keep all matches, and joints, partitions and covers take the
 * nearest size; LinkShelf separately picks a bolting unit by length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbBoltingUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbCover;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbKnot;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbAccessories;
using Prisarix.SCS;
using Prisarix.Utils;
using DbGcSystemGutter = Prisarix.SCS.DbGcSystemGutter;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.AutoFit
{
  /// <summary>
  /// The service holds no fields, so every result depends only on the gutter passed in and on what
  /// its DataSource returns; calling LinkToDbGc again rebuilds all links from scratch.
  /// </summary>
  [Component]
  public sealed class GcDbAdaptorService : CwComponent, IGcDbAdaptorService
  {
    /// <summary>
    /// Only direct children of the mount system that are DbGcSystemPlain are visited, and within
    /// them only children of type DbGcSystemGutter.
    /// </summary>
    public void LinkToDbGc(DbGcMountSystem mountSystem)
    {
      foreach (var dbGcSystem in mountSystem.Children.OfType<DbGcSystemPlain>())
      {
        foreach (var msGutter in dbGcSystem.GetChildren<DbGcSystemGutter>())
        {
          // The holder is replaced before the null checks below, so a gutter that is skipped still
          // ends up with a fresh, unlinked holder instead of links left over from an earlier run.
          msGutter.GutterFittings = new SystemGutterFittings(msGutter);
          // These checks guard every Link call below: apart from LinkGcCork, the Link methods read
          // Gutter dimensions and Configuration parts without testing them for null.
          if (msGutter.Gutter == null)
            continue;
          if (msGutter.Configuration == null)
            continue;

          // Each call writes only its own slots of GutterFittings and reads Gutter, Configuration
          // and DataSource, so no call depends on another's results.
          LinkCover(msGutter);
          LinkPartition(msGutter);
          LinkHBend(msGutter);
          LinkVBend(msGutter);
          LinkVBendUniversal(msGutter);
          LinkGcTriple(msGutter);
          LinkGcCross(msGutter);
          LinkGcPassage(msGutter);
          LinkGcJoint(msGutter);
          LinkGcCork(msGutter);
        }
      }
    }

    /// <summary>
    /// Looks up the universal vertical bend: the fitting must have the VERTICAL_BENT_UNIVERSE type,
    /// the configured bend series (case ignored) and the gutter's depth and height within epsilon.
    /// </summary>
    private void LinkVBendUniversal(DbGcSystemGutter systemGutter)
    {
      // Both slots are reset first so that a disabled part, or a part with no matching fitting,
      // leaves null and an empty list rather than a previous gutter state.
      systemGutter.GutterFittings.DbVBendUniversal = null;
      systemGutter.GutterFittings.DbVBendUniversalAcessories = new List<DbGcMsAccesoryWrp>();
      if (!systemGutter.Configuration.VBendUniversal.IsEnabled)
        return;
      var gcFittings = systemGutter.DataSource.Select<DbScsGcFitting>(fitting =>
      {
        if (fitting.FittingType != ScsGutterFittingTypeEnum.VERTICAL_BENT_UNIVERSE)
          return false;

        if (!fitting.DbSeries.IsEqualNoCase(systemGutter.Configuration.VBendUniversal.BendSeria))
          return false;

        if (!fitting.Depth.EqualsWithEpsilon(systemGutter.Gutter.GutterDepth))
          return false;

        if (!fitting.Height.EqualsWithEpsilon(systemGutter.Gutter.GutterHeight))
          return false;

        return true;
      });
      // When several fittings match, the first one in the order DataSource returns them wins; with
      // none the slot stays null.
      if (gcFittings.Length > 0)
        systemGutter.GutterFittings.DbVBendUniversal = gcFittings[0];
      // Accessories are resolved even when no fitting matched, because GetAccessories depends only
      // on the configuration part being enabled.
      systemGutter.GutterFittings.DbVBendUniversalAcessories = GetAccessories(systemGutter, systemGutter.Configuration.VBendUniversal);
    }

    /// <summary>
    /// Unlike the other Link methods, this one tolerates a missing fittings holder and a missing
    /// Cork part, returning without changes in the first case and with reset slots in the second.
    /// </summary>
    private void LinkGcCork(DbGcSystemGutter msGutter)
    {
      if (msGutter.GutterFittings == null)
        return;
      msGutter.GutterFittings.DbCork = null;
      msGutter.GutterFittings.DbCorkAcessories = new List<DbGcMsAccesoryWrp>();
      // Reaching this point means the slots are already cleared, so a missing Cork part yields a
      // null cork and an empty accessory list.
      if (msGutter.Configuration?.Cork == null)
        return;
      if (!msGutter.Configuration.Cork.IsEnabled)
        return;
      var gcFittings = msGutter.DataSource.Select<DbScsGcFitting>(
        (DbScsGcFitting fitting) =>
        {
          if (fitting.FittingType != ScsGutterFittingTypeEnum.CORK)
            return false;

          if (!fitting.DbSeries.IsEqualNoCase(msGutter.Configuration.Cork.CorkSeria))
            return false;

          if (!fitting.Depth.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
            return false;

          if (!fitting.Height.EqualsWithEpsilon(msGutter.Gutter.GutterHeight))
            return false;

          return true;
        });
      if (gcFittings.Length > 0)
        msGutter.GutterFittings.DbCork = gcFittings[0];
      msGutter.GutterFittings.DbCorkAcessories = GetAccessories(msGutter, msGutter.Configuration.Cork);
    }

    /// <summary>
    /// Picks the joint fitting of the configured joint series whose depth matches the gutter and
    /// whose height is closest to, but not above, the gutter height.
    /// </summary>
    private void LinkGcJoint(DbGcSystemGutter msGutter)
    {
      msGutter.GutterFittings.DbJoint = null;
      msGutter.GutterFittings.DbJointAcessories = new List<DbGcMsAccesoryWrp>();

      // A null or disabled joint part leaves DbJoint null and the accessory list empty from the
      // resets above.
      var joint = msGutter.Configuration.Joint;
      if (joint == null)
        return;
      if (!joint.IsEnabled)
        return;
      var gcFittings = msGutter.DataSource.Select<DbScsGcFitting>(
        (DbScsGcFitting fitting) =>
      {
        if (fitting.FittingType != ScsGutterFittingTypeEnum.JOINT)
          return false;

        if (!fitting.DbSeries.IsEqualNoCase(msGutter.Configuration.Joint.JointSeria))
          return false;

        if (!fitting.Depth.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        // Height uses a plain comparison, not epsilon equality, so joints lower than the gutter
        // are accepted and only taller ones are dropped.
        if (fitting.Height > msGutter.Gutter.GutterHeight)
          return false;

        return true;
      });
      // Nearest-height search: for a gutter 100 high and joints 50, 80 and 100 high the
      // differences are 50, 20 and 0, so the 100 joint is chosen; a 120 joint never reaches this
      // loop.
      DbScsGcFitting dbFitting = null;
      double dtMin = 0;
      double gHeight = msGutter.Gutter.GutterHeight;
      foreach (var gcfit in gcFittings)
      {
        double dt = gHeight - gcfit.Height;
        if (dt < 0)
          dt *= -1;
        if (dbFitting == null)
        {
          dbFitting = gcfit;
          dtMin = dt;
          if (dtMin < 0)
            dtMin *= -1;
          continue;
        }
        // The strict comparison keeps the earlier fitting when two have the same difference, so
        // DataSource order decides ties; with no candidates DbJoint stays null.
        if (dt < dtMin)
        {
          dbFitting = gcfit;
          dtMin = dt;
        }
      }

      msGutter.GutterFittings.DbJoint = dbFitting;
      msGutter.GutterFittings.DbJointAcessories = GetAccessories(msGutter, msGutter.Configuration.Joint);
    }

    /// <summary>
    /// Horizontal and vertical passages are linked independently; each fills its own lists and
    /// accessory slot.
    /// </summary>
    private void LinkGcPassage(DbGcSystemGutter msGutter)
    {
      LinkHPassage(msGutter);
      LinkVPassage(msGutter);
    }

    /// <summary>
    /// Collects every horizontal passage whose main branch matches the gutter, where the main
    /// branch width is compared with the gutter depth and its height with the gutter height.
    /// </summary>
    private void LinkHPassage(DbGcSystemGutter msGutter)
    {
      // The lists are cleared in place rather than replaced, so the holder keeps the same list
      // instances; a disabled part leaves them empty.
      msGutter.GutterFittings.DbHPassages.Clear();
      msGutter.GutterFittings.DbHPassageCovers.Clear();
      msGutter.GutterFittings.DbHPassageAcessories = new List<DbGcMsAccesoryWrp>();
      if (!msGutter.Configuration.HPassage.IsEnabled)
        return;
      var gcFittings = msGutter.DataSource.Select<DbScsGcFitting>(
        (DbScsGcFitting fitting) =>
      {
        if (fitting.FittingType != ScsGutterFittingTypeEnum.HORIZONTAL_PASSAGE)
          return false;

        if (!fitting.DbSeries.IsEqualNoCase(msGutter.Configuration.HPassage.PassageSeria))
          return false;

        if (!fitting.WidthMainBranch.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        if (!fitting.HeightMainBranch.EqualsWithEpsilon(msGutter.Gutter.GutterHeight))
          return false;

        return true;
      });
      // All matching passages are kept, in DataSource order, instead of only the first.
      msGutter.GutterFittings.DbHPassages.AddRange(gcFittings);

      // Passage covers are matched by the cover series of the part and by cover width against
      // gutter depth only; height does not apply to covers.
      var cvrSpls = msGutter.DataSource.Select<DbScsGcCoverUnit>((DbScsGcCoverUnit supplement) =>
      {
        if (supplement.CoverType != ScsGcCoverType.HORIZONTAL_PASSAGE)
          return false;

        if (!supplement.DbSeries.IsEqualNoCase(msGutter.Configuration.HPassage.PassageCoverSeria))
          return false;

        if (!supplement.CoverWidth.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        return true;
      });
      msGutter.GutterFittings.DbHPassageCovers.AddRange(cvrSpls);
      msGutter.GutterFittings.DbHPassageAcessories = GetAccessories(msGutter, msGutter.Configuration.HPassage);
    }

    /// <summary>
    /// Same matching as LinkHPassage, but for the VERTICAL_PASSAGE fitting and cover types and the
    /// VPassage configuration part.
    /// </summary>
    private void LinkVPassage(DbGcSystemGutter msGutter)
    {
      msGutter.GutterFittings.DbVPassages.Clear();
      msGutter.GutterFittings.DbVPassageCovers.Clear();
      msGutter.GutterFittings.DbVPassageAcessories = new List<DbGcMsAccesoryWrp>();
      if (!msGutter.Configuration.VPassage.IsEnabled)
        return;
      var gcFittings = msGutter.DataSource.Select<DbScsGcFitting>(
        (DbScsGcFitting fitting) =>
      {
        if (fitting.FittingType != ScsGutterFittingTypeEnum.VERTICAL_PASSAGE)
          return false;

        if (!fitting.DbSeries.IsEqualNoCase(msGutter.Configuration.VPassage.PassageSeria))
          return false;

        if (!fitting.WidthMainBranch.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        if (!fitting.HeightMainBranch.EqualsWithEpsilon(msGutter.Gutter.GutterHeight))
          return false;

        return true;
      });
      // As with horizontal passages, every match is kept rather than just the first.
      msGutter.GutterFittings.DbVPassages.AddRange(gcFittings);

      var cvrSpls = msGutter.DataSource.Select<DbScsGcCoverUnit>((DbScsGcCoverUnit supplement) =>
      {
        if (supplement.CoverType != ScsGcCoverType.VERTICAL_PASSAGE)
          return false;

        if (!supplement.DbSeries.IsEqualNoCase(msGutter.Configuration.VPassage.PassageCoverSeria))
          return false;

        if (!supplement.CoverWidth.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        return true;
      });
      msGutter.GutterFittings.DbVPassageCovers.AddRange(cvrSpls);
      msGutter.GutterFittings.DbVPassageAcessories = GetAccessories(msGutter, msGutter.Configuration.VPassage);
    }

    /// <summary>
    /// The U and Y crosses both use the CROSS fitting and cover types and differ in which branches
    /// must match and in the series taken from their own configuration part.
    /// </summary>
    private void LinkGcCross(DbGcSystemGutter msGutter)
    {
      LinkCrossU(msGutter);
      LinkCrossY(msGutter);
    }

    /// <summary>
    /// Y cross: both branch 1 and branch 2 must match the gutter depth and height, so only crosses
    /// whose two checked branches equal the gutter size qualify; a single fitting and cover are
    /// kept.
    /// </summary>
    private void LinkCrossY(DbGcSystemGutter msGutter)
    {
      msGutter.GutterFittings.DbCrosseY = null;
      msGutter.GutterFittings.DbCrossYCover = null;
      msGutter.GutterFittings.DbCrossYAcessories = new List<DbGcMsAccesoryWrp>();
      if (!msGutter.Configuration.CrossY.IsEnabled)
        return;
      var gcFittings = msGutter.DataSource.Select<DbScsGcFitting>(
        (DbScsGcFitting fitting) =>
      {
        if (fitting.FittingType != ScsGutterFittingTypeEnum.CROSS)
          return false;

        if (!fitting.DbSeries.IsEqualNoCase(msGutter.Configuration.CrossY.CrossSeria))
          return false;

        if (!fitting.Width1Branch.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        if (!fitting.Height1Branch.EqualsWithEpsilon(msGutter.Gutter.GutterHeight))
          return false;

        if (!fitting.Width2Branch.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        if (!fitting.Height2Branch.EqualsWithEpsilon(msGutter.Gutter.GutterHeight))
          return false;

        return true;
      });
      // First match wins; with none the slot is null, same as after the reset above.
      msGutter.GutterFittings.DbCrosseY = gcFittings.Length > 0 ? gcFittings[0] : null;

      var cvrSpls = msGutter.DataSource.Select<DbScsGcCoverUnit>((DbScsGcCoverUnit supplement) =>
      {
        if (supplement.CoverType != ScsGcCoverType.CROSS)
          return false;

        if (!supplement.DbSeries.IsEqualNoCase(msGutter.Configuration.CrossY.CrossCoverSeria))
          return false;

        // The cover must match gutter depth on both of its widths, mirroring the two-branch check
        // on the fitting.
        if (!supplement.CoverWidth1.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        if (!supplement.CoverWidth2.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        return true;
      });
      msGutter.GutterFittings.DbCrossYCover = cvrSpls.Length > 0 ? cvrSpls[0] : null;
      msGutter.GutterFittings.DbCrossYAcessories = GetAccessories(msGutter, msGutter.Configuration.CrossY);
    }

    /// <summary>
    /// U cross: only branch 1 is checked against the gutter, so branch 2 can be of any size, and
    /// every match is kept in a list.
    /// </summary>
    private void LinkCrossU(DbGcSystemGutter msGutter)
    {
      msGutter.GutterFittings.DbCrossesU.Clear();
      msGutter.GutterFittings.DbCrossUCovers.Clear();
      msGutter.GutterFittings.DbCrossUAcessories = new List<DbGcMsAccesoryWrp>();

      if (!msGutter.Configuration.CrossU.IsEnabled)
        return;

      var gcFittings = msGutter.DataSource.Select<DbScsGcFitting>(
        (DbScsGcFitting fitting) =>
      {
        if (fitting.FittingType != ScsGutterFittingTypeEnum.CROSS)
          return false;

        if (!fitting.DbSeries.IsEqualNoCase(msGutter.Configuration.CrossU.CrossSeria))
          return false;

        if (!fitting.Width1Branch.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        if (!fitting.Height1Branch.EqualsWithEpsilon(msGutter.Gutter.GutterHeight))
          return false;

        return true;
      });
      msGutter.GutterFittings.DbCrossesU.AddRange(gcFittings);

      // Covers only need CoverWidth1 to match the gutter depth; CoverWidth2 is not checked here.
      var cvrSpls = msGutter.DataSource.Select<DbScsGcCoverUnit>((DbScsGcCoverUnit supplement) =>
      {
        if (supplement.CoverType != ScsGcCoverType.CROSS)
          return false;

        if (!supplement.DbSeries.IsEqualNoCase(msGutter.Configuration.CrossU.CrossCoverSeria))
          return false;

        if (!supplement.CoverWidth1.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        return true;
      });
      msGutter.GutterFittings.DbCrossUCovers.AddRange(cvrSpls);
      msGutter.GutterFittings.DbCrossUAcessories = GetAccessories(msGutter, msGutter.Configuration.CrossU);
    }

    /// <summary>
    /// Y and U tees both use the TRIPLE type; they differ in which branch sizes must match and in
    /// whether one item or all matches are kept.
    /// </summary>
    private void LinkGcTriple(DbGcSystemGutter msGutter)
    {
      LinkTripleY(msGutter);
      LinkTripleU(msGutter);
    }

    /// <summary>
    /// Y tee: a main-branch width of -1 acts as a wildcard, while the main-branch height and both
    /// out-branch sizes must equal the gutter height and depth.
    /// </summary>
    private void LinkTripleY(DbGcSystemGutter msGutter)
    {
      msGutter.GutterFittings.DbTripleY = null;
      msGutter.GutterFittings.DbTripleYCover = null;
      msGutter.GutterFittings.DbTripleYAcessories = new List<DbGcMsAccesoryWrp>();
      if (!msGutter.Configuration.TripleY.IsEnabled)
        return;
      var gcFittings = msGutter.DataSource.Select<DbScsGcFitting>(
        (DbScsGcFitting fitting) =>
      {
        if (fitting.FittingType != ScsGutterFittingTypeEnum.TRIPLE)
          return false;

        if (!fitting.DbSeries.IsEqualNoCase(msGutter.Configuration.TripleY.TripleSeria))
          return false;

        // Example: for a gutter depth of 200, main widths of -1 and 200 pass, while 150 is
        // rejected.
        if (!fitting.WidthMainBranch.EqualsWithEpsilon(-1) && 
          !fitting.WidthMainBranch.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        if (!fitting.HeightMainBranch.EqualsWithEpsilon(msGutter.Gutter.GutterHeight))
          return false;

        if (!fitting.WidthOutBranch.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        if (!fitting.HeightOutBranch.EqualsWithEpsilon(msGutter.Gutter.GutterHeight))
          return false;

        return true;
      });
      msGutter.GutterFittings.DbTripleY = gcFittings.Length > 0 ? gcFittings[0] : null;

      var cvrSpls = msGutter.DataSource.Select<DbScsGcCoverUnit>((DbScsGcCoverUnit supplement) =>
      {
        if (supplement.CoverType != ScsGcCoverType.TRIPLE)
          return false;

        if (!supplement.DbSeries.IsEqualNoCase(msGutter.Configuration.TripleY.TripleCoverSeria))
          return false;

        // Same wildcard rule for the cover: CoverWidth1 of -1 accepts any depth, CoverWidth2 must
        // equal the gutter depth.
        if (!supplement.CoverWidth1.EqualsWithEpsilon(-1) && 
          !supplement.CoverWidth1.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        if (!supplement.CoverWidth2.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        return true;
      });
      msGutter.GutterFittings.DbTripleYCover = cvrSpls.Length > 0 ? cvrSpls[0] : null;
      msGutter.GutterFittings.DbTripleYAcessories = GetAccessories(msGutter, msGutter.Configuration.TripleY);
    }

    /// <summary>
    /// U tee: the main branch's width and height each accept -1 as a wildcard or must equal the
    /// gutter depth and height; the out branch is not checked, and all matches are kept.
    /// </summary>
    private void LinkTripleU(DbGcSystemGutter msGutter)
    {
      msGutter.GutterFittings.DbTriplesU.Clear();
      msGutter.GutterFittings.DbTripleUCovers.Clear();
      msGutter.GutterFittings.DbTripleUAcessories = new List<DbGcMsAccesoryWrp>();

      if (!msGutter.Configuration.TripleU.IsEnabled)
        return;

      var gcFittings = msGutter.DataSource.Select<DbScsGcFitting>(
        (DbScsGcFitting fitting) =>
      {
        if (fitting.FittingType != ScsGutterFittingTypeEnum.TRIPLE)
          return false;

        if (!fitting.DbSeries.IsEqualNoCase(msGutter.Configuration.TripleU.TripleSeria))
          return false;

        if (!fitting.WidthMainBranch.EqualsWithEpsilon(-1) &&
          !fitting.WidthMainBranch.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        if (!fitting.HeightMainBranch.EqualsWithEpsilon(-1) &&
          !fitting.HeightMainBranch.EqualsWithEpsilon(msGutter.Gutter.GutterHeight))
          return false;

        return true;
      });
      msGutter.GutterFittings.DbTriplesU.AddRange(gcFittings);

      var cvrSpls = msGutter.DataSource.Select<DbScsGcCoverUnit>((DbScsGcCoverUnit supplement) =>
      {
        if (supplement.CoverType != ScsGcCoverType.TRIPLE)
          return false;

        if (!supplement.DbSeries.IsEqualNoCase(msGutter.Configuration.TripleU.TripleCoverSeria))
          return false;

        // Only CoverWidth1 is checked, with the same -1 wildcard; any CoverWidth2 is accepted.
        if (!supplement.CoverWidth1.EqualsWithEpsilon(-1) &&
          !supplement.CoverWidth1.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        return true;
      });
      msGutter.GutterFittings.DbTripleUCovers.AddRange(cvrSpls);
      msGutter.GutterFittings.DbTripleUAcessories = GetAccessories(msGutter, msGutter.Configuration.TripleU);
    }

    /// <summary>
    /// Inner and outer vertical bends are linked independently, each for its 90, 45 and 0-to-90
    /// configuration parts.
    /// </summary>
    private void LinkVBend(DbGcSystemGutter msGutter)
    {
      LinkGcInnerVerticalBend(msGutter);
      LinkGcOuterVerticalBend(msGutter);
    }

    /// <summary>
    /// No explicit reset is needed here: for a disabled part both helpers return empty arrays, so
    /// the fitting and cover slots become null, and GetAccessories returns an empty list.
    /// </summary>
    private void LinkGcOuterVerticalBend(DbGcSystemGutter msGutter)
    {
      // The three angle variants share the VERTICAL_BEND_OUTER type and are told apart only by the
      // series set on each configuration part.
      var gcFittings90 = GetVBendOuterFittings(msGutter, msGutter.Configuration.VBendOuter90);
      msGutter.GutterFittings.DbVBendOuterAngle90 = gcFittings90.Length > 0 ? gcFittings90[0] : null;

      var supls90 = GetVBendOuterCover(msGutter, msGutter.Configuration.VBendOuter90);
      msGutter.GutterFittings.DbVBendOuterCoverAngle90 = supls90.Length > 0 ? supls90[0] : null;
      msGutter.GutterFittings.DbVBendOuterAngle90Acessories = GetAccessories(msGutter, msGutter.Configuration.VBendOuter90);

      var gcFittings45 = GetVBendOuterFittings(msGutter, msGutter.Configuration.VBendOuter45);
      msGutter.GutterFittings.DbVBendOuterAngle45 = gcFittings45.Length > 0 ? gcFittings45[0] : null;

      var supls45 = GetVBendOuterCover(msGutter, msGutter.Configuration.VBendOuter45);
      msGutter.GutterFittings.DbVBendOuterCoverAngle45 = supls45.Length > 0 ? supls45[0] : null;
      msGutter.GutterFittings.DbVBendOuterAngle45Acessories = GetAccessories(msGutter, msGutter.Configuration.VBendOuter45);

      var gcFittings0To90 = GetVBendOuterFittings(msGutter, msGutter.Configuration.VBendOuter0To90);
      msGutter.GutterFittings.DbVBendOuterAngle0To90 = gcFittings0To90.Length > 0 ? gcFittings0To90[0] : null;

      var supls0To90 = GetVBendOuterCover(msGutter, msGutter.Configuration.VBendOuter0To90);
      msGutter.GutterFittings.DbVBendOuterCoverAngle0To90 = supls0To90.Length > 0 ? supls0To90[0] : null;
      msGutter.GutterFittings.DbVBendOuterAngle0To90Acessories = GetAccessories(msGutter, msGutter.Configuration.VBendOuter0To90);
    }

    /// <summary>
    /// Returns all outer-bend covers of the part's cover series whose width equals the gutter
    /// depth, or an empty array when the part is disabled; callers keep only the first.
    /// </summary>
    private DbScsGcCoverUnit[] GetVBendOuterCover(DbGcSystemGutter msGutter, DbGcVBendOuter vBend)
    {
      if (!vBend.IsEnabled)
        return new DbScsGcCoverUnit[0];

      return msGutter.DataSource.Select<DbScsGcCoverUnit>((DbScsGcCoverUnit supplement) =>
      {
        if (supplement.CoverType != ScsGcCoverType.VERTICAL_BEND_OUTER)
          return false;

        if (!supplement.DbSeries.IsEqualNoCase(vBend.BendOuterCoverSeria))
          return false;

        if (!supplement.CoverWidth.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        return true;
      });
    }

    /// <summary>
    /// Returns all outer-bend fittings of the part's series with the gutter's depth and height, or
    /// an empty array when the part is disabled.
    /// </summary>
    private DbScsGcFitting[] GetVBendOuterFittings(DbGcSystemGutter msGutter, DbGcVBendOuter vBend)
    {
      if (!vBend.IsEnabled)
        return new DbScsGcFitting[0];

      return msGutter.DataSource.Select<DbScsGcFitting>((DbScsGcFitting fitting) =>
      {
        if (fitting.FittingType != ScsGutterFittingTypeEnum.VERTICAL_BEND_OUTER)
          return false;

        if (!fitting.DbSeries.IsEqualNoCase(vBend.BendOuterSeria))
          return false;

        if (!fitting.Depth.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        if (!fitting.Height.EqualsWithEpsilon(msGutter.Gutter.GutterHeight))
          return false;

        return true;
      });
    }

    /// <summary>
    /// Mirrors LinkGcOuterVerticalBend for inner bends; disabled parts produce null slots and empty
    /// accessory lists through the helpers.
    /// </summary>
    private void LinkGcInnerVerticalBend(DbGcSystemGutter msGutter)
    {
      var gcFittings90 = GetVBendInnerFittings(msGutter, msGutter.Configuration.VBendInner90);
      msGutter.GutterFittings.DbVBendInnerAngle90 = gcFittings90.Length > 0 ? gcFittings90[0] : null;

      var supls90 = GetVBendInnerCover(msGutter, msGutter.Configuration.VBendInner90);
      msGutter.GutterFittings.DbVBendInnerCoverAngle90 = supls90.Length > 0 ? supls90[0] : null;
      msGutter.GutterFittings.DbVBendInnerAngle90Acessories = GetAccessories(msGutter, msGutter.Configuration.VBendInner90);

      var gcFittings45 = GetVBendInnerFittings(msGutter, msGutter.Configuration.VBendInner45);
      msGutter.GutterFittings.DbVBendInnerAngle45 = gcFittings45.Length > 0 ? gcFittings45[0] : null;

      var supls45 = GetVBendInnerCover(msGutter, msGutter.Configuration.VBendInner45);
      msGutter.GutterFittings.DbVBendInnerCoverAngle45 = supls45.Length > 0 ? supls45[0] : null;
      msGutter.GutterFittings.DbVBendInnerAngle45Acessories = GetAccessories(msGutter, msGutter.Configuration.VBendInner45);

      var gcFittings0To90 = GetVBendInnerFittings(msGutter, msGutter.Configuration.VBendInner0To90);
      msGutter.GutterFittings.DbVBendInnerAngle0To90 = gcFittings0To90.Length > 0 ? gcFittings0To90[0] : null;

      var supls0To90 = GetVBendInnerCover(msGutter, msGutter.Configuration.VBendInner0To90);
      msGutter.GutterFittings.DbVBendInnerCoverAngle0To90 = supls0To90.Length > 0 ? supls0To90[0] : null;
      msGutter.GutterFittings.DbVBendInnerAngle0To90Acessories = GetAccessories(msGutter, msGutter.Configuration.VBendInner0To90);
    }

    /// <summary>
    /// Cover lookup for inner bends; only type, cover series and width against gutter depth are
    /// compared.
    /// </summary>
    private DbScsGcCoverUnit[] GetVBendInnerCover(DbGcSystemGutter msGutter, DbGcVBendInner vBend)
    {
      if (!vBend.IsEnabled)
        return new DbScsGcCoverUnit[0];

      return msGutter.DataSource.Select<DbScsGcCoverUnit>((DbScsGcCoverUnit supplement) =>
      {
        if (supplement.CoverType != ScsGcCoverType.VERTICAL_BEND_INNER)
          return false;

        if (!supplement.DbSeries.IsEqualNoCase(vBend.BendInnerCoverSeria))
          return false;

        if (!supplement.CoverWidth.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        return true;
      });
    }

    /// <summary>
    /// Fitting lookup for inner bends by type, series and the gutter's depth and height.
    /// </summary>
    private DbScsGcFitting[] GetVBendInnerFittings(DbGcSystemGutter msGutter, DbGcVBendInner vBend)
    {
      if (!vBend.IsEnabled)
        return new DbScsGcFitting[0];

      return msGutter.DataSource.Select<DbScsGcFitting>((DbScsGcFitting fitting) =>
      {
        if (fitting.FittingType != ScsGutterFittingTypeEnum.VERTICAL_BEND_INNER)
          return false;

        if (!fitting.DbSeries.IsEqualNoCase(vBend.BendInnerSeria))
          return false;

        if (!fitting.Depth.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        if (!fitting.Height.EqualsWithEpsilon(msGutter.Gutter.GutterHeight))
          return false;

        return true;
      });
    }

    /// <summary>
    /// Fills four horizontal bend variants: the 90-degree part goes to DbBend and DbBendCover, 45
    /// to the Angle45 slots, 0To90 to the Optional slots and 0To45 to the Optional45 slots.
    /// </summary>
    private void LinkHBend(DbGcSystemGutter msGutter)
    {
      // The helpers already return an empty array for a disabled part, so each slot ends up null
      // when its part is off or nothing matches.
      var gcFittings90 = GetHBendFittings(msGutter, msGutter.Configuration.HBend90);
      msGutter.GutterFittings.DbBend = null;
      if (gcFittings90.Length > 0 && msGutter.Configuration.HBend90.IsEnabled)
        msGutter.GutterFittings.DbBend = gcFittings90[0];

      var supls90 = GetHBendCover(msGutter, msGutter.Configuration.HBend90);
      msGutter.GutterFittings.DbBendCover = null;
      if (supls90.Length > 0 && msGutter.Configuration.HBend90.IsEnabled)
        msGutter.GutterFittings.DbBendCover = supls90[0];

      msGutter.GutterFittings.DbBendAcessories = GetAccessories(msGutter, msGutter.Configuration.HBend90);

      var gcFittings45 = GetHBendFittings(msGutter, msGutter.Configuration.HBend45);
      msGutter.GutterFittings.DbBendAngle45 = null;
      if (gcFittings45.Length > 0)
        msGutter.GutterFittings.DbBendAngle45 = gcFittings45[0];

      var supls45 = GetHBendCover(msGutter, msGutter.Configuration.HBend45);
      msGutter.GutterFittings.DbBendCoverAngle45 = null;
      if (supls45.Length > 0)
        msGutter.GutterFittings.DbBendCoverAngle45 = supls45[0];
      msGutter.GutterFittings.DbBendAngle45Acessories = GetAccessories(msGutter, msGutter.Configuration.HBend45);

      var gcFittingsOp = GetHBendFittings(msGutter, msGutter.Configuration.HBend0To90);
      msGutter.GutterFittings.DbBendOptional = gcFittingsOp.Length > 0 ? gcFittingsOp[0] : null;

      var suplsOp = GetHBendCover(msGutter, msGutter.Configuration.HBend0To90);
      msGutter.GutterFittings.DbBendCoverOptional = suplsOp.Length > 0 ? suplsOp[0] : null;
      msGutter.GutterFittings.DbBendOptionalAcessories = GetAccessories(msGutter, msGutter.Configuration.HBend0To90);

      var gcFittingsOp45 = GetHBendFittings(msGutter, msGutter.Configuration.HBend0To45);
      msGutter.GutterFittings.DbBendOptional45 = gcFittingsOp45.Length > 0 ? gcFittingsOp45[0] : null;

      var suplsOp45 = GetHBendCover(msGutter, msGutter.Configuration.HBend0To45);
      msGutter.GutterFittings.DbBendCoverOptional45 = suplsOp45.Length > 0 ? suplsOp45[0] : null;
      msGutter.GutterFittings.DbBendOptional45Acessories = GetAccessories(msGutter, msGutter.Configuration.HBend0To45);
    }

    /// <summary>
    /// All four horizontal bend variants share the BEND cover type; the part's cover series decides
    /// which covers match, and only width against gutter depth is compared.
    /// </summary>
    private DbScsGcCoverUnit[] GetHBendCover(DbGcSystemGutter msGutter, DbGcHBend hBend)
    {
      if (!hBend.IsEnabled)
        return new DbScsGcCoverUnit[0];

      return msGutter.DataSource.Select<DbScsGcCoverUnit>((DbScsGcCoverUnit supplement) =>
      {
        if (supplement.CoverType != ScsGcCoverType.BEND)
          return false;

        if (!supplement.DbSeries.IsEqualNoCase(hBend.BendCoverSeria))
          return false;

        if (!supplement.CoverWidth.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        return true;
      });
    }

    /// <summary>
    /// Likewise all variants share the BEND fitting type and are separated by the part's bend
    /// series and the gutter's depth and height.
    /// </summary>
    private DbScsGcFitting[] GetHBendFittings(DbGcSystemGutter msGutter, DbGcHBend hBend)
    {
      if (!hBend.IsEnabled)
        return new DbScsGcFitting[0];

      return msGutter.DataSource.Select<DbScsGcFitting>((DbScsGcFitting fitting) =>
      {
        if (fitting.FittingType != ScsGutterFittingTypeEnum.BEND)
          return false;

        if (!fitting.DbSeries.IsEqualNoCase(hBend.BendSeria))
          return false;

        if (!fitting.Depth.EqualsWithEpsilon(msGutter.Gutter.GutterDepth))
          return false;

        if (!fitting.Height.EqualsWithEpsilon(msGutter.Gutter.GutterHeight))
          return false;

        return true;
      });
    }

    /// <summary>
    /// Runs without an IsEnabled check, so a partition is looked up for every linked gutter;
    /// GutterPartition on the configuration must be present.
    /// </summary>
    private void LinkPartition(DbGcSystemGutter systemGutter)
    {
      // Candidates share the configured partition series and match the gutter height within
      // epsilon.
      var partitions = systemGutter.DataSource.Select<DbScsGutterPartition>(
      (DbScsGutterPartition supplement) =>
      {
        if (!supplement.DbSeries.IsEqualNoCase(systemGutter.Configuration.GutterPartition.GutterPartitionSeria))
          return false;

        if (!supplement.PartitionHeight.EqualsWithEpsilon(systemGutter.Gutter.GutterHeight))
          return false;

        return true;
      });

      systemGutter.GutterFittings.DbGutterPartition = null;

      // Nearest-length search against the gutter segment length: with SegLength 3000 and
      // partitions 2000, 2500 and 3000 the differences are 1000, 500 and 0, so 3000 is chosen.
      DbScsGutterPartition dbPartition = null;
      var deltLen = 0.0;
      var len = systemGutter.Gutter.SegLength;
      foreach (var partition in partitions)
      {
        var dtLen = partition.PartitionLength - len;
        if (dtLen < 0) dtLen *= -1;
        if (dbPartition == null)
        {
          dbPartition = partition;
          deltLen = dtLen;
          if (deltLen < 0) deltLen *= -1;
          continue;
        }
        // Strict comparison keeps the first of equally close partitions, e.g. 2900 over a later
        // 3100 for length 3000; no candidates leave the slot null.
        if (dtLen < deltLen)
        {
          dbPartition = partition;
          deltLen = dtLen;
        }
      }

      systemGutter.GutterFittings.DbGutterPartition = dbPartition;
    }

    /// <summary>
    /// Chooses the gutter cover of the segment's cover series whose width equals the gutter depth
    /// and whose length is closest to the segment length, using the same nearest-length loop as
    /// LinkPartition.
    /// </summary>
    private void LinkCover(DbGcSystemGutter systemGutter)
    {
      var partitions = systemGutter.DataSource.Select<DbScsGutterCover>(
      (DbScsGutterCover cover) =>
      {
        if (!cover.DbSeries.IsEqualNoCase(systemGutter.Configuration.GutterSegment.GutterCoverSeria))
          return false;

        if (!cover.CoverWidth.EqualsWithEpsilon(systemGutter.Gutter.GutterDepth))
          return false;

        return true;
      });

      systemGutter.GutterFittings.DbCover = null;

      DbScsGutterCover dbPartition = null;
      var deltLen = 0.0;
      var len = systemGutter.Gutter.SegLength;
      foreach (var cover in partitions)
      {
        var dtLen = cover.CoverLength - len;
        if (dtLen < 0) dtLen *= -1;
        if (dbPartition == null)
        {
          dbPartition = cover;
          deltLen = dtLen;
          if (deltLen < 0) deltLen *= -1;
          continue;
        }
        // Ties keep the earlier cover in DataSource order; an empty candidate set leaves DbCover
        // null.
        if (dtLen < deltLen)
        {
          dbPartition = cover;
          deltLen = dtLen;
        }
      }

      systemGutter.GutterFittings.DbCover = dbPartition;
    }

    /// <summary>
    /// Finds a bolting unit of the given series for the given knot level type, preferring the
    /// shortest one that is at least as long as the gutter depth; returns null when the gutter has
    /// no Gutter or nothing matches.
    /// </summary>
    public DbScsGutterBolting LinkShelf(DbGcSystemGutter gutter, string seria, DbGcKnotLevelType type)
    {
      if (gutter.Gutter == null)
        return null;

      var gcDepth = gutter.Gutter.GutterDepth;
      var gcBoltings = gutter.DataSource.Select<DbScsGutterBolting>((DbScsGutterBolting bolting) =>
      {
        if (!bolting.DbSeries.IsEqualNoCase(seria))
          return false;

        switch (type)
        {
          // A console level accepts console boltings mounted on the floor, on an L wall or on a
          // cell; any other mount type is rejected.
          case DbGcKnotLevelType.CONSOLE:
            {
              if (bolting.СanalBoltingType != ScsGutterBoltingTypeEnum.CONSOLE)
                return false;

              switch (bolting.ConsoleMountType)
              {
                case ScsGcConsoleMountType.FLOOR:
                case ScsGcConsoleMountType.L_WALL:
                case ScsGcConsoleMountType.CELL:
                    return true;

                default:
                  return false;
              }
            }
          // Crossbar and cramp levels only require the bolting type; the break falls through to
          // the final return true.
          case DbGcKnotLevelType.CROSSBAR:
            {
              if (bolting.СanalBoltingType != ScsGutterBoltingTypeEnum.CROSSBAR)
                return false;
            }
            break;

          case DbGcKnotLevelType.CRAMP:
            {
              if (bolting.СanalBoltingType != ScsGutterBoltingTypeEnum.CRAMP)
                return false;
            }
            break;

          // C and L brackets are console boltings narrowed to one mount type each: CELL for
          // C_BRACKET and L_WALL for L_BRACKET.
          case DbGcKnotLevelType.C_BRACKET:
            {
              if (bolting.СanalBoltingType != ScsGutterBoltingTypeEnum.CONSOLE)
                return false;

              if (bolting.ConsoleMountType == ScsGcConsoleMountType.CELL)
                return true;

              return false;
            }
          case DbGcKnotLevelType.L_BRACKET:
            {
              if (bolting.СanalBoltingType != ScsGutterBoltingTypeEnum.CONSOLE)
                return false;

              if (bolting.ConsoleMountType == ScsGcConsoleMountType.L_WALL)
                return true;

              return false;
            }
          // Any other level type matches no bolting.
          default:
            return false;
        }
        return true;
      });
      // Two running picks: goodBolting is the shortest bolting not shorter than the depth,
      // minBolting the longest of those shorter than it.
      DbScsGutterBolting goodBolting = null;
      DbScsGutterBolting minBolting = null;
      double gldLen = 0;
      double mldLen = 0;
      foreach (var boltingPart in gcBoltings)
      {
        // Example with depth 200: lengths 150, 250 and 300 give goodBolting 250 and minBolting
        // 150, so 250 is returned; with only 100 and 150, the fallback 150 is returned.
        if (boltingPart.Length < gcDepth)
        {
          if (minBolting == null)
          {
            minBolting = boltingPart;
            mldLen = boltingPart.Length;
          }
          else
          {
            if (boltingPart.Length > mldLen)
            {
              minBolting = boltingPart;
              mldLen = boltingPart.Length;
            }
          }
          continue;
        }

        if (goodBolting == null)
        {
          goodBolting = boltingPart;
          gldLen = boltingPart.Length;
          continue;
        }

        // Strict comparison keeps the first of equally long boltings.
        if (boltingPart.Length < gldLen)
        {
          goodBolting = boltingPart;
          gldLen = boltingPart.Length;
        }
      }
      // A bolting long enough for the depth always wins over one that is too short, however close
      // the short one is.
      if (goodBolting != null)
        return goodBolting;

      return minBolting;
    }

    /// <summary>
    /// Builds one wrapper per accessory child of the configuration part; a disabled part yields an
    /// empty list.
    /// </summary>
    private List<DbGcMsAccesoryWrp> GetAccessories(DbGcSystemGutter msGutter, DbGcMsPart msPart)
    {
      var result = new List<DbGcMsAccesoryWrp>();
      if (!msPart.IsEnabled)
        return result;

      foreach (var accessory in msPart.GetChildren<DbGcMsAcceesory>())
      {
        var acsw = GetAccessory(msGutter, accessory);
        // GetAccessory returns null only for a null gutter, so normally each configured accessory
        // gets a wrapper, even when no catalogue unit matched.
        if (acsw == null)
          continue;

        result.Add(acsw);
      }

      return result;
    }

    /// <summary>
    /// Looks up catalogue units for one configured accessory by series and other name, then by the
    /// size rules of each unit's own select type.
    /// </summary>
    private DbGcMsAccesoryWrp GetAccessory(DbGcSystemGutter gutter, DbGcMsAcceesory accessory)
    {
      if (gutter == null)
        return null;

      var ascs = gutter.DataSource.Select<DbScsGcAccessoryUnit>((DbScsGcAccessoryUnit unit) =>
      {
        if (!unit.DbSeries.IsEqualNoCase(accessory.DbSeria))
          return false;
        if (!unit.DbOtherName.IsEqualNoCase(accessory.DbOtherName))
          return false;

        // Height must equal the gutter height for SEL_H, SEL_H_W and SEL_H_DEL_W units.
        switch (unit.AccessorySelectType)
        {
          case DbGcMsAcceesorySelectType.SEL_H:
          case DbGcMsAcceesorySelectType.SEL_H_W:
          case DbGcMsAcceesorySelectType.SEL_H_DEL_W:
            {
              if (!unit.Height.EqualsWithEpsilon(gutter.Gutter.GutterHeight))
                return false;
            }
            break;
        }

        // Width must equal the gutter depth for SEL_W, SEL_H_W and SEL_DELH_W units; SEL_H_W must
        // pass both checks, and types in neither switch, such as SEL_W_BLIND_END, pass with no
        // size check.
        switch (unit.AccessorySelectType)
        {
          case DbGcMsAcceesorySelectType.SEL_W:
          case DbGcMsAcceesorySelectType.SEL_H_W:
          case DbGcMsAcceesorySelectType.SEL_DELH_W:
            {
              if (!unit.Width.EqualsWithEpsilon(gutter.Gutter.GutterDepth))
                return false;
            }
            break;
        }

        return true;
      });
      // The wrapper always carries the configured name and count; with no matching unit both
      // DbAccessory and DbAccessories stay null.
      var result = new DbGcMsAccesoryWrp()
      {
        AcceesoryTypeName = accessory.DbOtherName,
        Count = accessory.Count,
        DbAccessory = null,
        DbAccessories = null
      };
      if (ascs.Length > 0)
      {
        // The first match's select type decides the shape: SEL_H_DEL_W and SEL_W_BLIND_END keep
        // every matching unit in DbAccessories, any other type keeps only the first unit in
        // DbAccessory.
        switch (ascs[0].AccessorySelectType)
        {
          case DbGcMsAcceesorySelectType.SEL_H_DEL_W:
          case DbGcMsAcceesorySelectType.SEL_W_BLIND_END:
            result.DbAccessories = new List<DbScsGcAccessoryUnit>(ascs);
            break;

          default:
            result.DbAccessory = ascs.Length > 0 ? ascs[0] : null;
            break;
        }
      }
      return result;
    }
  }
}
