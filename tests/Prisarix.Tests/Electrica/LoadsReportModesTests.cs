using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Electrica;
using Prisarix.Electrica.Calc;
using Prisarix.Electrica.Localization;
using Prisarix.Et;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.SCS;
using Prisarix.SP130;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The power report and the RTM view over a feeder's results (ElPowerReportViewService and ElRtmViewService build their
    /// rows through ElLoadsViewHelper): the four results the power calculator makes (normal and emergency mode, winter and
    /// summer) are the report's direct and forced ones; when every consumer's equipment works all year the seasons are
    /// merged, keeping the first normal and the first emergency result, titled by their mode alone; a seasonal consumer
    /// keeps all four, titled with their season, and a load working in one season only counts in that season's results. A
    /// feeder with section data offers both reports in its menu (ElFiderEtMenuProvider), each entry opening the mode it names.
    /// </summary>
    public sealed class LoadsReportModesTests
    {
        [Fact]
        public void A_feeders_results_are_the_reports_direct_and_forced_ones_and_merge_their_seasons_when_all_work_all_year()
        {
            var fider = new Mock<IElSupplyObject>();
            PcData Data(PowerCalculationMode mode, PowerCalculationSeason season) => new PcData(fider.Object, default(SpBuildingT11),
                BuildingTypeEnum.DEFAULT, 1, mode, season, ElPowerCalculator.CalcMode.NORMAL);
            PcData normalSummer = Data(PowerCalculationMode.Normal, PowerCalculationSeason.Summer),
                normalWinter = Data(PowerCalculationMode.Normal, PowerCalculationSeason.Winter),
                emergencySummer = Data(PowerCalculationMode.TechEmergency, PowerCalculationSeason.Summer),
                emergencyWinter = Data(PowerCalculationMode.TechEmergency, PowerCalculationSeason.Winter);
            var items = new PowerCalculationItems(normalSummer, normalWinter, emergencySummer, emergencyWinter);

            // The report's order: direct winter, forced winter, direct summer, forced summer.
            var ordered = new[]
            {
                items.GetPowerCalculation(PowerCalculationMode.Direct, PowerCalculationSeason.Winter),
                items.GetPowerCalculation(PowerCalculationMode.Forced, PowerCalculationSeason.Winter),
                items.GetPowerCalculation(PowerCalculationMode.Direct, PowerCalculationSeason.Summer),
                items.GetPowerCalculation(PowerCalculationMode.Forced, PowerCalculationSeason.Summer),
            }.Cast<PcData>().ToList();
            Assert.Equal(new[] { normalWinter, emergencyWinter, normalSummer, emergencySummer }, ordered);

            var allYear = new[] { Consumer(WorkSeasonality.AllYear), Consumer(WorkSeasonality.AllYear) };
            var united = ElLoadsViewHelper.UniteBySeasonIfNeed(ordered, _ => allYear, out bool split);
            Assert.False(split);
            Assert.Equal(new[] { normalWinter, emergencyWinter }, united);
            Assert.Equal(string.Format(ElectricaCoreLocalizationDictionary.НормальныйТехнологическийРежим.GetLocalizedString(), string.Empty),
                ElLoadsViewHelper.GetCalculationModeTitle(united[0].PowerCalculationMode, united[0].PowerCalculationSeason, split));

            var oneInWinter = new[] { Consumer(WorkSeasonality.AllYear), Consumer(WorkSeasonality.Winter) };
            Assert.Same(ordered, ElLoadsViewHelper.UniteBySeasonIfNeed(ordered, _ => oneInWinter, out split));
            Assert.True(split);
            Assert.Equal(string.Format(ElectricaCoreLocalizationDictionary.РежимТехнологическойАварии.GetLocalizedString(),
                    " (" + ElectricaCoreLocalizationDictionary.Summer.GetLocalizedString() + ")"),
                ElLoadsViewHelper.GetCalculationModeTitle(emergencySummer.PowerCalculationMode, emergencySummer.PowerCalculationSeason, split));
        }

        [Fact]
        public void A_feeder_with_section_data_opens_the_normal_report_from_its_normal_entry_and_the_emergency_one_from_its_emergency_entry()
        {
            var fider = new ElFider(new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock }.Object, Mock.Of<IFiderFillingService>(),
                Mock.Of<IDbElFiderCraetor>(), Mock.Of<IElEarthingService>(), Mock.Of<IShellBusBuilder>(), Mock.Of<IGxlSetter>(), Mock.Of<IDialogStack>());
            var items = new PowerCalculationItems(null, null, null, null);
            ((IPowerCalcObject)fider).SetCalculationData(items);
            ((IPowerCalcObject)fider).SetSectionCalculationData(items);
            var service = new Mock<IElFiderService>();

            var menu = new ElFiderEtMenuProvider(fider, service.Object).GetMenuItems();

            menu.Single(item => item.AutomationId == "_powerCalcResultNormal").ClickDelegate(null);
            service.Verify(s => s.ShowPwReport(fider, ElPowerCalculator.CalcMode.Normal), Times.Once);
            menu.Single(item => item.AutomationId == "_powerCalcResultEmergency").ClickDelegate(null);
            service.Verify(s => s.ShowPwReport(fider, ElPowerCalculator.CalcMode.Emergency), Times.Once);
        }

        [Fact]
        public void A_load_working_in_winter_only_counts_in_the_winter_calculation_only()
        {
            var winter = Consumer(WorkSeasonality.Winter);
            Assert.False(winter.GetIsNotUseInCalculation(PowerCalculationMode.Normal, PowerCalculationSeason.Winter));
            Assert.True(winter.GetIsNotUseInCalculation(PowerCalculationMode.Normal, PowerCalculationSeason.Summer));
        }

        private static ElConsumerData Consumer(WorkSeasonality seasonality) =>
            new ElConsumerData(Mock.Of<IGxlSetter>(), new ElConsumerDataContainer())
            {
                TechEquip = new TechnicalEquip(Mock.Of<IGxlSetter>(), Mock.Of<IDatabaseProxyComponent>()) { WorkSeasonality = seasonality },
            };
    }
}
