/*
 * Turns power calculation results into a colored table of RTM report rows, shows the table in a
 * dialog, and then exports the rows to CAD, Excel or Word, whichever the user picks. ShowRtmReport
 * checks that a design-load RTM entry exists. GetRtmReport then flattens every calculation into
 * RtmViewRecord rows: headers, grouped consumer rows and subtotals, then totals. GenerateReport
 * shows those rows and routes them to one of three export methods according to the form's GenMode.
 * For CAD export the rows are kept in the public RtmDataList property before a form is closed and
 * a command string is sent to the CAD command line.
 */
using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.DocumentReport;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Electrica.GUI;
using Prisarix.Electrica.Localization;
using Prisarix.Electrica.Module.SpViewReport;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.CaeFider.Calculation.Power;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using static Prisarix.OS;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.ReportGenerator.Data;
using Prisarix.ReportGenerator.Documents;
using Prisarix.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prisarix.ModuleBase;

namespace Prisarix.Electrica
{
    /// <summary>
    /// A component registered under IElRtmViewService. Its only public entry point for building a
    /// report is ShowRtmReport; RtmDataList and ParentForm hold state shared with the CAD export
    /// path.
    /// </summary>
    [Component]
    public sealed class ElRtmViewService : CwComponent, IElRtmViewService
    {
        /// <summary>
        /// Injected dependencies, each checked for null in the constructor and never reassigned
        /// afterwards.
        /// </summary>
        private readonly ObjectLib.WireCommon.EtModel.IEtModelService _etModelService;
        private readonly Acad.Interop.NativeComponent.IAcadCmdService _acadCmdService;
        private readonly Platform.FormExtension.IDialogStack _dialogStack;
        private readonly IDocumentGenerator _generator;
        private readonly ICaeDocDataProvider _caeDocDataProvider;
        private readonly IReportStampInfoProvider _reportStampInfoProvider;

        public ElRtmViewService(ObjectLib.WireCommon.EtModel.IEtModelService etModelService, Acad.Interop.NativeComponent.IAcadCmdService acadCmdService, Platform.FormExtension.IDialogStack dialogStack,
            IDocumentGenerator generator, ICaeDocDataProvider caeDocDataProvider, IReportStampInfoProvider reportStampInfoProvider)
        {
            // Each of the six dependencies is rejected when null, so later methods use the fields
            // without null checks.
            Guard.ThrowIf.Argument.IsNull(reportStampInfoProvider);
            Guard.ThrowIf.Argument.IsNull(caeDocDataProvider);
            Guard.ThrowIf.Argument.IsNull(generator);
            Guard.ThrowIf.Argument.IsNull(acadCmdService);
            Guard.ThrowIf.Argument.IsNull(etModelService);
            Guard.ThrowIf.Argument.IsNull(dialogStack);
            _etModelService = etModelService;
            _acadCmdService = acadCmdService;
            _dialogStack = dialogStack;
            _generator = generator;
            _caeDocDataProvider = caeDocDataProvider;
            _reportStampInfoProvider = reportStampInfoProvider;
        }

        /// <summary>
        /// Throws when the list itself is null, and returns silently when no entry uses DesignLoad
        /// mode or the first such entry is not RTM data. That entry only gates the report and
        /// supplies the feeder for the Word stamp; every entry in the list is still reported.
        /// </summary>
        public void ShowRtmReport(IReadOnlyList<Calc.PcData> orderedCalculationData)
        {
            Guard.ThrowIf.Argument.IsNull(orderedCalculationData);
            var rootData = orderedCalculationData.
                FirstOrDefault(d => d.PowerCalculationMode == PowerCalculationMode.DesignLoad);
            if (rootData == null) return;
            if (!rootData.IsRtmData) return;
            // Becomes null when the design-load calculation object is not an ElFider;
            // GenerateWordReport then passes null to the stamp provider.
            var mainFider = rootData.CalcObject as ElFider;
            GenerateReport(GetRtmReport(orderedCalculationData), mainFider);
        }

