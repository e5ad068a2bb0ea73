/*
 * Places and refreshes cable-canal fittings as children of a fitting, a vertical trace or a cork:
 * angles, triplexes, vertical couplers and corks. Catalogue records come from the canal's mount
 * system. Each public Attach or Install entry point first collects the owner's existing
 * ScsCableFitting children. During installation GetFitting takes those children one at a time for
 * reuse, and a finally block deletes whatever is left. GetAngle matches catalogue entries by angle
 * type and GetTriple by branch sizes. SetFittingsCount derives fitting counts from the connected
 * canals and computes fireproof counts only for the Office application type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE.Model.BoM;
using Prisarix.Data;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Canals;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbJointUnits;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    [Component]
    public sealed class CcAutoLinker : ICcAutoLinker
    {
        /// <summary>
        /// Used only in AttachCableCorks, to find the main joint of a cork.
        /// </summary>
        private readonly IAcadNetService _acadNetService;
        /// <summary>
        /// Read in SetFittingsCount to decide whether fireproof fitting counts are computed.
        /// </summary>
        private readonly IApplicationInformation _applicationInformation;

        public CcAutoLinker(IAcadNetService acadNetService, IApplicationInformation applicationInformation)
        {
            Guard.ThrowIf.Argument.IsNull(applicationInformation, nameof(applicationInformation));
            Guard.ThrowIf.Argument.IsNull(acadNetService, nameof(acadNetService));
            _acadNetService = acadNetService;
            _applicationInformation = applicationInformation;
        }

        /// <inheritdoc/>
        public DbScsCableFitting GetAngle(ScsAngleType angleType, DbCcMountSystem ms)
        {
            // A missing mount system or fitting set gives null rather than an exception, but an
            // unlisted angle type with a fitting set present throws.
            if(ms?.CanalFittings == null) return null;
            switch (angleType)
            {
            case ScsAngleType.Inside:return ms.CanalFittings.DbInsideAngle;
            case ScsAngleType.Outside:return ms.CanalFittings.DbOutsideAngle;
            case ScsAngleType.Flat:return ms.CanalFittings.DbBend;
            default:
                throw new ArgumentOutOfRangeException(nameof(angleType));
            }
        }

        /// <inheritdoc/>
        public DbScsCableFitting GetTriple(FittingArmSizes sizes, DbCcMountSystem ms)
        {
            if(ms?.CanalFittings == null) return null;
            // Returns the first triple whose main branch matches MaxD and MaxW and whose out
            // branch matches MinD and MinW, each compared within an epsilon. The order of
            // DbTriples decides which entry wins when several match.
            foreach (DbScsCableFitting dbTriple in ms.CanalFittings.DbTriples)
            {
                if (dbTriple.DepthMainBranch.EqualsWithEpsilon(sizes.MaxD) &&
                    dbTriple.WidthMainBranch.EqualsWithEpsilon(sizes.MaxW) &&
                    dbTriple.DepthOutBranch.EqualsWithEpsilon(sizes.MinD) &&
                    dbTriple.WidthOutBranch.EqualsWithEpsilon(sizes.MinW))
                    return dbTriple;
            }
            // No match, including an empty DbTriples list, yields null.
            return null;
        }

        /// <inheritdoc/>
        public List<IDbSpecificationObject> GetFittingDbObjects(ScsCableFitting fitting, DbCcMountSystem ms, int objCount)
        {
            // Calls the inner method objCount times and drops null results, so objCount of zero or
            // less returns an empty list.
            var result = new List<IDbSpecificationObject>();
            for (int i = 0; i < objCount; i++)
            {
                IDbSpecificationObject dbo = GetFittingDbObjectsInner(fitting, ms);
                if (dbo != null) result.Add(dbo);
            }
            return result;
        }

        private IDbSpecificationObject GetFittingDbObjectsInner(ScsCableFitting fitting, DbCcMountSystem ms)
        {
            // A mount system without a positive DbId or without a fitting set yields nothing, even
            // when the fitting itself carries a DbId.
            if(ms == null) return null;
            if(ms.DbId <= 0) return null;
            if(ms.CanalFittings == null) return null;
            // Works on a new copy on the same net, so the caller's fitting is not changed; the
            // copy starts with the fitting's own DbId and type.
            var sd = new ScsCableFitting(fitting.Net) { DbId = fitting.DbId, FittingType = fitting.FittingType};
            ScsFitting fp = fitting.ParentObject as ScsFitting;
            // A parent that is not an ScsFitting also enters this branch, because fp?.FittingType
            // is then null. Here the copy's DbId is replaced by the mount system's entry for the
            // fitting type, but only when that entry has a positive id.
            if (fp?.FittingType != ScsFittingTypeEnum.CUSTOM)
            {
                switch (fitting.FittingType)
                {
                // Cork and Coupler keep the fitting's own DbId.
                case ScsCableFittingTypeEnum.Cork:
                    break;
                case ScsCableFittingTypeEnum.Coupler:
                    break;
                case ScsCableFittingTypeEnum.InsideAngle:
                    if (ms.CanalFittings.DbInsideAngle?.DbId > 0) sd.DbId = ms.CanalFittings.DbInsideAngle.DbId;
                    break;
                case ScsCableFittingTypeEnum.OutsideAngle:
                    if (ms.CanalFittings.DbOutsideAngle?.DbId > 0) sd.DbId = ms.CanalFittings.DbOutsideAngle.DbId;
                    break;
                case ScsCableFittingTypeEnum.Bend:
                    if (ms.CanalFittings.DbBend?.DbId > 0) sd.DbId = ms.CanalFittings.DbBend.DbId;
                    break;
                case ScsCableFittingTypeEnum.Triplex:
                    DbScsCableFitting dbTriple = GetTriple(fitting.ArmsSizes, ms);
                    if (dbTriple?.DbId > 0) sd.DbId = dbTriple.DbId;
                    break;
                // Transition fittings take the mount system's DbCork record, the same record
                // AttachCableCorks assigns.
                case ScsCableFittingTypeEnum.Transition:
                    if (ms.CanalFittings.DbCork?.DbId > 0) sd.DbId = ms.CanalFittings.DbCork.DbId;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("fittingType");
                }
            }
            // Only a copy whose id passes IsValidDbRef is returned; otherwise null, which
            // GetFittingDbObjects skips.
            if (sd.IsValidDbRef()) return sd;
            return null;
        }

        /// <inheritdoc/>
        public void AttachCableFitting(FittingData fData)
        {
            Guard.ThrowIf.Argument.IsNull(fData, nameof(fData));
            // Existing children are captured before any work. GetFitting can then reuse them, and
            // the finally block deletes the rest even on an early return or an exception.
            var oldFittings = fData.Fitting.GetChildren<ScsCableFitting>();
            try
            {
                List<FittingData.FittingArmData> arms = fData.GetArms(ScsCanalTypeEnum.NetowrkCable);
                // Only network-cable arms count. Fewer than two need no fitting, and four or more
                // install nothing, so in both cases all old fittings are removed.
                if (arms.Count <= 1) return;
                if (arms.Count == 2)
                {
                    InstallFittingAngle(fData, arms, oldFittings);
                }
                if (arms.Count == 3)
                {
                    InstallFittingTriple(fData, arms, oldFittings);
                }
            }
            finally
            {
                // Runs after installation so that reused fittings have already been taken out of
                // the list and survive.
                RemoveOldFittings(oldFittings);
            }
        }

        private void InstallFittingTriple(FittingData fData, IEnumerable<FittingData.FittingArmData> arms, List<ScsCableFitting> oldFittings)
        {
            var sizes = new FittingArmSizes();
            var canals = arms.Select(arm => arm.Canal).ToList();
            // When FillSizes reports failure, nothing is installed and every old fitting is
            // deleted by the caller.
            if (!sizes.FillSizes(canals, ScsCanalTypeEnum.NetowrkCable)) return;

            DbCcMountSystem ms = null;
            // The first cable canal whose catalogue holds a triple of these sizes supplies the
            // mount system; canals of other kinds are skipped.
            foreach (IScsCanal canal in canals)
            {
                if (!(canal is ScsCabelCanal scsCanal)) continue;
                var sizesTriple = GetTriple(sizes, scsCanal.Db);
                if (sizesTriple == null) continue;
                ms = scsCanal.Db;
                break;
            }

            var fitting = GetFitting(fData.Fitting, oldFittings);
            SetFittingsCount(canals, fitting);
            fitting.ArmsSizes = sizes;
            fitting.FittingType = ScsCableFittingTypeEnum.Triplex;
            // -1 means no canal's mount system has a matching triple; GetTriple then returns null
            // for the null ms, and the title falls back to the plain triplex label.
            if (ms == null) fitting.DbMsId = -1;
            else fitting.DbMsId = ms.DbId;
            DbScsCableFitting dbTriple = GetTriple(sizes, ms);
            if (dbTriple != null)
            {
                fitting.TitleName = string.Format(WireCommonLocalizationDictionary.LocalizationLabelTriplexWithArgument.GetLocalizedString(), dbTriple.DbName);
                fitting.DbId = dbTriple.DbId;
            }
            else
            {
                fitting.TitleName = WireCommonLocalizationDictionary.LocalizationLabelTriplex.GetLocalizedString();
            }

            // The triple path marks the parent fitting modified as well as the child.
            fData.Fitting.Modify();
            fitting.Modify();
        }

        private void SetFittingsCount(IReadOnlyList<IScsCanal> canals, ScsCableFitting fitting)
        {
            // FittingCount is the smallest CanalCount, but at least 1. For example, canals with
            // counts 2 and 3 and fireproof item counts 1 and 4 give FittingCount 2 and
            // FireFittingCount min(2, 4) = 2.
            int cCount = canals.Min(x => x.CanalCount);
            fitting.FittingCount = Math.Max(1, cCount);
            // Only the Office application type computes fireproof counts; every other type gets
            // zero.
            if (_applicationInformation.ApplicationType == ApplicationTypeEnum.Office)
            {
                int puCount = canals.Max(x => x.GetSpaceItemsWithFireProof().Count);
                // The raw minimum is used here, so a canal with CanalCount 0 gives a
                // FireFittingCount of 0 even though FittingCount is 1.
                fitting.FireFittingCount = Math.Min(cCount, puCount);
            }
            else
                fitting.FireFittingCount = 0;
        }

        private void InstallFittingAngle(FittingData fData, IReadOnlyList<FittingData.FittingArmData> arms, List<ScsCableFitting> oldFittings)
        {
            FittingData.FittingArmData arm1 = arms[0];
            FittingData.FittingArmData arm2 = arms[1];
            // A zero-length arm direction has no measurable angle, so no fitting is placed and the
            // old ones are removed by the caller.
            if (arm1.Direction.Length().EqualsWithEpsilon(0)) return;
            if (arm2.Direction.Length().EqualsWithEpsilon(0)) return;

            // The mount system comes from the first arm only. If that arm's Db is not a
            // DbCcMountSystem, DbMsId becomes -1 and the generic angle title stays.
            DbCcMountSystem ms = arm1.Canal.Db as DbCcMountSystem;
            double a = MathUtils.AngleBetweenVectors(arm1.Direction, arm2.Direction);
            // Arms at 0 or π form a straight line, which needs no angle fitting.
            if (ScsCanalAutoLink.IsAngleEqual(a, 0)) return;
            if (ScsCanalAutoLink.IsAngleEqual(a, Math.PI)) return;

            var fitting = GetFitting(fData.Fitting, oldFittings);
            SetFittingsCount(arms.Select(x => x.Canal).ToList(), fitting);
            switch (fData.Fitting.AngleType)
            {
            case ScsAngleType.Inside:
                fitting.FittingType = ScsCableFittingTypeEnum.InsideAngle;
                break;
            case ScsAngleType.Outside:
                fitting.FittingType = ScsCableFittingTypeEnum.OutsideAngle;
                break;
            case ScsAngleType.Flat:
                fitting.FittingType = ScsCableFittingTypeEnum.Bend;
                break;
            }
            fitting.DbMsId = ms?.DbId ?? -1;
            // The generic title is set first and is replaced by the named variant when the
            // catalogue has an entry for this angle type.
            fitting.TitleName = WireCommonLocalizationDictionary.LocalizationLabelAngle.GetLocalizedString();

            DbScsCableFitting dbAngle = GetAngle(fData.Fitting.AngleType, ms);
            if (dbAngle != null)
            {
                fitting.TitleName = string.Format(WireCommonLocalizationDictionary.LocalizationLabelAngleWithArgument.GetLocalizedString(), dbAngle.DbName);
                fitting.DbId = dbAngle.DbId;
            }

            fitting.Modify();
        }

        /// <summary>
        /// Deletes every fitting in the sequence; the finally blocks pass it the entries that
        /// GetFitting did not reuse.
        /// </summary>
        public void RemoveOldFittings(IEnumerable<ScsCableFitting> oldFittings)
        {
            foreach (ScsCableFitting scsCanalLink in oldFittings)
            {
                scsCanalLink.Delete();
            }
        }

        /// <summary>
        /// Takes the first remaining old fitting and removes it from the list, so RemoveOldFittings
        /// does not delete it. A new child is created under scsFitting only when no old fitting
        /// remains.
        /// </summary>
        private ScsCableFitting GetFitting(IAcadObject scsFitting, List<ScsCableFitting> oldFittings)
        {
            if (oldFittings.Count > 0)
            {
                ScsCableFitting result = oldFittings[0];
                oldFittings.RemoveAt(0);
                return result;
            }
            return ScsCanalAutoLink.CreateNewFitting<ScsCableFitting>(scsFitting);
        }

        /// <inheritdoc/>
        public void InstallCableOverfallCouplers(FtVertCanalData vertData)
        {
            Guard.ThrowIf.Argument.IsNull(vertData, nameof(vertData));
            // The trace's old children are shared across all levels, and each level that gets a
            // fitting consumes the next one in order.
            var oldFittings = vertData.Trace.GetChildren<ScsCableFitting>();
            try
            {
                foreach (FtVertCanalLevel level in vertData.Levels)
                {
                    // Levels of other canal types, and fitting types other than ANGLE and TRIPLE,
                    // get no fitting, which leaves their old fittings for deletion.
                    if (level.LevelCanalType != ScsCanalTypeEnum.NetowrkCable) continue;
                    switch (level.FittingType)
                    {
                    case ScsFittingTypeEnum.ANGLE:
                        InstallAngle(vertData, level, oldFittings);
                        break;
                    case ScsFittingTypeEnum.TRIPLE:
                        InstallTBend(vertData, level, oldFittings);
                        break;
                    }
                }

            }
            finally
            {
                RemoveOldFittings(oldFittings);
            }
        }

        private void InstallTBend(FtVertCanalData vertData, FtVertCanalLevel level, List<ScsCableFitting> oldFittings)
        {
            var sizes = new FittingArmSizes();
            // Sizes come from the level's out canals; on failure this level gets no fitting.
            if (!sizes.FillSizes(level.OutCanals, ScsCanalTypeEnum.NetowrkCable)) return;
            var fitting = GetFitting(vertData.Trace, oldFittings);
            SetFittingsCount(level.OutCanals, fitting);
            fitting.FittingType = ScsCableFittingTypeEnum.Triplex;
            // The title uses the coupler label. It gains the catalogue name only when the vertical
            // canal is a cable canal with a matching triple.
            fitting.TitleName = WireCommonLocalizationDictionary.LocalizationLabelCoupler.GetLocalizedString();
            // For a vertical canal that is not an ScsCabelCanal, DbMsId and DbId keep whatever
            // values the fitting already had.
            if (level.VertCanal is ScsCabelCanal scsCanal)
            {
                fitting.DbMsId = scsCanal.Db.DbId;
                var dbTriple = GetTriple(sizes, scsCanal.Db);
                if (dbTriple != null)
                {
                    fitting.TitleName = string.Format(WireCommonLocalizationDictionary.LocalizationLabelCouplerWithArgument.GetLocalizedString(), dbTriple.DbName);
                    fitting.DbId = dbTriple.DbId;
                }
            }
            fitting.Modify();
        }

        private void InstallAngle(FtVertCanalData vertData, FtVertCanalLevel level, List<ScsCableFitting> oldFittings)
        {
            ScsAngleType angleType = GetAngleType(vertData, level);
            var fitting = GetFitting(vertData.Trace, oldFittings);
            SetFittingsCount(level.OutCanals, fitting);
            // Title and type both come from the fitting type mapped from the angle type; the title
            // is that type's string value.
            string titleName = angleType.GetFittingType().GetStringValue();
            fitting.TitleName = titleName;
            fitting.FittingType = angleType.GetFittingType();
            // The vertical canal's mount system supplies both DbMsId and the catalogue angle.
            ScsCabelCanal scsCanal = level.VertCanal as ScsCabelCanal;
            fitting.DbMsId = scsCanal.Db.DbId;
            DbScsCableFitting dbAngle = GetAngle(angleType, scsCanal.Db);
            if (dbAngle != null)
            {
                // This named title joins the base title and the catalogue name with a colon,
                // whereas the other paths use localized format strings.
                fitting.TitleName = titleName + ": " +dbAngle.DbName;
                fitting.DbId = dbAngle.DbId;
            }
            fitting.Modify();
        }

        /// <inheritdoc/>
        public ScsAngleType GetAngleType(IFtVertCanalData vertData, FtVertCanalLevel level)
        {
            // The out trace on the level's first canal decides the mount type; when no such trace
            // exists, the type defaults to Pillar.
            var trace = vertData.OutTraces.FirstOrDefault(t => t.Canal == level.Canals[0]);
            TraceMountType mountType = trace?.MountType ?? TraceMountType.Pillar;
            // Hanging and Pillar mounts give a flat bend. Going up from a floor mount, or down
            // from a ceiling mount, gives an outside angle. Any other combination, such as going
            // up on a ceiling mount, gives an inside angle.
            if (mountType == TraceMountType.Hanging || mountType == TraceMountType.Pillar) return ScsAngleType.Flat;
            if (level.IsUp && mountType == TraceMountType.Floor || level.IsDown && mountType == TraceMountType.Сeiling)
                return ScsAngleType.Outside;
            return ScsAngleType.Inside;
        }

        /// <inheritdoc/>
        public void AttachCableCorks(ScsCcCork cork)
        {
            Guard.ThrowIf.Argument.IsNull(cork, nameof(cork));
            var oldFittings = cork.GetChildren<ScsCableFitting>();

            try
            {
                // A fitting is placed only when the cork's main joint touches exactly one canal,
                // that canal is a cable canal, and its mount system has a CableCanal. In any other
                // case the old fittings are simply removed.
                IJointObject mainObjectJoint = _acadNetService.GetMainObjectJoint(cork);
                if (mainObjectJoint == null) return;
                List<IScsCanal> canals = ScsCanalAutoLink.GetJointCanals(mainObjectJoint);
                if (canals.Count != 1) return;
                if (!(canals[0] is ScsCabelCanal cCanal)) return;
                DbCcMountSystem ms = cCanal.Db;
                if (ms?.CableCanal == null) return;

                var fitting = GetFitting(cork, oldFittings);
                // Counts come from that single canal.
                SetFittingsCount(new List<IScsCanal> { cCanal}, fitting);
                fitting.FittingType = ScsCableFittingTypeEnum.Transition;
                // The title uses the mount system's cable canal name. DbId is set only when the
                // fitting set has a cork record; otherwise a reused fitting keeps its previous
                // DbId.
                fitting.TitleName = string.Format(WireCommonLocalizationDictionary.LocalizationLabelCork.GetLocalizedString(), ms.CableCanal.DbName);
                fitting.DbMsId = ms.DbId;
                if (ms.CanalFittings?.DbCork != null)
                    fitting.DbId = ms.CanalFittings.DbCork.DbId;
                fitting.Modify();
            }
            finally
            {
                RemoveOldFittings(oldFittings);
            }
        }
    }
}
