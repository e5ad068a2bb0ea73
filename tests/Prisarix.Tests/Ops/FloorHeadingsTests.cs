using System.Collections.Generic;
using System.Reflection;
using Moq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Common.Nets;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.OPS.AddIn.Localization;
using Prisarix.OPS.AddIn.Reports.AddressTable;
using Prisarix.OPS.AddIn.Reports.GuardAnnunciatorReport;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.GuardAlarm;
using Prisarix.OPS.Reports;
using Prisarix.OPS.Reports.GuardAnnuciatorReport;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Xunit;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// The floor headings of the OPS tables grouped by building and floor contour (the guard sounder table and the address
    /// table, as their update commands make their rows from the drawing): a floor without listed devices leaves no
    /// heading, and the first floor listed of a building names the building, even when a lower floor has other devices only.
    /// </summary>
    public sealed class FloorHeadingsTests
    {
        private static readonly string Heading = string.Format(OpsAddinLocalizationDictionary.Здание_0__Этаж_1_0.GetLocalizedString(), 1, 2);

        [Fact]
        public void The_first_floor_with_sounders_names_the_building()
        {
            var sounder = OpsNet.Of<IOpsGuardAnnunciator>();
            var update = new GuardAnnunciatorUpdateCmd(Mock.Of<ICaeApplication>(), Mock.Of<IMessageBox>(),
                Mock.Of<IDocReportSettingsService>(), Drawing(sounder));

            var rows = (List<GuardAnnunciatorReportRecord>)Records(update);

            Assert.Equal(2, rows.Count);
            Assert.Equal(Heading, rows[0].AnnunciatorLabel);
            Assert.Same(sounder.Object, rows[1].GuardAnnunciator);
        }

        [Fact]
        public void The_first_floor_with_addressable_devices_names_the_building()
        {
            var device = OpsNet.Of<IOpsDevice>();
            device.SetupGet(d => d.Db).Returns(new DbOpsFirePointSensor { AddressType = OpsAddressAnnunciatorTypeEnum.AddressDevice });
            var update = new OpsAddressTableUpdateCmd(Mock.Of<ICaeApplication>(), Mock.Of<IMessageBox>(),
                Mock.Of<IDocReportSettingsService>(), Drawing(device));

            var rows = (List<OpsAddressTableRecord>)Records(update);

            Assert.Equal(2, rows.Count);
            Assert.Equal(Heading, rows[0].Name);
            Assert.Same(device.Object, rows[1].Device);
        }

        // Building 1: its ground floor holds another device only, its floor 2 the listed device.
        private static IAcadNetFactory Drawing<T>(Mock<T> listed) where T : class
        {
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock };
            var other = OpsNet.Of<IAcadNode>();
            other.As<IAreaObject>();
            listed.As<IAcadNode>();
            listed.As<IAreaObject>();
            var ground = new ScsFloorContour(net.Object);
            ((IAreaContour)ground).AreaObjects.Add((IAreaObject)other.Object);
            var second = new ScsFloorContour(net.Object) { RoomFloor = 2 };
            ((IAreaContour)second).AreaObjects.Add((IAreaObject)listed.Object);
            net.SetupGet(n => n.Nodes).Returns(new INode[] { (INode)other.Object, (INode)listed.Object, ground, second });
            var netFactory = new Mock<IAcadNetFactory>();
            netFactory.Setup(f => f.NewNet()).Returns(net.Object);
            return netFactory.Object;
        }

        private static object Records(object update) =>
            update.GetType().GetMethod("GetRecords", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(update, null);
    }
}
