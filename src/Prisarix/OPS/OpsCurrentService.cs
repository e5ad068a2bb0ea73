/*
 * Walks an electrical net and, for each current-control device, totals the alarm and standby
 * currents drawn through its master slot sockets, then writes those totals to sockets and devices
 * and saves them. The public entry point loops over net nodes and calls a per-device routine that
 * recurses downstream. Socket totals are sums over slave sockets: switch slaves are followed as
 * pass-through chains, protection devices add their own sockets, and downstream control devices
 * are computed before their currents are read. One dictionary, shared by every call, is both the
 * returned supply info and the guard against computing a device twice.
 */
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.OPS;

/// <inheritdoc cref="IOpsCurrentService"/>
[Component]
public sealed class OpsCurrentService : IOpsCurrentService
{
	/// <summary>
	/// Имя основной схемы построения схемы электропитания
	/// </summary>
	public const string CurrentTableSchemaName = "CurrentTablePattern";

	/// <summary>
	/// Рассчитывает токи по цепям на слот портах всего объекта;
	/// </summary>
	/// <param name="net"></param>
	public Dictionary<ICurrentControlDevice, DeviceSupplyInfo> CalculateCurrents(IAcadNet net)
	{
		// Passed through the whole recursion; a key's presence means the device has already been
		// started.
		Dictionary<ICurrentControlDevice, DeviceSupplyInfo> devicesInfo = new Dictionary<ICurrentControlDevice, DeviceSupplyInfo>();

		// A node already reached through an earlier node's recursion returns at once from the
		// private overload.
		foreach (var node in net.Nodes)
		{
			//Для каждого AnnunciatorPowerSupply рассчитываем ток цепи к которой он подключен
			if (node is not ICurrentControlDevice currentProviderDevice)
				continue;

			CalculateCurrents(currentProviderDevice, devicesInfo);
		}

		return devicesInfo;
	}

	private void CalculateCurrents(ICurrentControlDevice currentControlDevice, Dictionary<ICurrentControlDevice, DeviceSupplyInfo> devicesInfo)
	{
		// The entry is added before the computation, so a cycle ends here. A device reached again
		// mid-computation returns immediately, and its caller reads whatever Ialarm it holds at
		// that moment.
		if (devicesInfo.ContainsKey(currentControlDevice))
			return;
		DeviceSupplyInfo deviceSupplyInfo = new DeviceSupplyInfo();
		devicesInfo[currentControlDevice] = deviceSupplyInfo;
		
		IConsumerControlDevice? currentConsumer = currentControlDevice as IConsumerControlDevice;
		IOpsReservePowerSupply? reservePowerSupply = currentControlDevice as IOpsReservePowerSupply;

		double ialarmSum = 0;
		double istandBySum = 0;

		// These are the feeding sockets: power slaves with a direct link. The query is lazy and is
		// enumerated only inside GetK.
		var inputs = currentControlDevice.GetChildren<IOpsSlotSocket>()
			.Where(socket => socket.IsSlotSlave && socket.DbRef != null && socket.LinkType == OpsLinkTypeEnum.Power && socket.ElLinkType == ElLinkTypeEnum.Direct);
		// Non-consumer devices always use a factor of 1.
		double k = currentConsumer == null ? 1 : GetK(currentConsumer, inputs);

		foreach (IOpsSlotSocket ownerSlotSocket in currentControlDevice.GetMasterSlotSockets())
		{
			bool isPowerSocket = IsPowerSocket(ownerSlotSocket);
			// Power outputs are never scaled. For example, with k = 0.5, a non-power socket with
			// Ialarm 2 adds 1.0.
			double localК = isPowerSocket ? 1 : k;

			CalculateCurrents(currentControlDevice, ownerSlotSocket, devicesInfo, localК);

			// The socket is still computed above, but its current is left out of the device total
			// here.
			if (IsSwitch(ownerSlotSocket))
				continue;
			// In ByMaxLoad mode, non-power outputs are not summed; the fixed maximums added below
			// stand in for them.
			if (currentConsumer != null && currentConsumer.CurrentCalcMode == CurrentCalcMode.ByMaxLoad && !isPowerSocket)
				continue;
			ialarmSum += localК * ownerSlotSocket.Ialarm;
			istandBySum += localК * ownerSlotSocket.IstandBy;
		}

		currentControlDevice.Ialarm = ialarmSum;
		currentControlDevice.IstandBy = istandBySum;

		if (currentConsumer != null)
		{
			// ByMaxLoad adds the annunciator maximums; any other mode adds Idevice to both alarm
			// and standby.
			currentControlDevice.Ialarm += currentConsumer.CurrentCalcMode == CurrentCalcMode.ByMaxLoad ? currentConsumer.MaxFireCurrentOfAnnunciator : currentConsumer.Idevice;
			currentControlDevice.IstandBy += currentConsumer.CurrentCalcMode == CurrentCalcMode.ByMaxLoad ? currentConsumer.MaxDutyCurrentOfAnnunciator : currentConsumer.Idevice;
		}

		if (reservePowerSupply != null)
		{
			currentControlDevice.Ialarm += reservePowerSupply.MaxFireCurrent;
			currentControlDevice.IstandBy += reservePowerSupply.MaxDutyCurrent;
		}

		currentControlDevice.Save();
	}

