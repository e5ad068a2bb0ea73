/*
 * Declares an objective lens for the video surveillance specification table. It is both a
 * master-slave object and a specification object, with Db redeclared with new as
 * DbOpsObjectiveLens.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.OPS.Db.DbTables.VideoSurveillance;
using Prisarix.OPS.Localization;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance
{
	[SpecTable(Text = ObjectLibOpsLocalizationDictionary.VideoObjective,
		Category = ObjectLibOpsLocalizationDictionary.VideoSurveillanceText)]
	public interface IOpsObjectiveLens : IAcadMasterSlaveObject, IDbSpecificationObject
	{
		[SpecField(Text = PlatformLocalizationDictionary.DbObjectSpecField)]
		new DbOpsObjectiveLens Db { get; }
	}
}
