using System.Collections.Generic;
using Moq;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.FireSchema.Model;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The sockets of a controller on the OPS fire alarm schema (OpsFireSchemaModelElementFactory.CreateSocket, which the
    /// schema builder calls for each socket): a bus socket is a bus slot, an input one when it serves as input, a fire
    /// alarm slot when its device types name the fire alarm bus; an interface socket is an interface slot.
    /// </summary>
    public sealed class FireSchemaSocketsTests
    {
        [Fact]
        public void Bus_and_interface_sockets_become_the_schemas_bus_and_interface_slots()
        {
            var factory = new OpsFireSchemaModelElementFactory();
            var controller = new OpsSchemaController();
            OpsSchemaSlotSocket Slot(OpsLinkTypeEnum link, OpsTrainPurpose purpose, params string[] deviceTypes)
            {
                var socket = OpsNet.Of<IOpsSlotSocket>();
                socket.SetupGet(s => s.LinkType).Returns(link);
                socket.SetupGet(s => s.BusPurposeEnum).Returns(purpose);
                socket.SetupGet(s => s.DeviceTypes).Returns(new List<string>(deviceTypes));
                return factory.CreateSocket(socket.Object, controller);
            }

            // The link kinds as the socket's icon and property filters name them.
            var fireInput = Slot(OpsLinkTypeEnum.Bus, OpsTrainPurpose.INPUT, ObjectLibOpsLocalizationDictionary.FireAlarmBus.GetLocalizedString());
            Assert.Equal(OpsSchemaSlotSocketType.Bus, fireInput.SlotType);
            Assert.True(fireInput.IsInput);
            Assert.True(fireInput.IsFireSlot);
            Assert.Equal(OpsSchemaSlotSocketType.Interface, Slot(OpsLinkTypeEnum.Interface, OpsTrainPurpose.INPUT).SlotType);
            Assert.Equal(2, controller.Slots.Count);
        }
    }
}
