/*
 * Specialises the base command only in which data source it works with; everything else comes from
 * SpecAddExtraEqpCmd and its constructor arguments.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Data;
using Prisarix.Electrica.AddIn.Properties;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.Electrica.AddIn.Reports.Specification
{
    public sealed class ElAddExtraEqpCmd : SpecAddExtraEqpCmd
    {
        #region Constructors
        public ElAddExtraEqpCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput, CAE.Report._Common.IDocReportSettingsService docReportSettings) : base(caeApplication, messageBoxOutput, docReportSettings)
        {
        }
        #endregion

        #region Protected
        protected override IDataSource GetActiveDataSource()
        {
            // The active source is chosen by the DbElSwitch type, while the other specification
            // commands use DbElLighting.
            return Data.AddIn.GetActiveSource(typeof(DbElSwitch));
        }
        #endregion
    }
}