        private List<RtmViewRecord> GetRtmReport(IReadOnlyList<Calc.PcData> orderedCalculationData)
        {
            // May replace the list with season-merged data, using GetConsumersData to reach each
            // entry's consumers; hasUnited then changes how the mode titles read.
            orderedCalculationData = ElLoadsViewHelper.UniteBySeasonIfNeed(orderedCalculationData, GetConsumersData, out var hasUnited);
            var records = new List<RtmViewRecord>();
            foreach (var data in orderedCalculationData)
            {
                // Each calculation starts with a magenta title row built from its mode and season,
                // followed by its own rows.
                records.Add(new RtmViewRecord
                {
                    Name = ElLoadsViewHelper.GetCalculationModeTitle(data.PowerCalculationMode, data.PowerCalculationSeason, hasUnited),
                    RecordColor = CwColors.Magenta,
                    IsEmptyLine = true
                });
                // Copies each entry's own mode into ReportCalculationMode before its rows are
                // built, so this method changes the items it was given.
                data.ReportCalculationMode = data.PowerCalculationMode;
                records.AddRange(GetRtmReport(data));
            }
            // The closing summary is taken from the single entry that GetMaxData selects, not from
            // a sum over all entries.
            var maxData = orderedCalculationData.GetMaxData();
            records.AddRange(ElLoadsViewHelper.GetCalcTotalSummary<RtmViewRecord>(
                maxData,
                maxData.PowerCalculationMode,
                maxData.PowerCalculationSeason,
                hasUnited));
            return records;
        }

        /// <summary>
        /// Joins full and brief RTM equipment into one list, skipping a null list and null items
        /// within either list.
        /// </summary>
        private IEnumerable<ElConsumerData> GetConsumersData(Calc.PcData data)
        {
            var consumers = new List<ElConsumerData>();
            if (data.RtmData.RtmEquipment != null) consumers.AddRange(data.RtmData.RtmEquipment.WhereNotNull());
            if (data.RtmData.RtmBriefEquipment != null) consumers.AddRange(data.RtmData.RtmBriefEquipment.WhereNotNull());
            return consumers;
        }

        /// <summary>
        /// Returns no rows when RootResult is not a PcData. Otherwise the order is: feeder label,
        /// installed power, direct-calculation header, an optional grouped table with its total,
        /// lighting, sockets, power load, the substation input total, and the calculation summary.
        /// </summary>
        private List<RtmViewRecord> GetRtmReport(Calc.PcData data)
        {
            var records = new List<RtmViewRecord>();

            var rtmData = data.RtmData;
            if (!(rtmData.RootResult is Calc.PcData rootData))
            {
                return records;
            }

            records.Add(new RtmViewRecord()
            {
                Name = ElLoadsViewHelper.CalcObjectLabel(data.CalcObject as ElFider),
                RecordColor = CwColors.Chocolate,
                IsEmptyLine = true
            });

            // Installed power is rounded to two decimals before formatting, so 12.3456 is shown as
            // 12.35.
            records.Add(new RtmViewRecord()
            {
                Name = String.Format(WireCommonLocalizationDictionary.УстановленнаяМощность_Pуст_0.GetLocalizedString(), DoubleParser.ToString(Math.Round(rootData.Pinst, 2), null)),
                RecordColor = CwColors.Chocolate,
                IsEmptyLine = true
            });

            records.Add(new RtmViewRecord()
            {
                Name = ElectricaCoreLocalizationDictionary.ПрямойРасчет.GetLocalizedString(), RecordColor = CwColors.Green,
                IsEmptyLine = true
            });

            // Full and brief equipment are grouped separately and then joined into one table, with
            // consumer names appended to each row. The table is built in every case but is added
            // only when the condition below holds.
            var groupTable = new List<RtmViewRecord>();
            var groupedFullConsumers = ElConsumerGroupService.GroupConsumers(rtmData.RtmEquipment, rtmData.PowerCalculationMode);
            foreach (var consumerGroup in groupedFullConsumers)
                groupTable.Add(FillGroupRecordRtm<RtmViewRecord>(consumerGroup, data.PowerCalculationMode, data.PowerCalculationSeason, true));

            var groupedBriefConsumers = ElConsumerGroupService.GroupConsumers(rtmData.RtmBriefEquipment, rtmData.PowerCalculationMode);
            foreach (var consumerGroup in groupedBriefConsumers)
                groupTable.Add(FillGroupRecordRtm<RtmViewRecord>(consumerGroup, data.PowerCalculationMode, data.PowerCalculationSeason, true));

            if (rtmData.TotalResult != null && rtmData.TotalRecords.Count > 0)
            {
                records.Add(new RtmViewRecord { IsEmptyLine = true });
                records.Add(new RtmViewRecord()
                {
                    Name = WireCommonLocalizationDictionary.ОсвещениеСиловаяНагрузка.GetLocalizedString(),
                    RecordColor = CwColors.Blue,
                    IsEmptyLine = true
                });
                records.AddRange(groupTable);
                // The blue subtotal row copies its values from TotalResult rather than summing the
                // group rows above it.
                var totalResult = new RtmLtViewResult { Name = ElectricaCoreLocalizationDictionary.ИтогоРр_с.GetLocalizedString(), RecordColor = CwColors.Blue };
                totalResult.SetDataFrom(rtmData.TotalResult);
                records.Add(totalResult);
            }
            records.AddRange(GetLightRecords(rtmData));
            records.AddRange(GetPowerRecords(rtmData));

            records.Add(new RtmViewRecord { IsEmptyLine = true });
            // The green input total takes Pcalc, Qcalc, Icalc and CosPhi directly from the root
            // result.
            records.Add(new RtmLtViewResult { RecordColor = CwColors.Green, Name = CaeProjectLocalizationDictionary.ИтогоНаВводеПодстанции.GetLocalizedString(), Pp = rootData.Pcalc, Qp = rootData.Qcalc, Ip = rootData.Icalc, CosPhi = rootData.CosPhi });
            records.AddRange(ElLoadsViewHelper.GetCalcSummary<RtmDisbRecord>(rootData));
            return records;
        }

