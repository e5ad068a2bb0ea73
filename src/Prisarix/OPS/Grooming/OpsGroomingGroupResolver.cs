/*
 * On activation, registers itself as the wire groomer's group resolver and hooks net loading. It
 * then names a group for each cable. A cable whose master port is a fire-protection slot socket
 * gets "FPC" while the bus builder's trace fire-proof mode is on. Every other cable gets
 * "UNKNOWN". Reset keeps no state, and SortGroups leaves the group list unchanged.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.Traces.Wire.CableSegment;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.BusBuilder;

namespace Prisarix.OPS.Grooming
{
    /// <summary>
    /// Определение системы кабелей для грумирования
    /// </summary>
    [Component]
    public sealed class OpsGroomingGroupResolver : CwComponent, IGroomingGroupResolver
    {
        /// <summary>
        /// Создает экземпляр
        /// </summary>
        /// <param name="netFactory">Фабрика сетей.</param>
        public OpsGroomingGroupResolver(
            IAcadNetFactory netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, "netFactory");
            _netFactory = netFactory;
        }
        /// <summary>
        /// Вызывается при активации
        /// </summary>
        public override void Activate()
        {
            // Registration happens on activation, not in the constructor, so grooming uses this
            // resolver only once the component is active.
            WireGroomer.SetGroomingGroupResolver(this);
            // Each net load calls Reset through ResetNet.
            _netFactory.OnLoadNet(ResetNet);
        }
        /// <summary>
        /// Вызывается при загрузке 
        /// </summary>
        private void ResetNet(object sender, System.EventArgs e)
        {
            Reset();
        }
        /// <summary>
        /// Сброс 
        /// </summary>
        public void Reset()
        {

        }

        /// <summary>
        /// Throws on a null cable or a null net before it reads the master port.
        /// </summary>
        public string ResolveCableGroup(IAcadNet net, ScsSegmentCable cable)
        {
            Guard.ThrowIf.Argument.IsNull(cable, nameof(cable));
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));
            var master = cable.MasterPort;
            // All three conditions must hold. When fire-proof mode is off, even fire-protection
            // sockets fall through to "UNKNOWN".
            if (master is IOpsSlotSocket slot && slot.IsFireProtectSystem && OpsBusBuilder.IsTraceFireProofMode)
            {
                return "FPC";
            }
            else
            {
                return "UNKNOWN";
            }
        }

        /// <summary>
        /// Leaves the list in the order it arrived.
        /// </summary>
        public void SortGroups(List<GroomingCableGroup> cableGroups)
        {
            // Данный функционал нам не требуется для реализации
        }

        #region Поля
        private readonly IAcadNetFactory _netFactory;

        #endregion
    }
}
