using System.Linq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Xunit;

namespace Prisarix.Tests.Asu
{
    /// <summary>
    /// The devices of the project's cabinets (CabinetDevices), as the editor's cabinet tab adds, names and
    /// moves them: controllers added to a cabinet get positions of their own by the cabinet's mask, a position
    /// another device of the cabinet holds is refused in any case, and a controller moved into a cabinet where its
    /// position is taken takes the next free one there and goes after what the cabinet holds.
    /// </summary>
    public sealed class CabinetDevicesTests
    {
        [Fact]
        public void Controllers_get_positions_of_their_own_refuse_a_taken_one_and_are_renumbered_when_moved_onto_one()
        {
            var model = new AsuProjectModel(new MemoryProjectStore(), ModelSettings.Default);
            var system = model.Systems.AddElement(SystemElementKind.System, null);
            var left = model.Cabinets.Add(system);
            var right = model.Cabinets.Add(system);
            var plc = new DbOpsController { DbId = 5, DbName = "PLC-100" };

            var first = model.CabinetDevices.AddController(left, plc);
            var second = model.CabinetDevices.AddController(left, plc);
            var other = model.CabinetDevices.AddController(right, plc);
            Assert.NotEqual(first.Position, second.Position);
            Assert.Equal(first.Position, other.Position);

            Assert.False(model.CabinetDevices.SetDevicePosition(second, " " + first.Position.ToLowerInvariant() + " "));
            Assert.False(model.CabinetDevices.SetDevicePosition(second, "  "));
            Assert.True(model.CabinetDevices.SetDevicePosition(second, "A9"));
            Assert.Equal("A9", second.Position);

            Assert.True(model.CabinetDevices.CanMoveDevice(first, right));
            Assert.False(model.CabinetDevices.CanMoveDevice(first, left));
            Assert.True(model.CabinetDevices.MoveDevice(first, right));
            var inRight = model.CabinetDevices.DevicesOf(right);
            Assert.Equal(new[] { other.DbId, first.DbId }, inRight.Select(device => device.DbId));
            Assert.Equal(2, inRight.Select(device => device.Position).Distinct().Count());
            Assert.Equal(new[] { second.DbId }, model.CabinetDevices.DevicesOf(left).Select(device => device.DbId));
        }
    }
}