        /// <summary>
        /// Returns no rows when there is no root PcData or its Supply is hidden. Otherwise it adds
        /// a general lighting block (work and emergency lighting summed together) and a work socket
        /// block, both using the same demand factor.
        /// </summary>
        private static List<RtmViewRecord> GetLightRecords(RtmData rtmData)
        {
            var records = new List<RtmViewRecord>();
            var rootData = rtmData.RootResult as Calc.PcData;
            if (rootData == null || !rootData.Supply.IsVisible) return records;

            double ntpKc = 0;
            // The demand factor comes from the root's Kc when the calculation object is not a
            // feeder. For a feeder it comes from the enclosing ElBoard, or from that board's
            // ElComplexBoard parent when one exists.
            var fider = rootData.CalcObject as ElFider;
            if (fider == null)
                ntpKc = rootData.Kc;
            else
            {
                var board = fider.GetParentOfType(typeof(ElBoard)) as ElBoard;
                var complexBoard = board?.ParentObject as ElComplexBoard;
                if (complexBoard != null || board != null)
                    ntpKc = complexBoard?.NtpKc ?? board.NtpKc;
            }
            // A missing or non-positive factor becomes 1. For example, a feeder with no parent
            // board leaves 0 here, which becomes 1.
            if (ntpKc <= 0) ntpKc = 1;

            records.AddRange(
                FillSgGroup(new List<Calc.SgSubGroup> { rootData.Supply.LightGroup.WorkLight, rootData.Supply.EmergencyGroup.EmergencyLight },
                    ElsLocalizationDictionary.ОсвещениеОБЩ.GetLocalizedString(),
                    ElectricaCoreLocalizationDictionary.ИтогоPр_о_Кp_Рн.GetLocalizedString(),
                    rootData.MaxPhase,
                    rootData.PoleCount,
                    ntpKc));

            records.AddRange(
                FillSgGroup(new List<Calc.SgSubGroup> { rootData.Supply.LightGroup.WorkSocket },
                    Sp130LocalizationDictionary.РозеткиРаб.GetLocalizedString(),
                    ElectricaCoreLocalizationDictionary.ИтогоРр_р_Кp_Рн.GetLocalizedString(),
                    rootData.MaxPhase,
                    rootData.PoleCount,
                    ntpKc));
            return records;
        }

