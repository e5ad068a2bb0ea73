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
    /// The Electrica project's switching device check group (ElFiderAprGroupChecks, listed by ElProjectChecks), run on a
    /// net whose supply object is not a feeder of the drawing (the group's own recalculation passes it by) and whose
    /// largest calculation holds the device checks of its devices: the minimum one-phase fault current must exceed the
    /// release current times its factor, the residual current device's rating must exceed three times the leakage, and the
    /// start current must stay below the release current, times the sensitivity factor only where that factor is used;
    /// each boundary value fails.
    /// </summary>
    public sealed class SwitchingDeviceChecksTests
    {
        [Fact]
        public void The_switching_device_group_fails_each_device_check_at_its_boundary_and_applies_kmin_only_when_used()
        {
            var fider = new Mock<IElSupplyObject>();
            fider.As<IAcadNode>();
            fider.SetupGet(f => f.TitleName).Returns("Гр.2");
            fider.SetupGet(f => f.MainOwner).Returns(() => fider.Object);
            var data = new PcData(fider.Object, default(SpBuildingT11), BuildingTypeEnum.DEFAULT, 1, PowerCalculationMode.Normal,
                PowerCalculationSeason.Winter, ElPowerCalculator.CalcMode.EMERGENCY);
            var devices = new ElCalcCheckContainer();
            devices.Children.Add(new ElMinKzCheck { СurrentKzOne = 125, UnlinkCurrent = 100, Kmax = 1.25 });
            devices.Children.Add(new ElMinKzCheck { СurrentKzOne = 125.1, UnlinkCurrent = 100, Kmax = 1.25 });
            devices.Children.Add(new ElLeakICheck { DeltaI = 30, LeakI = 10 });
            devices.Children.Add(new ElLeakICheck { DeltaI = 100, LeakI = 10 });
            var ignoredKmin = new ElStartCurrentCheck { StartCurrent = 110, UnlinkCurrent = 100, Kmin = 1.25, UseKmin = false };
            devices.Children.Add(ignoredKmin);
            devices.Children.Add(new ElStartCurrentCheck { StartCurrent = 110, UnlinkCurrent = 100, Kmin = 1.25, UseKmin = true });
            data.CheckContainer.Children.Add(devices);
            fider.Setup(f => f.GetPowerCalculations(ElPowerCalculator.CalcMode.EMERGENCY)).Returns(new EtPowerCalcItem[] { data });
            var net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Empty };
            net.Setup(n => n.GetNodes<IElSupplyObject>()).Returns(new[] { fider.Object });

            var group = new ElFiderAprGroupChecks(net.Object);
            group.DoCheck();

            var checks = group.GetChildren<CaeBaseCheck>().ToList();
            Assert.Equal(9, checks.Count);
            (int errors, int passed) Counts<T>() where T : ElCalcCheck
            {
                var check = checks.OfType<ElCheckGeneric<T>>().Single();
                return (check.CountErrorObject, check.CountSuccObject);
            }

            Assert.Equal((1, 1), Counts<ElMinKzCheck>());
            Assert.Equal((1, 1), Counts<ElLeakICheck>());
            Assert.Equal((1, 1), Counts<ElStartCurrentCheck>());
            var startError = checks.OfType<ElCheckGeneric<ElStartCurrentCheck>>().Single();
            Assert.Same(ignoredKmin, Assert.Single(startError.Children));
            Assert.EndsWith(", Гр.2", Assert.Single(startError.ErrorList).ErrorMsg);
            Assert.Equal(3, group.CountErrorObject);
        }
    }
}
