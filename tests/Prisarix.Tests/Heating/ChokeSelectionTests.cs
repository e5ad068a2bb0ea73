using System;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Data;
using Prisarix.Heating.DbObjects;
using Prisarix.Heating.Nets.PipeSettings;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Module;
using Prisarix.Piping.Common.PipeSettings;
using Prisarix.Platform.Platform;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The choice of a radiator's stubs (chokes) for the pipes drawn from it: the heating pipe settings picker takes the
    /// settings from a picked heating device through its setter, which reads the present stubs: one stub gives one pipe
    /// from its height, two stubs of one kind give twin pipes spaced as the stubs are, and the stub kind chosen is kept
    /// for the automatic connection.
    /// </summary>
    public sealed class ChokeSelectionTests
    {
        [Fact]
        public void Two_bottom_stubs_give_twin_pipes_below_the_radiator_spaced_as_the_stubs()
        {
            var radiator = Radiator(Stub(ChokeType.Bottom, left: 100), Stub(ChokeType.Bottom, left: 700),
                                    Stub(ChokeType.Top, present: false));

            var settings = Pick(radiator);

            Assert.Equal(TbTraceTubeCount.Two, settings.TraceTubeCount);
            Assert.Equal(TbLayoutForTwinTubeSystem.Horizontal, settings.TwinTubeLayout);
            Assert.Equal(600, settings.DistanceBetweenTubes);
            // the radiator stands at 300 and its stubs are 50 long
            Assert.Equal(250, settings.TraceRouteOptions.FirstPointHeight);
            Assert.Equal((ChokeType.Bottom, true), (HtDeviceSettings.Instance.ChokeType, HtDeviceSettings.Instance.IsChokeTypesValidForAutoConnection));
        }

        [Fact]
        public void Side_stubs_set_the_height_and_layout_and_stubs_of_two_kinds_leave_the_connection_off()
        {
            // one side stub: one pipe at the stub's height above the radiator's level
            var one = Pick(Radiator(Stub(ChokeType.Left, bottom: 80)));
            Assert.Equal((TbTraceTubeCount.One, 380.0), (one.TraceTubeCount, one.TraceRouteOptions.FirstPointHeight));
            Assert.Equal(ChokeType.Left, HtDeviceSettings.Instance.ChokeType);

            // one top stub: above the radiator's top (its catalogue height is 500)
            Assert.Equal(850, Pick(Radiator(Stub(ChokeType.Top))).TraceRouteOptions.FirstPointHeight);

            // two side stubs one above the other: a vertical pair from the lower, spaced by their heights
            var stacked = Pick(Radiator(Stub(ChokeType.Right, bottom: 450), Stub(ChokeType.Right, bottom: 50)));
            Assert.Equal((TbLayoutForTwinTubeSystem.Vertical, 400.0, 350.0),
                         (stacked.TwinTubeLayout, stacked.DistanceBetweenTubes, stacked.TraceRouteOptions.FirstPointHeight));

            // two side stubs at one height: a horizontal pair spaced by their depth
            var deep = Pick(Radiator(Stub(ChokeType.Left, bottom: 50, depth: 20), Stub(ChokeType.Left, bottom: 50, depth: 100)));
            Assert.Equal((TbLayoutForTwinTubeSystem.Horizontal, 80.0), (deep.TwinTubeLayout, deep.DistanceBetweenTubes));

            // a top and a side stub: no choice is made and the automatic connection stays off
            var mixed = Pick(Radiator(Stub(ChokeType.Top), Stub(ChokeType.Left, bottom: 50)));
            Assert.Equal(TbTraceTubeCount.One, mixed.TraceTubeCount);
            Assert.False(HtDeviceSettings.Instance.IsChokeTypesValidForAutoConnection);
        }

        private static PipeSettings Pick(Radiator radiator)
        {
            // the project's pipe settings, of its water system configurations and routing tools
            var settings = new PipeSettings(Service<IWaterSystemConfigurationService>(), Service<IWallsRouterJiggerTools>(),
                                            Service<IPipeRouterService>(), Service<IHtSettingService>(), Service<ICwDatabaseInfo>());
            var picker = new PipeSettingPickerHt(Mock.Of<IPipeSettingsFactory>(f => f.GetCurrent() == settings));
            picker.GetParamsFromObject(radiator);
            return settings;
        }

        private static T Service<T>() where T : class => new Mock<T> { DefaultValue = DefaultValue.Mock }.Object;

        private static Radiator Radiator(params Func<IAcadNet, Choke>[] stubs)
        {
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock };
            var db = new DbRadiator { DbId = 5, Height = 500 };
            net.Setup(n => n.DatabaseObjects.GetDataObject(typeof(DbRadiator), 5)).Returns(Mock.Of<IDataObject>(o => o.Object == db));
            // a radiator placed on its own: no pipe ends at its connection points
            var noNodes = new GlobalId[0];
            net.Setup(n => n.WoHlGraphIterator.GetConnectionNodes(out noNodes, It.IsAny<GlobalId>()));
            var radiator = new Radiator(net.Object, new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object)
            {
                DbId = 5, Level = 300, ChokeLength = 50,
            };
            foreach (var stub in stubs)
            {
                radiator.AddChild(stub(net.Object));
            }

            return radiator;
        }

        private static Func<IAcadNet, Choke> Stub(ChokeType kind, bool present = true, double bottom = 0, double left = 0, double depth = 0) =>
            net => new Choke(net, kind)
            {
                IsPresent = present, LengthFromBottom = bottom, LengthFromLeft = left, DepthShift = depth,
            };
    }
}