        /// <summary>
        /// Resolves the demand factor exactly as GetLightRecords does, then emits the power load
        /// block only when PowerLoad is visible.
        /// </summary>
        private static List<RtmViewRecord> GetPowerRecords(RtmData rtmData)
        {
            var records = new List<RtmViewRecord>();
            var rootData = rtmData.RootResult as Calc.PcData;
            if (rootData == null || !rootData.Supply.IsVisible) return records;

            double ntpKc = 0;
            var fider = rootData.CalcObject as ElFider;
            if (fider == null)
                ntpKc = rootData.Kc;
            else
            {
                var board = fider.GetParentOfType(typeof(ElBoard)) as ElBoard;
                var complexBoard = board?.ParentObject as ElComplexBoard;
                if (complexBoard != null || board != null)
                    ntpKc = complexBoard?.NtpKc ?? board.NtpKc;
            }
            if (ntpKc <= 0) ntpKc = 1;

            if (rootData.Supply.PowerGroup.PowerLoad.IsVisible)
            {
                records.AddRange(
                    FillSgGroup(new List<Calc.SgSubGroup> { rootData.Supply.PowerGroup.PowerLoad },
                        Sp130LocalizationDictionary.СиловаяНагрузка.GetLocalizedString(),
                        ElectricaCoreLocalizationDictionary.ИтогоРр_c_Кp_Рн.GetLocalizedString(),
                        rootData.MaxPhase,
                        rootData.PoleCount,
                        ntpKc));
            }
            return records;
        }

        /// <summary>
        /// For each subgroup, every GxScope child's consumers are grouped into rows. Installed work
        /// power, Pcalc, Qcalc and working consumer counts are summed into one result row whose Kp
        /// is the given factor. The whole block, total included, is emitted only when at least one
        /// group row exists.
        /// </summary>
        private static List<RtmViewRecord> FillSgGroup(List<Calc.SgSubGroup> subgroups, string groupName, string resultStr,
            ElPhaseEnum maxPhase, ObjectLib.WireCommon.Db.DbFider.PhaseCountEnum poleCount, double kc)
        {
            var records = new List<RtmViewRecord>();
            var groupRecords = new List<RtmViewRecord>();
            var result = new RtmLtViewResult { Name = resultStr, RecordColor = CwColors.Blue };
            foreach (var subgroup in subgroups)
            {
                int count = 0;
                foreach (var gxScope in subgroup.Children.OfType<Calc.GxScope>())
                {
                    var consumerGroups = ElConsumerGroupService.GroupConsumers(gxScope.Children, gxScope.PowerCalculationMode);
                    foreach (var consumerGroup in consumerGroups)
                        groupRecords.Add(FillGroupRecordRtm<RtmLtViewRecord>(consumerGroup, subgroup.PowerCalculationMode, subgroup.PowerCalculationSeason));
                    count += gxScope.ConsumerCountWork;
                }

                result.Pn += subgroup.Pinst_work;
                result.Pp += subgroup.Pcalc;
                result.Qp += subgroup.Qcalc;
                result.Count += count;
            }
            // Current is computed from the summed Sp and the pole count.
            result.Ip = ElPowerCalculator.CalculateCurrent(result.Sp, poleCount, 0);
            // Power factor is Pp over Sp, for example 8 over 10 gives 0.8; a zero Sp gives 1
            // instead of dividing by zero.
            result.CosPhi = result.Sp > 0 ? result.Pp / result.Sp : 1;
            result.Kp = kc;
            if (groupRecords.Count > 0)
            {
                records.Add(new RtmViewRecord { IsEmptyLine = true });
                records.Add(new RtmViewRecord { Name = groupName, RecordColor = CwColors.Blue, IsEmptyLine = true });
                records.AddRange(groupRecords);
                records.Add(result);
            }
            return records;
        }

