/*
 * Base contract for fire sensors: an annunciator with the KzProtection and basement contracts, Db
 * narrowed to DbOpsFireSensor, a markable fire zone name and an editable Zip value shown in the
 * specification.
 */
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm
{
	public interface IOpsFireSensor : IOpsAnnunciator,
		IOpsDeviceWithKzProtection, 
		IOpsDeviceWithBasement
	{
		new DbOpsFireSensor Db { get; }		

		[Markable(ObjectLibOpsLocalizationDictionary.FpsZoneName)]
		string FireZoneName { get; set; }

		[SpecField(Text = WireCommonLocalizationDictionary.Zipsp)]
		double Zip { get; set; }
	}
}
