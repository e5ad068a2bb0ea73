/*
 * Groups application settings: IFC version, display and snapping toggles, fitting length, check
 * and update switches, backup behaviour, and the plan template path. Every property can be read
 * and written except TemplateFolder, which has only a getter.
 */
using Prisarix.CAE.Project.Ifc;
using static Prisarix.Studio.Core.ConfigGeneral;
using Prisarix.Studio.Core;

namespace Prisarix.CAE.SettingsAddIns
{
	public interface ISystemSettings
	{
		IfcSupportVersions IfcVersion { get; set; }
		bool IsShowPropPageOnCreate { get; set; }
		bool IsShowContourCircleOnCreate { get; set; }

		bool OsnapMode { get; set; }
		bool ConnectorAngleMode { get; set; }
		bool ConnectorAngleDlgMode { get; set; }
		bool CpVisConnMode { get; set; }
		bool CpVisElemMode { get; set; }
		double FittingLength { get; set; }
		bool IsAutomaticRunChecks { get; set; }
		bool IsAutoUpdate { get; set; }
		bool IsShowPropPageOnCreateRoomContour { get; set; }
		bool IsCreateDefaultPlan { get; set; }
		MakeBackup BackupAction { get; set; }
		bool ClearBackup { get; set; }
		string PlanTeplate { get; set; }
		string TemplateFolder { get; }
	}
}
