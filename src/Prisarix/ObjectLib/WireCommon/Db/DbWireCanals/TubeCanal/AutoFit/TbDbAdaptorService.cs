/*
 * Fills a tube mount system's fitting set with the bends, tees and crosses from the database that
 * match the system's chosen series and the tube's external diameter. LinkToDbTb is the only public
 * entry. It replaces CanalFittings with a fresh TubeCanalFittings and then runs three lookups in
 * turn. Each lookup fetches the DbScsTubeFitting table through the injected database proxy and
 * filters it by fitting type, series and one diameter. The lookups write to separate members of
 * CanalFittings, so their order does not change the result. If the system has no TubeCanal,
 * nothing is looked up and CanalFittings stays as freshly created.
 */
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.AutoFit
{
    /// <summary>
    /// Сервис адаптации объектов моделей в объектах БД для КУС Труба
    /// </summary>
    /// <param name="databaseProxyComponent">Сервис работы с БД</param>
    [Component]
    public sealed class TbDbAdaptorService(IDatabaseProxyComponent databaseProxyComponent) 
        : ITbDbAdaptorService
    {
        /// <summary>
        /// Database proxy passed to the constructor; each of the three lookups asks it for the
        /// DbScsTubeFitting table again.
        /// </summary>
        private readonly IDatabaseProxyComponent _databaseProxyComponent = databaseProxyComponent;

        public void LinkToDbTb(DbTbMountSystem mountSystem)
        {
            // A new fittings object is created before any lookup, so matches from an earlier call
            // on the same system are dropped instead of added to. CanalFittings must be set here
            // because the lookups write into it without checking it.
            mountSystem.CanalFittings = new TubeCanalFittings();
            LinkTbBend(mountSystem);
            LinkTbTriple(mountSystem);
            LinkTbCross(mountSystem);
        }

        /// <summary>
        /// Добавление в монтажную систему информации о выбранной крестовине.
        /// Будет вызвана только если было подтверждено добавление монтажной системы в проект
        /// </summary>
        private void LinkTbCross(DbTbMountSystem msTube)
        {
            // Without a tube there is no external diameter to match against, so the lookup is
            // skipped and DbCrosses keeps whatever the fresh fittings object holds.
            if (msTube.TubeCanal == null)
            {
                return;
            }
            DbScsTubeFitting[] fitting =
                _databaseProxyComponent.GetDb(typeof(DbScsTubeFitting))
                    .Select<DbScsTubeFitting>(cableFitting =>
                    {
                        if (cableFitting.FittingType != ScsTubeFittingTypeEnum.CROSS)
                        {
                            return false;
                        }

                        if (!StringUtils.IsEqualNoCase(cableFitting.DbSeries,
                                msTube.CrossSeriaValue))
                        {
                            return false;
                        }

                        // A cross is matched on its first branch diameter, while tees use the main
                        // branch diameter and bends the single diameter. All three compare through
                        // EqualsWithEpsilon rather than ==.
                        if (!cableFitting.Diameter1Branch.EqualsWithEpsilon(
                                msTube.TubeCanal.ExternalDiameter))
                        {
                            return false;
                        }
                        return true;
                    });
            if (fitting.Length == 0)
            {
                return;
            }
            // Every matching cross is kept, not just the first, so the list can hold several
            // records with the same series and diameter.
            msTube.CanalFittings.DbCrosses.AddRange(fitting);
        }
        /// <summary>
        /// Добавление в монтажную систему информации о выбранном троойнике.
        /// Будет вызвана только если было подтверждено добавление монтажной системы в проект
        /// </summary>
        private void LinkTbTriple(DbTbMountSystem msTube)
        {
            if (msTube.TubeCanal == null)
            {
                return;
            }
            DbScsTubeFitting[] fitting =
                _databaseProxyComponent.GetDb(typeof(DbScsTubeFitting))
                    .Select<DbScsTubeFitting>(cableFitting =>
                    {

                        if (cableFitting.FittingType != ScsTubeFittingTypeEnum.TRIPLE)
                        {
                            return false;
                        }

                        if (!StringUtils.IsEqualNoCase(cableFitting.DbSeries,
                                msTube.TripleSeriaValue))
                        {
                            return false;
                        }

                        // Tees match on the main branch only, so a reducing tee whose main branch
                        // equals the tube diameter is accepted whatever its side branch is.
                        if (!cableFitting.DiameterMainBranch.EqualsWithEpsilon(
                                msTube.TubeCanal.ExternalDiameter))
                        {
                            return false;
                        }
                        return true;
                    });
            if (fitting.Length == 0)
            {
                return;
            }
            // As with crosses, all matching tees are appended.
            msTube.CanalFittings.DbTriples.AddRange(fitting);
        }
        /// <summary>
        /// Добавление в монтажную систему информации о выбранном угольнике. 
        /// Будет вызвана только если было подтверждено добавление монтажной системы в проект
        /// </summary>
        private void LinkTbBend(DbTbMountSystem msTube)
        {
            if (msTube.TubeCanal == null)
            {
                return;
            }
            DbScsTubeFitting[] fitting =
                _databaseProxyComponent.GetDb(typeof(DbScsTubeFitting))
                    .Select<DbScsTubeFitting>(cableFitting =>
                    {
                        if (cableFitting.FittingType != ScsTubeFittingTypeEnum.ANGLE)
                        {
                            return false;
                        }

                        if (!StringUtils.IsEqualNoCase(cableFitting.DbSeries,
                                msTube.AngleSeriaValue))
                        {
                            return false;
                        }
                        if (!cableFitting.Diameter.EqualsWithEpsilon(
                                msTube.TubeCanal.ExternalDiameter))
                        {
                            return false;
                        }
                        return true;
                    });
            // This check also keeps the fitting[0] read below from indexing an empty array; with
            // no match DbBend is left as the fresh fittings object set it.
            if (fitting.Length == 0)
            {
                return;
            }

            // Only one bend is kept: the first match in the order Select returns. With two angle
            // fittings of the chosen series at diameter 25, the earlier one is used and the other
            // is ignored.
            msTube.CanalFittings.DbBend = fitting[0];
        }
    }
}
