/*
 * Declares camera accessories for the video surveillance specification table as a plain
 * specification object. Its only addition is Db, redeclared with new as DbOpsCameraAccessories.
 */
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.OPS.Db.DbTables.VideoSurveillance;
using Prisarix.OPS.Localization;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance
{
	[SpecTable(Text = ObjectLibOpsLocalizationDictionary.LibVideoSurveillance_CameraAccessories,
		Category = ObjectLibOpsLocalizationDictionary.VideoSurveillanceText)]
	public interface IOpsCameraAccessories : IDbSpecificationObject
	{
		[SpecField(Text = PlatformLocalizationDictionary.DbObjectSpecField)]
		new DbOpsCameraAccessories Db { get; }
	}
}
