/*
 * Checks current and voltage on the occupied slot sockets of current control devices. Each socket
 * is compared with its alarm current limit. For load-resistance links it is also compared with its
 * master socket's current and voltage. Every failed comparison adds its own error, and a socket
 * counts as a success only when none fails.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using System.Linq;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.OPS.Interfaces.OpsDeviceShells;

namespace Prisarix.OPS.CheckModule
{
	/// <summary>
	/// Проверка тока на шлейфах
	/// </summary>
	public sealed class OpsBusCurrentCheck : CaeBaseCheck
	{
		public OpsBusCurrentCheck(IAcadNet net)
			: base(net)
		{
			Text = OpsCoreLocalizationDictionary.ТоковаяНагрузкаНаШлейфах.GetLocalizedString();
			NameOfCheck = OpsCoreLocalizationDictionary.МаксимальноДопустимыйТокШлейфаБольшеТокаШлейфа.GetLocalizedString();
		}

		protected override void Check()
		{
			foreach (var powerSupply in AcadNet.GetNodes<ICurrentControlDevice>())
			{
				var busSockets =
					from socket in powerSupply.GetChildren<IOpsSlotSocket>()
					where socket.SlaveList.Count > 0
					select socket;

				foreach (IOpsSlotSocket busSocket in busSockets)
				{
					// Sockets without a DbRef are counted neither way.
					if (busSocket.DbRef is null)
						continue;
					
					bool error = false;
					// Fails when Current is below Ialarm, e.g. 100 against 120. Equal values pass.
					if (busSocket.Current < busSocket.Ialarm)
					{
						AddError(busSocket, new CaeCheckErrorObj(string.Format(OpsCoreLocalizationDictionary._0__ТокВРежиме_Пожар_ПревышаетМаксимальноДопустимыйТокВШлейфе.GetLocalizedString(), busSocket.TitleName)));
						error = true;
					}
					if (busSocket.ElLinkType is ElLinkTypeEnum.LoadResistance)
					{
						// Runs even after an alarm error, so one socket can yield up to three
						// errors; |= keeps the earlier result.
						error |= IsErrorSwitchCurrentAndVoltage(busSocket);
					}
					if (error)
						continue;
					
					++CountSuccObject;
				}
			}
		}

		/// <summary>
		/// Returns false without any check when the master is not a slot socket. Current and
		/// voltage are compared separately, so both may be reported.
		/// </summary>
		private bool IsErrorSwitchCurrentAndVoltage(IOpsSlotSocket slotSocket)
		{
			if (slotSocket.Master is not IOpsSlotSocket parentSlotSocket)
				return false;
			
			bool error = false;
			if (slotSocket.Current < parentSlotSocket.Current)
			{
				AddError(slotSocket,
					new CaeCheckErrorObj(string.Format(
						OpsCoreLocalizationDictionary._0__ТокПитанияВышеТокаРеле.GetLocalizedString(),
						slotSocket.TitleName)));
				error = true;
			}
			if (slotSocket.Voltage < parentSlotSocket.Voltage)
			{
				AddError(slotSocket, new CaeCheckErrorObj(string.Format(OpsCoreLocalizationDictionary._0__НапряжениеПитанияВышеНапряженияРеле.GetLocalizedString(), slotSocket.TitleName)));
				error = true;
			}
			return error;
		}

		/// <summary>
		/// Shared by all three comparisons: it attaches the socket, adds the error to the list and
		/// bumps the error count.
		/// </summary>
		private void AddError(IAcadObject powerSupply, CaeCheckErrorObj error)
		{
			error.AddErrorObj(powerSupply);
			ErrorList.Add(error);
			++CountErrorObject;
		}
	}
}
