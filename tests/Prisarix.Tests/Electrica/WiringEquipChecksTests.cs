using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Common.Nets;
using Prisarix.Electrica.Checks;
using Prisarix.Electrica.CheckService;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The Electrica check group of wiring devices, one of the groups ElProjectChecks lists (its other groups resolve
    /// platform services when made, so the group is made here as ElProjectChecks makes it): it runs its nominal current
    /// check, which reports a device whose nominal current does not exceed its calculated current (equal fails too) and
    /// leaves out the devices that are not to be checked.
    /// </summary>
    public sealed class WiringEquipChecksTests
    {
        [Fact]
        public void A_device_whose_nominal_current_is_not_above_its_load_current_is_reported_by_the_wiring_devices_group()
        {
            var overloaded = Device("Р1", nominal: 16, current: 20);
            var equal = Device("Р2", nominal: 16, current: 16);
            var fine = Device("Р3", nominal: 25, current: 20);
            var unchecked_ = Device("Р4", nominal: 0, current: 5, checkable: false);
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Empty };
            net.SetupGet(n => n.Nodes).Returns(new INode[] { overloaded.Object, equal.Object, fine.Object, unchecked_.Object });

            var group = new ElWiringEquipChecks(net.Object);
            group.DoCheck();

            var check = group.GetChildren<CaeBaseCheck>().OfType<ElCheckWiringEquipCurrent>().Single();
            Assert.Equal(2, check.CountErrorObject);
            Assert.Equal(new[] { overloaded.Object, equal.Object }, check.ErrorList.SelectMany(e => e.ErrorObject));
            Assert.Contains("Р1", check.ErrorList[0].ErrorMsg);
            Assert.Equal(2, group.CountErrorObject);
            unchecked_.Verify(d => d.GetCurrent(It.IsAny<List<IElCurrentObject>>()), Times.Never);
        }

        private static Mock<IElCurrentObject> Device(string name, double nominal, double current, bool checkable = true)
        {
            var device = new Mock<IElCurrentObject>();
            device.As<IAcadNode>();
            device.SetupGet(d => d.TitleName).Returns(name);
            device.SetupGet(d => d.IsNominalCurrentCheckable).Returns(checkable);
            device.SetupGet(d => d.NominalCurrent).Returns(nominal);
            device.Setup(d => d.GetCurrent(It.IsAny<List<IElCurrentObject>>())).Returns(current);
            return device;
        }
    }
}
