/*
 * Reports AdIP slot sockets on master bus devices whose address count is overdrawn, and offers
 * automatic repair. Check adds one error per overdrawn socket and one success per other AdIP
 * socket. AutoRepair and AllAutoRepair first ask for Yes/No confirmation and then call Repair.
 * Repair disconnects slaves from the first overdrawn AdIP socket of the error's bus device and
 * saves that socket.
 */
using Prisarix.CAE;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.SCS;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Db.Enums;
using Prisarix.Utils;

namespace Prisarix.OPS.CheckModule
{
	/// <summary>
	/// Заполнение адресных шлейфов
	/// </summary>
	public sealed class OpsAddressCountCheck : CaeBaseCheck, IAutoRepairCheck
	{
		public OpsAddressCountCheck(IAcadNet net)
			: base(net)
		{
			Text = OpsCoreLocalizationDictionary.ЗаполнениеАдресныхШлейфов.GetLocalizedString();
			NameOfCheck = OpsCoreLocalizationDictionary.СуммаАдресовПодключенныхУстройствПревышаетДопустимоеЧислоАдресовШлейфа.GetLocalizedString();
		}

		protected override void Check()
		{
			foreach (IBusDevice device in AcadNet.Nodes.OfType<IBusDevice>().Where(x => x.IsMasterDevice))
			{
				foreach (IOpsSlotSocket slotSocket in device.GetMasterSlotSockets())
				{
					// Sockets with other link types are counted neither way.
					if (slotSocket.LinkType is not OpsLinkTypeEnum.AdIP)
						continue;

					if (slotSocket.IsAddressCountOverdraw)
					{
						AddError(
							slotSocket,
							new CaeCheckErrorObj(
								string.Format(OpsCoreLocalizationDictionary._0__СуммаАдресовПодключенныхУстройствПревышаетДопустимоеЧислоАдресовШлейфа_1_.GetLocalizedString(), device, slotSocket.TreeText)));
					}
					else
						++CountSuccObject;
				}
			}
		}

		private void AddError(IAcadObject slotSocket, CaeCheckErrorObj error)
		{
			error.AddErrorObj(slotSocket);
			ErrorList.Add(error);
			++CountErrorObject;
		}

		private void Repair(CaeCheckErrorObj checkObj)
		{
			// Only the first matching socket is repaired per call. Sockets without a DbRef are
			// never chosen.
			IOpsSlotSocket opsSlotSocket = this.GetRepairObject<IBusDevice>(checkObj).GetMasterSlotSockets().Find((IOpsSlotSocket socket) => socket.DbRef is not null && socket.LinkType is OpsLinkTypeEnum.AdIP && socket.IsAddressCountOverdraw);
			if (opsSlotSocket is null)
				return;
			// Removes slaves from the end of RealSlaves until the overdraw clears or no slaves
			// remain. Example: with A, B, C, D, if dropping D clears the overdraw, A, B and C stay
			// connected.
			while (opsSlotSocket.IsAddressCountOverdraw && opsSlotSocket.RealSlaves.Count > 0)
				opsSlotSocket.Remove(opsSlotSocket.RealSlaves[opsSlotSocket.RealSlaves.Count - 1] as IAcadMasterSlaveObject);
			// Saved once, after all removals.
			opsSlotSocket.SaveMe();
		}

		public void AutoRepair(CaeCheckErrorObj erroObj)
		{
			if (CwPlatform.ResolveNotNull<IMessageBox>().Show(
				OpsCoreLocalizationDictionary.ВыДействительноХотитеОтключитьЛишниеУстройства_.GetLocalizedString(),
				OpsCoreLocalizationDictionary.ПодтверждениеОтключенияУстройств.GetLocalizedString(),
				MessageBoxButton.YesNo,
				MessageBoxImage.Exclamation) != DialogResult.Yes)
			{
				return;
			}
			Repair(erroObj);
		}

		/// <summary>
		/// One confirmation covers every error; answering anything but Yes repairs none of them.
		/// </summary>
		public void AllAutoRepair(IEnumerable<CaeCheckErrorObj> errorObjs)
		{
			if (CwPlatform.ResolveNotNull<IMessageBox>().Show(
				OpsCoreLocalizationDictionary.ВыДействительноХотитеОтключитьЛишниеУстройства_.GetLocalizedString(),
				OpsCoreLocalizationDictionary.ПодтверждениеОтключенияУстройств.GetLocalizedString(),
				MessageBoxButton.YesNo,
				MessageBoxImage.Exclamation) != DialogResult.Yes)
			{
				return;
			}
			foreach (CaeCheckErrorObj errorObj in errorObjs)
				Repair(errorObj);
		}
	}
}