	private bool IsPowerSocket(IOpsSlotSocket slotSocket)
	{
		return slotSocket.DbRef != null && slotSocket.LinkType == OpsLinkTypeEnum.Power;
	}

	/// <summary>
	/// Коэффициент для учета времени использования оборудования
	/// для потребителя, учитывающего время использования подключенного оборудования
	/// </summary>
	/// <returns></returns>
	private double GetK(IConsumerControlDevice currentControlDevice, IEnumerable<IOpsSlotSocket> inputs)
	{
		// Ends as the highest output voltage among the feeding inputs, or 0 if no input has one.
		double unom = 0;
		foreach (IOpsSlotSocket slotSocket in inputs)
		{
			double uOut = GetUOut(slotSocket);

			if (uOut > unom)
				unom = uOut;
		}

		if (unom.EqualsWithEpsilon(0))
			return 1.0;
		// Picks the nearer nominal voltage. 13.8 V gives K12 and 27.6 V gives K24; at exactly 18 V
		// the strict comparison picks K24.
		return Math.Abs(unom - 12) < Math.Abs(unom - 24) ? currentControlDevice.K12 : currentControlDevice.K24;
	}

	private void CalculateCurrents(ICurrentControlDevice ownerDevice, IOpsSlotSocket slotSocket, Dictionary<ICurrentControlDevice, DeviceSupplyInfo> devicesInfo, double k)
	{
		// The socket's total is the sum over its slave list, with factor k already applied by the
		// callees.
		CalcSlaveList(ownerDevice, slotSocket, slotSocket.SlaveList, devicesInfo, k, out double ialarm, out double istandBy);

		slotSocket.Ialarm = ialarm;
		slotSocket.IstandBy = istandBy;

		// Alarm current is never left below standby. For example, alarm 0.1 and standby 0.3 become
		// 0.3 and 0.3.
		if (slotSocket.Ialarm < slotSocket.IstandBy)
			slotSocket.Ialarm = slotSocket.IstandBy;
	}

	private void CalcSlaveList(ICurrentControlDevice ownerDevice, IOpsSlotSocket masterSocket, IEnumerable<AcadObjectRef> slaveList, Dictionary<ICurrentControlDevice, DeviceSupplyInfo> devicesInfo,
	                           double k, out double iAlarm, out double iStandBy)
	{
		iAlarm = 0;
		iStandBy = 0;

		foreach (AcadObjectRef slaveObjectRef in slaveList)
		{
			// References whose object is not a slot socket add nothing.
			if (slaveObjectRef.RefObject is not IOpsSlotSocket slaveSocket)
				continue;
			CalcSlaveOnMaster(ownerDevice, masterSocket, slaveSocket, devicesInfo, k, out double tmpIalarm, out double tmpIstandBy);

			iAlarm += tmpIalarm;
			iStandBy += tmpIstandBy;
		}
	}

	private void CalcSlaveOnMaster(ICurrentControlDevice ownerDevice, IOpsSlotSocket masterSocket, IOpsSlotSocket slaveSocket, Dictionary<ICurrentControlDevice, DeviceSupplyInfo> devicesInfo,
	                               double k, out double iAlarm, out double iStandBy)
	{
		if (IsSwitch(slaveSocket))
		{
			// The switch socket gets its own unscaled totals and is saved. Its slaves are then
			// added to the original master, so the skip and record rules below still test that
			// master.
			CalculateCurrents(ownerDevice, slaveSocket, devicesInfo, 1);
			slaveSocket.Save();
			CalcSlaveList(ownerDevice, masterSocket, slaveSocket.SlaveList, devicesInfo, 1, out iAlarm, out iStandBy);
			return;
		}

		CalcCurrentProvider(ownerDevice, masterSocket, slaveSocket, devicesInfo, k, out iAlarm, out iStandBy);
	}

