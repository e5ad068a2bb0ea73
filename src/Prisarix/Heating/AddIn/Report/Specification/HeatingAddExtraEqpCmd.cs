/*
 * Specializes the base extra-equipment command for heating by choosing the active data source
 * registered for the DbRadiator type. Everything else comes from the base class.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Data;
using Prisarix.Heating.DbObjects;
using Prisarix.Platform.PlatformIfaces;


namespace Prisarix.Heating.AddIn.Report.Specification;

public sealed class HeatingAddExtraEqpCmd : SpecAddExtraEqpCmd
{
	#region Constructors
	public HeatingAddExtraEqpCmd(ICaeApplication caeApplication, IMessageBox messageBoxOutput, IDocReportSettingsService docReportSettings) :
		base(caeApplication, messageBoxOutput, docReportSettings)
	{

	}
	#endregion
	#region Methods
	protected override IDataSource GetActiveDataSource()
	{
		return Data.AddIn.GetActiveSource(typeof(DbRadiator));
	}
	#endregion
}
