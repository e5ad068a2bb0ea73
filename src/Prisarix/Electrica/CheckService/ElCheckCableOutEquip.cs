/*
 * Checks that a device and the equipment reached through its cable outputs are fed from the same
 * feeder. Check takes each ICableSupplyObject and resolves its feeder through the master of its
 * ElFiderSlave child. For every slave of every cable output, it passes the slave's referenced
 * object to CheckCableSlave. That method resolves the feeder of the referenced object's parent in
 * the same way, compares the two feeders, and reports both objects when they differ.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SCS;

namespace Prisarix.Electrica.CheckService
{
	/// <summary>
	/// Проверка подключения устройства и его оборудования к одному фидеру.
	/// </summary>
	public sealed class ElCheckCableOutEquip : CaeBaseCheck
	{
		#region Constructor / Destructor

		/// <summary>
		/// Создает новый экземпляр <see cref="ElCheckCableOutEquip"/>.
		/// </summary>
		/// <param name="net">Электросеть</param>
		public ElCheckCableOutEquip(IAcadNet net)
			: base(net)
		{
			Text = ElectricaCoreLocalizationDictionary.ПодключениеУстройстваИЕгоОборудованияКОдномуФидеру.GetLocalizedString();
			NameOfCheck = ElectricaCoreLocalizationDictionary.ПроверкаПодключенияУстройстваИЕгоОборудованияКОдномуФидеру.GetLocalizedString();
		}

		#endregion

		#region CaeBaseCheck

		protected override void Check()
		{
			foreach (var node in AcadNet.GetNodes<ICableSupplyObject>())
			{
				// A device without an ElFiderSlave child, without a master, or whose master is not
				// an ElFider is skipped entirely, so none of its cable outputs are inspected.
				var fider = node.GetChild<ElFiderSlave>()?.Master as ElFider;
				if (fider == null)
					continue;

				foreach (var cable in node.CabelOuts)
				{
					foreach (var item in cable.SlaveList)
					{
						// The referenced object of each slave entry is what gets compared, not the
						// slave entry itself.
						var mastObject = item.RefObject as ScsCableSlave;
						CheckCableSlave(fider, mastObject, node);
					}
				}
			}
		}

		/// <summary>
		/// Проверка кабеля, с оборудованием.
		/// </summary>
		/// <param name="mainFider">Фидер</param>
		/// <param name="cableSlave">Кабель</param>
		/// <param name="masterObject">Объект, с которого выходит кабель</param>
		private void CheckCableSlave([NotNull] ObjectLib.WireCommon.CaeFider.Model.ICaeFider mainFider, [NotNull] IAcadObject cableSlave, [NotNull] IAcadObject masterObject)
		{
			// The feeder is looked up on the parent object of the cable slave, not on the slave
			// itself.
			var equipObject = cableSlave.ParentObject;
			var fider = equipObject.GetChild<ElFiderSlave>()?.Master as ElFider;

			// Устройство не подключено к фидерам.
			if (fider == null)
				return;

			// A matching feeder counts one success per cable slave. A mismatch adds an error that
			// highlights both the source device and the equipment.
			if (fider != mainFider)
			{
				var equipmentText = ElectricaCoreLocalizationDictionary.Оборудование.GetLocalizedString();
				var andText = ElectricaCoreLocalizationDictionary.И.GetLocalizedString();
				var connectDifferent = ElectricaCoreLocalizationDictionary.Подключено_к_разным_фидерам.GetLocalizedString();
				var errorObj = new CaeCheckErrorObj($"{equipmentText} '{masterObject.TitleName}' {andText} '{equipObject.TitleName}' {connectDifferent}");
				errorObj.AddErrorObj(masterObject);
				errorObj.AddErrorObj(equipObject);
				ErrorList.Add(errorObj);
				++CountErrorObject;
			}
			else
			{
				CountSuccObject++;
			}
		}

		#endregion
	}
}
