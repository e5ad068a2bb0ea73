/*
 * Checks that every current-consuming device in the network has a power source, and that
 * current-type master sockets feeding slave devices have a current value set. Check walks the
 * network's current providers and asks IsDevicePowered, which tries five sources in turn and stops
 * at the first that holds. The train, cable and PoE tests look at the device's slave slot sockets
 * and follow each one to its upstream master through GetMaster, which steps past a short-circuit
 * protection device. A second pass over master slot sockets adds further errors but never adds to
 * the success count.
 */
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Extensions;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;

namespace Prisarix.OPS.CheckModule
{
    public sealed class OpsSupplyCheck : CaeBaseCheck
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="net">Сеть.</param>
        public OpsSupplyCheck([NotNull] IAcadNet net) : base(net)
        {
            Text = OpsCoreLocalizationDictionary.ПодключениеЭлектропитанияКПриборамИУстройствам
                .GetLocalizedString();
            NameOfCheck = OpsCoreLocalizationDictionary.ПроверкаПодключенияЭлектропитанияКПриборамИУстройствам
                .GetLocalizedString();
        }

        /// <inheritdoc/>
        protected override void Check()
        {
            // Each current provider ends up either in the success count or as one error entry,
            // unless the next test skips it.
            foreach (var device
                     in AcadNet.GetNodes<ICurrentProvider>())
            {
                // Control devices and controllers are left out of this check, so they count as
                // neither success nor error.
                if (device is IOpsControlDevice or IOpsController)
                {
                    continue;
                }

                if (IsDevicePowered(device))
                {
                    CountSuccObject++;
                }
                else
                {
                    // The error message carries the device's TitleName, and the device itself is
                    // attached to the error object.
                    var errorObject = new CaeCheckErrorObj(string.Format(
                        OpsCoreLocalizationDictionary._0__УстройствоНеПодключеноКЭлектропитанию
                            .GetLocalizedString(), device.TitleName));
                    errorObject.AddErrorObj(device);
                    ErrorList.Add(errorObject);

                    CountErrorObject++;
                }
            }

            // Sockets that pass this test are not added to CountSuccObject; only failures are
            // counted.
            foreach (var masterSlotSocket in AcadNet.GetMasterSlotSockets())
            {
                // Only a direct current-link master that actually feeds slaves, searched deeply,
                // needs a current value. The negated comparison !(Current > 0) flags zero,
                // negative values and NaN alike.
                if (masterSlotSocket.GetSlaveDevicesByNumberDeep(true).Any() &&
                    masterSlotSocket is { IsSlotMaster: true, LinkType: OpsLinkTypeEnum.Current, ElLinkType: ElLinkTypeEnum.Direct } &&
                    !(masterSlotSocket.Current > 0))
                {
                    var errorObject = new CaeCheckErrorObj(string.Format(
                        OpsCoreLocalizationDictionary.НаВыводе_0_НеЗаданоЗначениеТока
                            .GetLocalizedString(), masterSlotSocket.TitleName));
                    errorObject.AddErrorObj(masterSlotSocket);
                    ErrorList.Add(errorObject);

                    CountErrorObject++;
                }
            }
        }

        /// <summary>
        /// The sources are tried in a fixed order: battery, passive door closer, PoE, cable and
        /// then train. The first source that matches returns true, so later checks run only when
        /// every earlier one has failed.
        /// </summary>
        private bool IsDevicePowered([NotNull] ICurrentProvider currentProvider)
        {
            if (currentProvider.IsBatterySupply)
            {
                return true;
            }

            if (IsPassiveDoorCloser(currentProvider))
            {
                return true;
            }

            if (IsPoEPowered(currentProvider))
            {
                return true;
            }

            if (IsCablePowered(currentProvider))
            {
                return true;
            }

            if (IsTrainPowered(currentProvider))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A device counts as train powered if any of its slave Loop sockets with a DbRef reaches a
        /// master whose Voltage is not zero within epsilon. A master with zero voltage does not
        /// count, even when it is connected.
        /// </summary>
        private bool IsTrainPowered([NotNull] IAcadObject currentProvider)
        {
            foreach (var socket in currentProvider
                         .GetChildren<IOpsSlotSocket>()
                         .Where(socket => socket is { IsSlotSlave: true, DbRef: not null }
                                          && socket.LinkType == OpsLinkTypeEnum.Loop))
            {
                var master = GetMaster(socket);
                if (master is not null && !master.Voltage.EqualsWithEpsilon(0))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Devices marked IsTrainSupply skip this test entirely. For the others, any slave socket
        /// on a Current link with the Alternative electrical link type counts as cable power,
        /// provided GetMaster finds a master for it; the master's current and voltage are not
        /// examined.
        /// </summary>
        private bool IsCablePowered([NotNull] ICurrentProvider currentProvider)
        {
            if (!currentProvider.IsTrainSupply)
            {
                foreach (var socket in currentProvider
                             .GetChildren<IOpsSlotSocket>()
                             .Where(socket => socket is { IsSlotSlave: true, DbRef: not null }
                                              && socket.LinkType == OpsLinkTypeEnum.Current
                                              && socket.ElLinkType == ElLinkTypeEnum.Alternative))
                {
                    if (GetMaster(socket) is not null)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Both ends must support PoE: the device must be a PoE-support device with IsPoE set, and
        /// one of its slave sockets on a non-Current link must lead to a master with IsPoE true.
        /// </summary>
        private bool IsPoEPowered([NotNull] IAcadObject currentProvider)
        {
            if (currentProvider is not IOpsPoeSupportDevice
                {
                    IsPoE: true
                })
            {
                return false;
            }

            foreach (var socket in currentProvider
                         .GetChildren<IOpsSlotSocket>()
                         .Where(socket => socket is { IsSlotSlave: true, DbRef: not null }
                                          && socket.LinkType != OpsLinkTypeEnum.Current))
            {
                var master = GetMaster(socket);
                if (master is not null && master.IsPoE)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only an executive device whose Db is a DbOpsExecutiveDevice of the DoorCloser type with
        /// Passive operation counts as needing no supply.
        /// </summary>
        private static bool IsPassiveDoorCloser([NotNull] ICurrentProvider currentProvider)
        {
            if (currentProvider is IOpsExecutiveDevice
                {
                    Db: DbOpsExecutiveDevice
                    {
                        ExecDevType: OpsExecutiveDeviceTypeEnum.DoorCloser,
                        OperationType: OpsDeviceOperationType.Passive,
                    },
                })
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// If the immediate master belongs, as a slave, to a short-circuit protection device, the
        /// method takes port 0 of that device's MainOwner and returns that port's master. The
        /// result is the socket upstream of the protection device. If port 0 is not a slot socket,
        /// the original master is kept. The method returns null when the socket's Master is not an
        /// IOpsSlotSocket.
        /// </summary>
        private IOpsSlotSocket? GetMaster([NotNull] IAcadMasterSlaveObject slotSocket)
        {
            var master = slotSocket.Master as IOpsSlotSocket;
            if (master?.SlaveOwner is IOpsShortCircuitProtectionDevice)
            {
                // Пропускаем КЗИ.
                var provider = (master.MainOwner as IOpsShortCircuitProtectionDevice)?.PortList[0] as IOpsSlotSocket;
                if (provider is not null)
                {
                    master = provider.Master as IOpsSlotSocket;
                }
            }

            return master;
        }
    }
}
