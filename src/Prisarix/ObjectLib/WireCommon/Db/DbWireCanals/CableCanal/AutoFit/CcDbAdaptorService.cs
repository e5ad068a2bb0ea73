/*
 * Fills a cable canal mount system with matching catalogue fittings. LinkToDbCc replaces the mount
 * system's CanalFittings with a new CableCanalFittings and then runs one linker per fitting kind.
 * Each linker reads the relevant table through the database proxy, filters its records against the
 * mount system's CableCanal, and writes the result into the new fittings object. For most kinds
 * only the first match, in the order Select returns, is kept; for triples every match is kept.
 * When the mount system has no CableCanal, each linker returns at once and the fittings object
 * stays as its constructor left it.
 */
using System;
using System.Linq;
using Prisarix.Kit;
using Prisarix.Utils;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbMountSystem;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbJointUnits;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.AutoFit
{
    [Utils.Component]
    public sealed class CcDbAdaptorService : ICcDbAdaptorService
    {
        /// <summary>
        /// This is the tolerance for every dimension check here. For example, 40 and 40.000005
        /// differ by half of it, while 40 and 40.0001 differ by ten times it.
        /// </summary>
        private const double Epsilon = 1e-05;
        private readonly IDatabaseProxyComponent _databaseProxy;
        public CcDbAdaptorService(IDatabaseProxyComponent databaseProxy)
        {
            Guard.ThrowIf.Argument.IsNull(databaseProxy, "databaseProxy");
            _databaseProxy = databaseProxy;
        }

        public void LinkToDbCc(DbCcMountSystem mountSystem)
        {
            // The linkers write into CanalFittings, so the fresh object must be assigned before
            // they run, and a repeat call discards anything linked earlier. Each linker fills its
            // own slot, so the order among them does not change the result.
            mountSystem.CanalFittings = new CableCanalFittings();
            LinkCcCover(mountSystem);
            LinkCcPartition(mountSystem);
            LinkCcBend(mountSystem);
            LinkCcVerticalBend(mountSystem);
            LinkCcTriple(mountSystem);
            LinkCcCork(mountSystem);
            LinkCcJoint(mountSystem);
        }

        /// <summary>
        /// A joint matches when its type is JOINT, its DbSeries equals the canal's ignoring case,
        /// and its Depth and Width are within Epsilon of the canal's CabelDepth and CabelWidth. The
        /// cork, inside-angle, outside-angle and bend linkers use the same four tests with their
        /// own fitting type.
        /// </summary>
        private void LinkCcJoint(DbCcMountSystem msCableCanal)
        {
            if (msCableCanal.CableCanal == null)
            {
                return;
            }

            var fittings = _databaseProxy.GetDb(typeof(DbScsCableFitting)).Select<DbScsCableFitting>(
                cableFitting =>
                {
                    if (cableFitting.FittingType != ScsCableFittingTypeEnum.JOINT) return false;
                    if (!StringUtils.IsEqualNoCase(cableFitting.DbSeries, msCableCanal.CableCanal.DbSeries))
                        return false;
                    if (!cableFitting.Depth.EqualsWithEpsilon(msCableCanal.CableCanal.CabelDepth, Epsilon))
                        return false;
                    if (!cableFitting.Width.EqualsWithEpsilon(msCableCanal.CableCanal.CabelWidth, Epsilon))
                        return false;

                    return true;
                }
            );

            // With several matches, the first in Select's order wins; with none, DbJoint is left
            // as it was.
            if (fittings.Length > 0)
            {
                msCableCanal.CanalFittings.DbJoint = fittings[0];
            }
        }

        /// <summary>
        /// Uses the joint rules with CORK as the type; the first match goes to DbCork.
        /// </summary>
        private void LinkCcCork(DbCcMountSystem msCableCanal)
        {
            if (msCableCanal.CableCanal == null)
            {
                return;
            }

            var fittings = _databaseProxy.GetDb(typeof(DbScsCableFitting)).Select<DbScsCableFitting>(
                cableFitting =>
                {
                    if (cableFitting.FittingType != ScsCableFittingTypeEnum.CORK) return false;
                    if (!StringUtils.IsEqualNoCase(cableFitting.DbSeries, msCableCanal.CableCanal.DbSeries))
                        return false;
                    if (!cableFitting.Depth.EqualsWithEpsilon(msCableCanal.CableCanal.CabelDepth, Epsilon))
                        return false;
                    if (!cableFitting.Width.EqualsWithEpsilon(msCableCanal.CableCanal.CabelWidth, Epsilon))
                        return false;

                    return true;
                }
            );

            if (fittings.Length > 0)
            {
                msCableCanal.CanalFittings.DbCork = fittings[0];
            }
        }

        /// <summary>
        /// Triples are matched on their main branch only: the canal's width and depth are compared
        /// with WidthMainBranch and DepthMainBranch, so side-branch sizes play no part.
        /// </summary>
        private void LinkCcTriple(DbCcMountSystem msCableCanal)
        {
            if (msCableCanal.CableCanal == null)
            {
                return;
            }

            var fittings = _databaseProxy.GetDb(typeof(DbScsCableFitting)).Select<DbScsCableFitting>(
                cableFitting =>
                {
                    if (cableFitting.FittingType != ScsCableFittingTypeEnum.TRIPLE) return false;
                    if (!StringUtils.IsEqualNoCase(cableFitting.DbSeries, msCableCanal.CableCanal.DbSeries))
                        return false;
                    if (!msCableCanal.CableCanal.CabelWidth.EqualsWithEpsilon(cableFitting.WidthMainBranch, Epsilon))
                        return false;
                    if (!msCableCanal.CableCanal.CabelDepth.EqualsWithEpsilon(cableFitting.DepthMainBranch, Epsilon))
                        return false;

                    return true;
                }
            );

            // Every matching triple is appended, not just the first, and an empty result adds
            // nothing.
            msCableCanal.CanalFittings.DbTriples.AddRange(fittings);
        }

        /// <summary>
        /// Vertical bends are stored in two separate slots, DbInsideAngle and DbOutsideAngle, and
        /// each is found by its own query.
        /// </summary>
        private void LinkCcVerticalBend(DbCcMountSystem msCableCanal)
        {
            if (msCableCanal.CableCanal == null)
            {
                return;
            }

            LinkCcInsideAngle(msCableCanal);
            LinkCcOutsideAngle(msCableCanal);
        }

        /// <summary>
        /// Uses the joint rules with INSIDE_ANGLE as the type; the first match goes to
        /// DbInsideAngle.
        /// </summary>
        private void LinkCcInsideAngle(DbCcMountSystem msCableCanal)
        {
            if (msCableCanal.CableCanal == null)
            {
                return;
            }

            var fittings = _databaseProxy.GetDb(typeof(DbScsCableFitting)).Select<DbScsCableFitting>(
                cableFitting =>
                {
                    if (cableFitting.FittingType != ScsCableFittingTypeEnum.INSIDE_ANGLE) return false;
                    if (!StringUtils.IsEqualNoCase(cableFitting.DbSeries, msCableCanal.CableCanal.DbSeries))
                        return false;
                    if (!cableFitting.Depth.EqualsWithEpsilon(msCableCanal.CableCanal.CabelDepth, Epsilon))
                        return false;
                    if (!cableFitting.Width.EqualsWithEpsilon(msCableCanal.CableCanal.CabelWidth, Epsilon))
                        return false;

                    return true;
                }
            );

            if (fittings.Length > 0)
            {
                msCableCanal.CanalFittings.DbInsideAngle = fittings[0];
            }
        }

        /// <summary>
        /// Uses the joint rules with OUTSIDE_ANGLE as the type; the first match goes to
        /// DbOutsideAngle.
        /// </summary>
        private void LinkCcOutsideAngle(DbCcMountSystem msCableCanal)
        {
            if (msCableCanal.CableCanal == null)
            {
                return;
            }

            var fittings = _databaseProxy.GetDb(typeof(DbScsCableFitting)).Select<DbScsCableFitting>(
                cableFitting =>
                {
                    if (cableFitting.FittingType != ScsCableFittingTypeEnum.OUTSIDE_ANGLE) return false;
                    if (!StringUtils.IsEqualNoCase(cableFitting.DbSeries, msCableCanal.CableCanal.DbSeries))
                        return false;
                    if (!cableFitting.Depth.EqualsWithEpsilon(msCableCanal.CableCanal.CabelDepth, Epsilon))
                        return false;
                    if (!cableFitting.Width.EqualsWithEpsilon(msCableCanal.CableCanal.CabelWidth, Epsilon))
                        return false;

                    return true;
                }
            );

            if (fittings.Length > 0)
            {
                msCableCanal.CanalFittings.DbOutsideAngle = fittings[0];
            }
        }

        /// <summary>
        /// A plain bend is the fitting typed PLAIN_ANGLE and is matched by the joint rules; the
        /// first match lands in DbBend.
        /// </summary>
        private void LinkCcBend(DbCcMountSystem msCableCanal)
        {
            if (msCableCanal.CableCanal == null)
            {
                return;
            }

            var fittings = _databaseProxy.GetDb(typeof(DbScsCableFitting)).Select<DbScsCableFitting>(
                cableFitting =>
                {
                    if (cableFitting.FittingType != ScsCableFittingTypeEnum.PLAIN_ANGLE) return false;
                    if (!StringUtils.IsEqualNoCase(cableFitting.DbSeries, msCableCanal.CableCanal.DbSeries))
                        return false;
                    if (!cableFitting.Depth.EqualsWithEpsilon(msCableCanal.CableCanal.CabelDepth, Epsilon))
                        return false;
                    if (!cableFitting.Width.EqualsWithEpsilon(msCableCanal.CableCanal.CabelWidth, Epsilon))
                        return false;

                    return true;
                }
            );

            if (fittings.Length > 0)
            {
                msCableCanal.CanalFittings.DbBend = fittings[0];
            }
        }

        /// <summary>
        /// This method is public and can be called on its own. If a partition is found, it writes
        /// into msCableCanal.CanalFittings, so that object must already exist, as LinkToDbCc
        /// ensures.
        /// </summary>
        public void LinkCcPartition(DbCcMountSystem msCableCanal)
        {
            Guard.ThrowIf.Argument.IsNull(msCableCanal, "msCableCanal");

            if (msCableCanal.CableCanal == null)
            {
                return;
            }

            var fittings = _databaseProxy.GetDb(typeof(DbCableCanalPartition)).Select<DbCableCanalPartition>(
                supplement =>
                {
                    var cableCanal = msCableCanal.CableCanal;
                    // The partition's Height is compared with the canal's CabelDepth, and width is
                    // not checked at all.
                    bool hasEqualHeight = supplement.Height.EqualsWithEpsilon(cableCanal.CabelDepth, Epsilon);
                    // Unlike the fitting linkers, series is compared here with case-sensitive
                    // Equals, and the manufacturer must match as well.
                    bool hasEqualSeries = supplement.DbSeries.Equals(cableCanal.DbSeries);
                    bool hasEqualManufacturer = supplement.Manufacturer.Equals(cableCanal.Manufacturer);

                    return hasEqualHeight && hasEqualSeries && hasEqualManufacturer;
                }
            );

            if (fittings.Length > 0)
            {
                msCableCanal.CanalFittings.DbPartition = fittings[0];
            }
        }

        /// <summary>
        /// Covers are matched on CoverWidth alone, with no series or manufacturer test. The first
        /// cover of the right width in Select's order is taken, even if it belongs to another
        /// series.
        /// </summary>
        private void LinkCcCover(DbCcMountSystem msCableCanal)
        {
            if (msCableCanal.CableCanal == null)
            {
                return;
            }

            var fittings = _databaseProxy.GetDb(typeof(DbCableCanalCover)).Select<DbCableCanalCover>(
                supplement =>
                {
                    if (!supplement.CoverWidth.EqualsWithEpsilon(msCableCanal.CableCanal.CabelWidth, Epsilon))
                        return false;

                    return true;
                }
            );

            if (fittings.Length > 0)
            {
                msCableCanal.CanalFittings.DbCover = fittings[0];
            }
        }
    }
}
