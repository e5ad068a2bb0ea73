/*
 * Builds every OPS command builder by reflection, hands them to the platform's MenuBuilder, and
 * reads the command names the menu offers for several picks. Each builder's largest constructor
 * gets either a real zone types provider or the one command class fitting that parameter, itself
 * built over mocks. The ids the menu asks about are indexes into _picked, which the open service
 * mock resolves, so Items fills _picked before each query. Names are sorted ordinally, which keeps
 * the expected lists independent of builder order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.CadContextMenu;
using Prisarix.OPS.Enums;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.OPS.Module.FireProtectionZone;
using Prisarix.OPS.OpsContours;
using Xunit;
using Zone = Prisarix.OPS.Module.FireProtectionZone.FireProtectionZone;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The fire alarm (OPS) context menu (the CAD's right-click): the platform's menu builder (MenuBuilder) asks every
    /// OPS [CommandBuilder], each made over its own [CadCommand], which items the picked objects get: room contours the
    /// detector zone items (the ceiling zones only while every picked room has a raised ceiling), the sound map items (a
    /// layer a frequency) and the fire protection zone items (add one a zone type, delete one a type the rooms carry,
    /// highlight one a zone); linear and two-block detector complexes the break item, notifiers and cameras their monitoring panels, one control device the equipment choice.
    /// </summary>
    public sealed class OpsContextMenuTests
    {
        /// <summary>
        /// Shared between Items and the open service mock: an object's index here is the paperId of
        /// its GlobalId.
        /// </summary>
        private readonly List<IAcadObject> _picked = new List<IAcadObject>();

        [Fact]
        public void The_picked_objects_get_the_OPS_items_of_their_kind()
        {
            // Only types whose full name starts with Prisarix.OPS. are scanned.
            var types = typeof(OpsRoomExtension).Assembly.GetTypes().Where(t => t.FullName.StartsWith("Prisarix.OPS.")).ToList();
            var commands = types.Where(t => t.IsDefined(typeof(CadCommandAttribute), false)).ToList();
            var builders = types.Where(t => t.IsDefined(typeof(CommandBuilderAttribute), false))
                .Select(t => (ICommandBuilder)Make(t, p => p == typeof(IFireProtectionZoneTypesProvider)
                    ? new FireProtectionZoneTypesProvider()
                    : Make(commands.Single(p.IsAssignableFrom), Mocked))).ToList();
            // Sixteen builders are expected; adding or dropping one changes this count.
            Assert.Equal(16, builders.Count);
            var sorter = new Mock<IBuilderSorter>();
            // The sorter hands the builders back in the order given.
            sorter.Setup(s => s.Sort(It.IsAny<ICollection<ICommandBuilder>>())).Returns<ICollection<ICommandBuilder>>(b => b.ToList());
            var opened = new Mock<IAcadObjectOpenService>();
            opened.Setup(o => o.OpenObject<IAcadObject>(It.IsAny<GlobalId>())).Returns<GlobalId>(id => _picked[id.paperId]);
            var menu = new MenuBuilder(sorter.Object, opened.Object, builders);

            var rooms = new FireZoneRooms();
            var raised = Room(rooms, ceiling: true, new Zone { ZoneType = FireProtectionZoneTypesProvider.WarningAndEvacuationSystem, ZoneName = "СОУЭ-1" });
            var plain = Room(rooms, ceiling: false, new Zone { ZoneType = "Дымоудаление", ZoneName = "Д-1" });
            // The sound map offers one layer item for each frequency in SoundFrequencies.All.
            var layers = Enumerable.Repeat("OPS_SHOW_SOUND_MAP_LAYER", SoundFrequencies.All.Count());
            var creates = Enumerable.Repeat("CW_CREATE_FIRE_PROTECTION_ZONE_IN_ROOMS", 4);
            // A single raised room: its one zone gives one delete and one highlight item, and its
            // raised ceiling adds the ceiling zones item.
            Assert.Equal(creates.Concat(new[] { "CW_DELETE_FIRE_PROTECTION_ZONE_IN_ROOMS", "CW_HIGHLIGHT_FIRE_PROTECTION_ZONE",
                    "OPS_AUTO_DETECT_FIRE_SENSORS_INST_PLACE", "OPS_HIDE_FIRE_ZONES", "OPS_SHOW_CEIL_FIRE_ZONES", "OPS_SHOW_ROOM_FIRE_ZONES" })
                .Concat(layers).Concat(new[] { "OPS_SOUND_MAP" }), Items(menu, raised));
            // With the plain room added, two zone types give two delete items and two zones give
            // two highlight items. The ceiling zones item drops out because not every picked room
            // has a raised ceiling.
            Assert.Equal(creates.Concat(Enumerable.Repeat("CW_DELETE_FIRE_PROTECTION_ZONE_IN_ROOMS", 2))
                    .Concat(Enumerable.Repeat("CW_HIGHLIGHT_FIRE_PROTECTION_ZONE", 2))
                    .Concat(new[] { "OPS_AUTO_DETECT_FIRE_SENSORS_INST_PLACE", "OPS_HIDE_FIRE_ZONES", "OPS_SHOW_ROOM_FIRE_ZONES" })
                    .Concat(layers).Concat(new[] { "OPS_SOUND_MAP" }), Items(menu, raised, plain));

            Assert.Equal(new[] { "BREAK_SENDER_RECEIVER" }, Items(menu, Mock.Of<IOpsLinearFpsComplex>(), Mock.Of<IOpsRadioTwoBlockComplex>()));
            Assert.Equal(new[] { "OPS_NOTIFIERS" }, Items(menu, Mock.Of<IOpsNotifier>(), Mock.Of<IOpsNotifier>()));
            Assert.Equal(new[] { "OPS_SHOW_VIDEO_OBSERVATION" }, Items(menu, Mock.Of<IOpsSecurityCamera>()));
            Assert.Equal(new[] { "CHOOSE_EQUIP" }, Items(menu, Mock.Of<IOpsController>()));
            // Two controllers get no items; the equipment choice is offered for one alone.
            Assert.Empty(Items(menu, Mock.Of<IOpsController>(), Mock.Of<IOpsController>()));
        }

        private static IAcadObject Room(FireZoneRooms rooms, bool ceiling, Zone zone)
        {
            var room = rooms.Room("1", OpsFpInstallAlgorithms.AlgorithmNo);
            var extension = room.GetExtension<OpsRoomExtension>();
            extension.HasRaisedCeil = ceiling;
            extension.FireZones.Add(zone);
            return room;
        }

        private IEnumerable<string> Items(MenuBuilder menu, params IAcadObject[] objects)
        {
            _picked.Clear();
            _picked.AddRange(objects);
            // The i-th object becomes GlobalId(default, i), which the open service maps back to
            // _picked[i].
            return menu.GetSupportedContextMenuCommands(objects.Select((_, i) => new GlobalId(default, i)).ToList())
                .Select(item => item.Command.Name).OrderBy(name => name, StringComparer.Ordinal);
        }

        private static object Mocked(Type type) => ((Mock)Activator.CreateInstance(typeof(Mock<>).MakeGenericType(type))).Object;

        private static object Make(Type type, Func<Type, object> argument)
        {
            // The constructor with the most parameters is used.
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => argument(p.ParameterType)).ToArray());
        }
    }
}