        /// <summary>
        /// Adds a blank row and a blue header named after each GxScope's GxlGroup, then that
        /// scope's grouped rows and total via the overload below.
        /// </summary>
        private static List<RtmViewRecord> FillGxScope(Calc.SgSubGroup subgroup, ElPhaseEnum maxPhase, ObjectLib.WireCommon.Db.DbFider.PhaseCountEnum poleCount)
        {
            var records = new List<RtmViewRecord>();
            foreach (var scope in subgroup.Children.OfType<Calc.GxScope>())
            {
                records.Add(new RtmViewRecord { IsEmptyLine = true });
                records.Add(new RtmViewRecord { Name = scope.GxlGroup.Name, IsEmptyLine = true, RecordColor = CwColors.Blue });
                FillGxScope(scope, records, maxPhase, poleCount);
            }
            return records;
        }

        /// <summary>
        /// Appends one row per consumer group, then a blue total row filled from the scope's own
        /// sums, with current computed from its Sp and the pole count.
        /// </summary>
        private static void FillGxScope(Calc.GxScope scope, List<RtmViewRecord> records, ElPhaseEnum maxPhase, ObjectLib.WireCommon.Db.DbFider.PhaseCountEnum poleCount)
        {
            var consumerGroups = ElConsumerGroupService.GroupConsumers(scope.Children, scope.PowerCalculationMode);
            foreach (var consumerGroup in consumerGroups)
                records.Add(FillGroupRecordRtm<RtmLtViewRecord>(consumerGroup, scope.PowerCalculationMode, scope.PowerCalculationSeason));

            var result = new RtmLtViewResult
            {
                Name = CaeProjectLocalizationDictionary.ИтогоНаВводеПодстанции.GetLocalizedString(),
                RecordColor = CwColors.Blue,
                Pn = scope.Pinst_work,
                Pp = scope.Pcalc,
                Qp = scope.Qcalc,
                Count = scope.ConsumerCountWork,
                CosPhi = scope.CosPhi,
            };
            result.Ip = ElPowerCalculator.CalculateCurrent(result.Sp, poleCount, 0);
            records.Add(result);
        }

        /// <summary>
        /// Builds one consumer-group row of any RtmViewRecord subtype. An empty group name falls
        /// back to the localized PlatformLocalizationDictionary.Номер entry. IsUsed is the inverse
        /// of GetIsNotUseInCalculation for the given mode and season.
        /// </summary>
        private static TRecord FillGroupRecordRtm<TRecord>(ElConsumerGroup group, PowerCalculationMode powerCalculationMode, PowerCalculationSeason season, bool showConsumerNames = false)
            where TRecord : RtmViewRecord, new()
        {
            var record = new TRecord
            {
                Name = String.IsNullOrEmpty(group.Name) ? LocalizationManager.Localize(PlatformLocalizationDictionary.Номер) : group.Name,
                Phase = group.Phase,
                Ps = group.Pnom,
                Count = group.Count,
                CosPhi = group.CosPhi,
                Qnom = group.Qnom,
                Ki = group.Ki,
                IsUsed = !@group.GetIsNotUseInCalculation(powerCalculationMode, season)
            };
            // Derived columns: with Ps 5, Count 3 and Ki 0.4, this gives Pn 15, KiPn 6 and NPs2 75
            // (3·5·5). KiPnTg multiplies KiPn by the record's TgPhi.
            record.Pn = record.Ps * record.Count;
            record.KiPn = record.Ki * record.Pn;
            record.KiPnTg = record.KiPn * record.TgPhi;
            record.NPs2 = record.Count * record.Ps * record.Ps;

            // Consumer names follow the name after a space, and only when the caller asks for
            // them.
            if (showConsumerNames)
            {
                var namesPhrase = group.ConsumersNames;
                if (!string.IsNullOrWhiteSpace(namesPhrase))
                {
                    record.Name = record.Name + " " + namesPhrase;
                }
            }

            // A usage phrase that is not blank is always added on a new line, in parentheses.
            var usedPhrase = group.UseInCalculationsPhrase;
            if (!string.IsNullOrWhiteSpace(usedPhrase))
            {
                record.Name = record.Name + "\r\n" + "(" + usedPhrase + ")";
            }

            return record;
        }

