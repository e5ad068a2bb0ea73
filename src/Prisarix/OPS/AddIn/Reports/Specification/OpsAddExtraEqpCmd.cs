/*
 * Specialises the base add-extra-equipment command by choosing the active data source through the
 * DbOpsFirePointSensor table type.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.OPS.AddIn.Reports.Specification
{
    /// <summary>
    /// Команда добавления доп. оборудования для спецификации.
    /// </summary>
    public sealed class OpsAddExtraEqpCmd : SpecAddExtraEqpCmd
    {
        /// <inheritdoc />
        public OpsAddExtraEqpCmd(ICaeApplication caeApplication,
            IMessageBox messageBoxOutput, IDocReportSettingsService docReportSettings) :
            base(caeApplication, messageBoxOutput, docReportSettings)
        {
        }

        /// <inheritdoc />
        protected override IDataSource GetActiveDataSource()
        {
            // The source is looked up by the DbOpsFirePointSensor type, the same lookup
            // OpsEquipmentUpdateCommand uses.
            return global::Prisarix.Data.AddIn.GetActiveSource(typeof(DbOpsFirePointSensor));
        }
    }
}
