/*
 * Linear fire sensor contract: an IOpsFireSensor that also provides current, with Db narrowed to
 * DbOpsFireLinearSensor for the specification's database object field.
 */
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm
{
	public interface IOpsLinearSensor : IOpsFireSensor, ICurrentProvider
	{		
		[SpecField(Text = PlatformLocalizationDictionary.DbObjectSpecField)]
		new DbOpsFireLinearSensor Db { get; }		
	}
}