        /// <summary>
        /// The view form is disposed when the method ends. Export happens only when the dialog
        /// returns OK, and a GenMode other than the three handled values throws.
        /// </summary>
        private void GenerateReport(List<RtmViewRecord> rtmViewRecords, ElFider fider)
        {
            using var calcViewForm = new CalcResultViewForm
            {
                HasAcadGenButton = true,
                HasWordGenButton = true,
                Text = ElectricaCoreLocalizationDictionary.Отчет_ФормаФ636_92_.GetLocalizedString(),
            };
            // Excel and Word exports share this localized default file name; CAD export does not
            // use it.
            var defaultFileName = ElectricaCalcLocalizationDictionary.Расчет.GetLocalizedString();
            calcViewForm.SetRecords(rtmViewRecords);
            if (calcViewForm.ShowDialogOnOwner(_dialogStack) == System.Windows.Forms.DialogResult.OK)
            {
                switch(calcViewForm.GenMode)
                {
                    case CalcResultViewForm.GenType.Cad:
                        GenerateAcadReport(rtmViewRecords);
                        break;
                    case CalcResultViewForm.GenType.Excel:
                        GenerateExcelReport(rtmViewRecords, defaultFileName);
                        break;
                    case CalcResultViewForm.GenType.Word:
                        GenerateWordReport(rtmViewRecords, fider, defaultFileName);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Writes the rows through the document generator using the A3 RTM .dotx template in the
        /// installation's Report\Rtm folder. The open-after-creation and location-selection
        /// settings are read from CaeDocumentGenerator.
        /// </summary>
        private void GenerateWordReport<TRecord>(List<TRecord> rtmRecords, ElFider fider, string defaultFileName)
        {
            const string ext = ".dotx";
            var templateDir = Directories.ProgramInstallation.Combine(@"Report\Rtm\A3(420x297)-RTM" + ext);
            var writeData = new AcadWordWriteData
            {
                TemplatePath = templateDir,
                FileName = defaultFileName,
                IsOpenDocumentAfterCreation = CaeDocumentGenerator.IsOpenDocumentAfterCreation,
                IsUserLocationSelect = CaeDocumentGenerator.IsUserLocationSelect
            };
            // The data source passed to Write is resolved from the platform and given the resolved
            // stamp provider. The injected _caeDocDataProvider is then given a feeder-specific
            // stamp provider, which may wrap a null feeder.
            var docSource = CwPlatform.ResolveNotNull<ICaeDocDataProvider>();
            docSource.Document = CwPlatform.ResolveNotNull<IReportStampInfoProvider>();
            _caeDocDataProvider.Document = new Electrica.Module.SpViewReport.LoadReportStampInfoProvider(_reportStampInfoProvider, fider);
            _generator.Write(typeof(TRecord), rtmRecords, writeData, docSource);
        }

        /// <summary>
        /// Builds an Excel table whose columns are driven by TRecord and writes it under the given
        /// default name.
        /// </summary>
        private static void GenerateExcelReport<TRecord>(List<TRecord> rtmRecords, string defaultFileName)
        {
            var docExcel = new CaeTableGenerator(typeof(TRecord), rtmRecords, true);
            docExcel.GenerateDocument(defaultFileName);
        }

        /// <summary>
        /// Holds the rows most recently sent to CAD; only GenerateAcadReport sets it.
        /// </summary>
        public List<RtmViewRecord> RtmDataList { get; private set; }

        /// <summary>
        /// Stores the rows first, then closes ParentForm when one is set and otherwise the model
        /// form. Last, it sends the command name with a trailing newline so the CAD command line
        /// runs it.
        /// </summary>
        private void GenerateAcadReport(List<RtmViewRecord> rtmDataList)
        {
            RtmDataList = rtmDataList;
            if (ParentForm != null)
                ParentForm.Close();
            else
                _etModelService.CloseEtModelForm();
            _acadCmdService.SendStringToExecute("CW_GEN_RTM_REPORT\n");
        }
        /// <summary>
        /// Optional form set from outside; when it is null, CAD export closes the model form
        /// instead.
        /// </summary>
        [CanBeNull]
        public System.Windows.Forms.Form ParentForm { get; set; }
    }
}
