/*
 * Guard annunciator contract for the specification and note tables. It is an annunciator that
 * provides current and has a battery compartment. Db is narrowed to DbOpsGuardAnnunciator, and Zip
 * is editable in the specification.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Interfaces.OpsSubjectArea;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm
{
	[SpecTable(Text = ObjectLibOpsLocalizationDictionary.OpsGuardAnnunciator,
			   Category = ObjectLibOpsLocalizationDictionary.FireAlarmCategory)]
	[Studio.DocCore.NoteTable(Text = ObjectLibOpsLocalizationDictionary.OpsGuardAnnunciator)]
	public interface IOpsGuardAnnunciator : 
		IOpsAnnunciator,
		ICurrentProvider,
		IBatteryCompartment
	{
		[SpecField(Text = PlatformLocalizationDictionary.DbObjectSpecField)]
		new DbOpsGuardAnnunciator Db { get; }		

		[SpecField(Text = WireCommonLocalizationDictionary.Zipsp)]
		double Zip { get; set; }		
	}
}
