using System.Linq;
using Moq;
using Prisarix.CAE.ChecksLib;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.OPS.CheckModule;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.GostTable;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The OPS project check "rooms protected by algorithm A", a child of the fire alarm net checks under the OPS root check
    /// that the OPS check group (OpsProjectChecks) lists: the fire zones are built from the rooms' OPS extensions, a room whose zone holds a
    /// single non-address detector is an error against the room, a room with a manual call point passes.
    /// </summary>
    public sealed class FireZoneCheckTests
    {
        [Fact]
        public void A_room_with_one_non_address_detector_is_unprotected_by_algorithm_A_and_one_with_a_manual_call_point_passes()
        {
            var rooms = new FireZoneRooms();
            var unprotected = rooms.Room("101", OpsFpInstallAlgorithms.AlgorithmA,
                FireZoneRooms.Sensor(OpsFirePointSensorTypeEnum.Smoke, OpsAddressAnnunciatorTypeEnum.NotAdsress));
            rooms.Room("102", OpsFpInstallAlgorithms.AlgorithmA,
                FireZoneRooms.Sensor(OpsFirePointSensorTypeEnum.ManualPushButton, OpsAddressAnnunciatorTypeEnum.NotAdsress));

            var check = new OpsRootCheck(rooms.Net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()).GetChildren<CaeBaseCheck>().Single(child => child.GetType().Name == "OpsFireCheck")
                .GetChildren<CaeBaseCheck>().Single(child => child.GetType().Name == "OpsAlgorithmACheck");
            check.DoCheck();

            Assert.Equal(1, check.CountErrorObject);
            Assert.Equal(1, check.CountSuccObject);
            var error = Assert.Single(check.ErrorList);
            Assert.Contains("101", error.ErrorMsg);
            Assert.Same(unprotected, Assert.Single(error.ErrorObject));
        }
    }
}
