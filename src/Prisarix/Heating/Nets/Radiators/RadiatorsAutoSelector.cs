/*
 * Picks a radiator record and a section count for a required heat area. Record selection compares
 * the given radiator with every record of the same RadiatorType and Sort, scaling the area by the
 * ratio of nominal heat flow densities, and keeps the one with the smallest surplus, or the
 * smallest shortfall when none covers the area. Section count is the area divided by one section's
 * area, rounded up and held between 1 and MaxSectionCount.
 */
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Heating.DbObjects;
using Prisarix.Extensions;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Data;

namespace Prisarix.Heating.Nets.Radiators
{
    /// <summary>
    /// Подбор радиаторов
    /// </summary>
    internal sealed class RadiatorsAutoSelector : IRadiatorsAutoSelector
    {
        public const int MaxSectionCount = 100;

        private const double Precision = 1e-05;

        public int AutoSelectRadiatorFromDb(double area, DbRadiator db)
        {
            if (db == null)
                return -1;
            return AutoSelectRadiatorFromDb(area, db, GetSuitableRadiators(db));
        }

        internal int AutoSelectRadiatorFromDb(double area, DbRadiator db, IEnumerable<DbRadiator> suitableRadiators)
        {
            if (db == null)
                return -1;

            // A zero or negative area, within Precision, keeps the current record without
            // searching.
            if (area.NegativeOrZero(Precision))
                return db.DbId;

            DbRadiator suitableRadiator = db;
            double minDif = db.HeatArea - area;
            foreach (var dbRadiator in suitableRadiators)
            {
                // Example: current density 2 and candidate density 4 give 0.5, so the candidate
                // must cover only half the area; a candidate density of 0 or below uses 1.
                double coefficient = dbRadiator.NominalHeatFlowDensity > 0
                    ? db.NominalHeatFlowDensity/dbRadiator.NominalHeatFlowDensity
                    : 1.0;
                var dif = dbRadiator.HeatArea - area*coefficient;
                // Example with equal densities and area 2.0: the current record with HeatArea 1.5
                // starts at -0.5; a candidate at 2.4 gives 0.4 and wins by the second rule, then
                // one at 2.1 gives 0.1 and wins by the third.
                if (dif < 0 && minDif < dif)
                {
                    minDif = dif;
                    suitableRadiator = dbRadiator;
                    continue;
                }
                if (dif >= 0 && minDif < 0)
                {
                    minDif = dif;
                    suitableRadiator = dbRadiator;
                    continue;
                }
                if (dif >= 0 && dif < minDif)
                {
                    minDif = dif;
                    suitableRadiator = dbRadiator;
                }
            }
            return suitableRadiator.DbId;
        }

        public int AutoSelectSectionCount(double area, int currentSectionCount, double sectionHeatArea)
        {
            var resultSectionCount = currentSectionCount;
            if (sectionHeatArea.NegativeOrZero(Precision) || area.NegativeOrZero(Precision))
                return resultSectionCount;
            // Example: area 2.5 and section area 0.3 give 8.33, rounded up to 9; a ratio above 100
            // is capped at 100.
            resultSectionCount = Math.Min((int) Math.Ceiling(area/sectionHeatArea), MaxSectionCount);
            return Math.Max(resultSectionCount, 1);
        }

        private IEnumerable<DbRadiator> GetSuitableRadiators(DbRadiator dbRadiator)
        {
            var source = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>().GetDb(typeof(DbRadiator));
            return source == null
                ? new List<DbRadiator>()
                : source.DataTypedSources[typeof (DbRadiator)].DataObjects
                    .Where(dataObject => (dataObject.Object is DbRadiator data) && (data.RadiatorType == dbRadiator.RadiatorType) &&
                                         (data.Sort == dbRadiator.Sort))
                    .Select(dataObj => dataObj.Object as DbRadiator).ToList();
        }
    }
}
