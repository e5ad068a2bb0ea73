/*
 * Changes SpecAddExtraEqpCmd only by choosing its data source: the active source that
 * Prisarix.Data.AddIn returns for the DbScsSwitchSocketPanel type.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Data;
using Prisarix.ObjectLib.SCS.Db.DbPanels;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.SCS.AddIn.Reports.Specification
{
	public sealed class ScsAddExtraEqpCmd : SpecAddExtraEqpCmd
	{
		public ScsAddExtraEqpCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IDocReportSettingsService docReportSettings)
			: base(caeApplication, messageBoxOutput, docReportSettings)
		{
		}

		protected override IDataSource GetActiveDataSource()
		{
			return Prisarix.Data.AddIn.GetActiveSource(typeof(DbScsSwitchSocketPanel));
		}
	}
}
