using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Electrica;
using Prisarix.Electrica.Calc;
using Prisarix.Electrica.CheckService;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.SP130;
using Prisarix.Et;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The Electrica project's cable check group (ElCableChecks, listed by ElProjectChecks): each of its generic checks
    /// gathers the calculation checks of its kind from the largest calculation of every supply object and reports the
    /// failing ones against the object, here the long-term cable current against the device setting (Ir may equal it)
    /// and against the load current with its safety factor (it must stay below).
    /// </summary>
    public sealed class CableChecksTests
    {
        [Fact]
        public void The_cable_group_reports_a_setting_above_the_cables_current_and_a_load_above_it_against_the_feeder()
        {
            var board = new Mock<IAcadNode>();
            board.SetupGet(b => b.TitleName).Returns("ЩР1");
            var fider = new Mock<IElSupplyObject>();
            fider.As<IAcadNode>();
            fider.SetupGet(f => f.TitleName).Returns("Гр.1");
            fider.SetupGet(f => f.MainOwner).Returns(() => fider.Object);
            fider.SetupGet(f => f.ParentObject).Returns(board.Object);
            var data = new PcData(fider.Object, default(SpBuildingT11), BuildingTypeEnum.DEFAULT, 1, PowerCalculationMode.Normal,
                PowerCalculationSeason.Winter, ElPowerCalculator.CalcMode.EMERGENCY);
            data.CheckContainer.Children.Add(new ElWireAprILongCheck { Iinst = 25, ILong = 21 });
            var cable = new ElCalcCheckContainer();
            cable.Children.Add(new ElWireAprILongCheck { Iinst = 21, ILong = 21 });
            cable.Children.Add(new ElWireIlongCheck { Icalc = 18, Ksafe = 1.2, ILong = 21 });
            data.CheckContainer.Children.Add(cable);
            fider.Setup(f => f.GetPowerCalculations(ElPowerCalculator.CalcMode.EMERGENCY)).Returns(new EtPowerCalcItem[] { data });
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Empty };
            net.Setup(n => n.GetNodes<IElSupplyObject>()).Returns(new[] { fider.Object });

            var group = new ElCableChecks(net.Object);
            group.DoCheck();

            var setting = group.GetChildren<CaeBaseCheck>().OfType<ElCheckGeneric<ElWireAprILongCheck>>().Single();
            Assert.Equal(1, setting.CountErrorObject);
            Assert.Equal(1, setting.CountSuccObject);
            var error = Assert.Single(setting.ErrorList);
            Assert.EndsWith(", Гр.1", error.ErrorMsg);
            Assert.Same(board.Object, Assert.Single(error.ErrorObject));
            var load = group.GetChildren<CaeBaseCheck>().OfType<ElCheckGeneric<ElWireIlongCheck>>().Single();
            Assert.Equal(1, load.CountErrorObject);
            Assert.Equal(0, load.CountSuccObject);
        }
    }
}
