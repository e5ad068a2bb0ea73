/*
 * Runs a territory specification update: it rejects a null spec, then hands it to ReportUpdater
 * with ElsTerritoryEquipmentUpdateCommand as the command type.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Utils;

namespace Prisarix.Electrica.AddIn.Reports.Specification
{
    public sealed class ElsTerritorySpecificationUpdater : ITerritorySpecificationUpdater
    {
        #region Public methods
        public void UpdateSpecification(TerritorySpecification spec)
        {
            Guard.ThrowIf.Argument.IsNull<TerritorySpecification>(spec, nameof(spec));
            ReportUpdater.UpdateReport<TerritorySpecification, ElsTerritoryEquipmentUpdateCommand>(spec);
        }
        #endregion
    }
}