	private static bool IsSwitch(IOpsSlotSocket slaveSocket)
	{
		return slaveSocket.DbRef != null && slaveSocket.LinkType == OpsLinkTypeEnum.Power && slaveSocket.ElLinkType == ElLinkTypeEnum.SwitchSlave;
	}

	private void CalcCurrentProvider(ICurrentControlDevice ownerDevice, IOpsSlotSocket masterSocket, IOpsSlotSocket slaveSocket, Dictionary<ICurrentControlDevice, DeviceSupplyInfo> devicesInfo,
	                                 double k, out double iAlarm, out double iStandBy)
	{
		iAlarm = 0;
		iStandBy = 0;

		// Slaves on devices that are not current providers add nothing.
		if (slaveSocket.OpsDevice is not ICurrentProvider currentProvider)
			return;

		//Считаем ток на плавких вставках устройств
		if (currentProvider is IOpsShortCircuitProtectionDevice protectionDevice)
		{
			// Fuse-socket currents are added even when the skip check below then drops the
			// provider's own current.
			CalculateProtectionDevice(ownerDevice, devicesInfo, protectionDevice, k, out double protectionIAlarm, out double protectionIStandBy);

			iAlarm += protectionIAlarm;
			iStandBy += protectionIStandBy;
		}

		if (IsSkipSocket(masterSocket, currentProvider)) return;

		//Считаем ток цепи на подключаемом устройстве
		if (currentProvider is ICurrentControlDevice currentControlDevice)
			CalculateCurrents(currentControlDevice, devicesInfo);

		iAlarm += currentProvider.Ialarm;
		iStandBy += currentProvider.IstandBy;

		IConsumerControlDevice? currentConsumer = ownerDevice as IConsumerControlDevice;

		// && binds tighter than ||. The provider is recorded only when the master is not a switch
		// and the owner is not a ByMaxLoad consumer on a non-power socket.
		if (IsSwitch(masterSocket)
		    || currentConsumer != null
		    && currentConsumer.CurrentCalcMode == CurrentCalcMode.ByMaxLoad
		    && !IsPowerSocket(masterSocket))
			return;

		devicesInfo[ownerDevice].CurrentProviders.Add(currentProvider);
		// A provider reached twice is appended twice to the list, while its K holds the last
		// factor.
		devicesInfo[ownerDevice].K[currentProvider] = k;
	}

	private void CalculateProtectionDevice(ICurrentControlDevice ownerDevice, Dictionary<ICurrentControlDevice, DeviceSupplyInfo> devicesInfo, IOpsShortCircuitProtectionDevice protectionDevice,
	                                       double k, out double iAlarm, out double iStandBy)
	{
		iAlarm = 0;
		iStandBy = 0;

		foreach (IOpsSlotSocket slot in protectionDevice.SlotSockets)
		{
			CalculateCurrents(ownerDevice, slot, devicesInfo, k);
			iAlarm += slot.Ialarm;
			iStandBy += slot.IstandBy;
		}
	}

	private static bool IsSkipSocket(IOpsSlotSocket slotSocket, ICurrentProvider currentProvider)
	{
		if (slotSocket.DbRef == null)
			return true;
		if (slotSocket.LinkType == OpsLinkTypeEnum.Channel)
			return true;
		if (slotSocket.LinkType == OpsLinkTypeEnum.Securing)
			return true;
		if (slotSocket.ConnectionType == OpsSlotSocketConnectionType.Line)
			return true;
		if (slotSocket.LinkType == OpsLinkTypeEnum.Service && !currentProvider.IsTrainSupply)
			return true;
		// A train-supply provider on a power socket is skipped unless it is a consumer control
		// device or a notifier.
		if (slotSocket.LinkType == OpsLinkTypeEnum.Power && currentProvider.IsTrainSupply && currentProvider is not (IConsumerControlDevice or IOpsNotifier))
			return true;

		return false;
	}

	/// <summary>
	/// Получение значение Uout из базы данных резервного источника питания
	/// </summary>
	/// <param name="slotSocket"></param>
	/// <returns></returns>
	private double GetUOut(IOpsSlotSocket slotSocket)
	{
		// Any missing link in the chain gives 0: no master socket, a device that is not a reserve
		// supply, or no database record.
		if (slotSocket.Master is not IOpsSlotSocket masterSocket)
			return 0;
		if (masterSocket.OpsDevice is not IOpsReservePowerSupply rps)
			return 0;
		return rps.Db?.OutputVoltage ?? 0;
	}
}
