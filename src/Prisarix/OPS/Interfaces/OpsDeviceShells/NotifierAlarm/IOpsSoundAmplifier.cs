/*
 * Declares a sound amplifier for the specification table. It is a database-backed, orderable
 * master-slave object that is synchronized, owns ports and has sub-feeder objects. It exposes its
 * DbOpsSoundAmplifier record and read-only marks for name, manufacturer, description and panel
 * index.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.Electrica;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Localization;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.NotifierAlarm
{
	[SpecTable(Text = ObjectLibOpsLocalizationDictionary.SoundAmplifier,
		Category = WireCommonLocalizationDictionary.BrokersMatterOther)]
	public interface IOpsSoundAmplifier : IDbSpecificationObject, 
		IAcadMasterSlaveObject, 
		ISynchronizedDevice, 
		IPortMaster,
		ICaeSubFiderObjects,
		IEquipOrderable
	{
		[SpecField(Text = PlatformLocalizationDictionary.DbObjectSpecField)]
		DbOpsSoundAmplifier Db { get; }		

		/// <summary>
		/// Name uses the database object key as its mark text, the same key that Db uses as its
		/// spec field.
		/// </summary>
		[Markable(PlatformLocalizationDictionary.DbObjectSpecField)]
		string Name { get; }

		[Markable(PlatformLocalizationDictionary.Manufacturer)]
		string Manufacturer { get; }

		[Markable(PlatformLocalizationDictionary.Description)]
		string DescriptionNamePrp { get; }

		[Markable(WireCommonLocalizationDictionary.PanelIndexText)]
		int PanelIndexPrp { get; }
	}
}
