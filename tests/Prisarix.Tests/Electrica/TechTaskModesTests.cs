using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using Moq;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Electrica;
using Prisarix.Electrica.Calc;
using Prisarix.Et;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Platform;
using Prisarix.SP130;
using Prisarix.ReportGenerator.Documents;
using Prisarix.Tests.Scs;
using Xunit;
using PhaseCountEnum = Prisarix.ObjectLib.WireCommon.Db.DbFider.PhaseCountEnum;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The technical task form's calculation of a board (TechnicalTaskForm calculates it winter and summer under its maximum
    /// idle and picking modes through the calculation factory and hands the four results to the power report): a consumer
    /// takes part in those modes as in the normal and the emergency mode (emergency equipment only under picking, equipment
    /// working only normally only under maximum idle), and in RTM projects the report's RTM view finds its root among them
    /// and opens its window. The calculation's supply part asks the platform's container for its tables, so the test sets
    /// the container (as the SCS admissibility test does) and runs in that test's collection, alone.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class TechTaskModesTests
    {
        private static readonly FieldInfo ContainerField =
            typeof(CwPlatform).GetField("_container", BindingFlags.Static | BindingFlags.NonPublic)!;

        [Fact]
        public void The_forms_modes_are_the_normal_and_emergency_ones_and_the_rtm_view_opens_on_their_results()
        {
            var emergency = Consumer(PurposeWorkEnum.EMERGENCY);
            var onlyNormal = Consumer(PurposeWorkEnum.WorkOnlyNormal);
            Assert.True(emergency.GetIsNotUseInCalculation(PowerCalculationMode.MaxIdle, PowerCalculationSeason.Winter));
            Assert.False(emergency.GetIsNotUseInCalculation(PowerCalculationMode.Picking, PowerCalculationSeason.Winter));
            Assert.False(onlyNormal.GetIsNotUseInCalculation(PowerCalculationMode.MaxIdle, PowerCalculationSeason.Summer));
            Assert.True(onlyNormal.GetIsNotUseInCalculation(PowerCalculationMode.Picking, PowerCalculationSeason.Summer));

            // The form's four results in an RTM project (the factory's RTM steps for a board's list without a supply object).
            PcData Calculate(PowerCalculationMode mode, PowerCalculationSeason season)
            {
                var data = new PcData(null, default, BuildingTypeEnum.DEFAULT, 1, mode, season, default(ElPowerCalculator.CalcMode));
                data.InitRtm();
                data.CalculateRtm(PhaseCountEnum.THREE, BusShellTypeEnum.OneInput);
                return data;
            }

            var saved = ContainerField.GetValue(null);
            ContainerField.SetValue(null, new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object);
            try
            {
                var results = new[]
                {
                    Calculate(PowerCalculationMode.MaxIdle, PowerCalculationSeason.Winter), Calculate(PowerCalculationMode.Picking, PowerCalculationSeason.Winter),
                    Calculate(PowerCalculationMode.MaxIdle, PowerCalculationSeason.Summer), Calculate(PowerCalculationMode.Picking, PowerCalculationSeason.Summer),
                };
                Assert.True(results[0].IsRtmData);

                // Once its report is built the view makes its window (whose designer resources this build lacks) and asks the
                // dialog stack for the window's owner: either stops it there. Without a root it returns at once.
                var dialogs = new Mock<IDialogStack>();
                dialogs.Setup(d => d.GetCurrent()).Throws(new WindowOpened());
                var view = new ElRtmViewService(Mock.Of<Prisarix.ObjectLib.WireCommon.EtModel.IEtModelService>(), Mock.Of<IAcadCmdService>(),
                    dialogs.Object, Mock.Of<IDocumentGenerator>(), Mock.Of<ICaeDocDataProvider>(), Mock.Of<IReportStampInfoProvider>());
                var opened = Record.Exception(() => view.ShowRtmReport(results));
                Assert.True(opened is WindowOpened || opened is MissingManifestResourceException, opened?.ToString() ?? "no window");
            }
            finally
            {
                ContainerField.SetValue(null, saved);
            }
        }

        private static ElConsumerData Consumer(PurposeWorkEnum purpose) =>
            new ElConsumerData(Mock.Of<IGxlSetter>(), new ElConsumerDataContainer())
            {
                TechEquip = new TechnicalEquip(Mock.Of<IGxlSetter>(), Mock.Of<IDatabaseProxyComponent>())
                {
                    PurposeWorkMode = purpose, WorkSeasonality = WorkSeasonality.AllYear,
                },
            };

        private sealed class WindowOpened : Exception
        {
        }
    }
}
