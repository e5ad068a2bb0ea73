/*
 * Builds and shows the group-board table for one board. The board's fider structure from the shell
 * bus builder becomes one row per input or output ElFider. The rows are padded to at least three,
 * and the BoardType cells of the first three carry the board header. The table is shown in a
 * CalcResultViewForm, and on confirmation the same rows are exported to Excel or to a Word
 * template, depending on the chosen mode. The Get helpers turn each calculated value into a
 * string, so every table cell is text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Prisarix.Data;
using Prisarix.DocumentReport;
using Prisarix.Electrica.GUI;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.ReportGenerator.Data;
using Prisarix.ReportGenerator.Documents;
using Prisarix.Utils;
using Prisarix.Common.Guard;

using Prisarix.CAE;
using Prisarix.Electrica.Localization;
using Prisarix.CAE.Project;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using static Prisarix.OS;
using Prisarix.Extensions;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.Electrica
{
    [Component]
    public class ElGroupBoardTableViewService : IElGroupBoardTableViewService
    {
        private readonly IShellBusBuilder _shellBusBuilder;
        private readonly IDialogStack _dialogStack;
        private readonly IDocumentGenerator _documentGenerator;

        public ElGroupBoardTableViewService(IShellBusBuilder shellBusBuilder,
                                            IDialogStack dialogStack,
                                            IDocumentGenerator documentGenerator)
        {
            // Each dependency is checked before any is stored, so a null argument throws and no
            // half-built instance is left behind.
            Guard.ThrowIf.Argument.IsNull(documentGenerator, nameof(documentGenerator));
            Guard.ThrowIf.Argument.IsNull(shellBusBuilder, nameof(shellBusBuilder));
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));

            _shellBusBuilder = shellBusBuilder;
            _dialogStack = dialogStack;
            _documentGenerator = documentGenerator;
        }

        public void ShowGroupBoardTable(ElBoard board)
        {
            // Rows follow the fider order: an input fider gives a reduced row, an output fider
            // gives a full row, and a bus or any other type adds nothing.
            List<GrBoardTableRecord> data = new();
            IEnumerable<CaeFider> myFiders = _shellBusBuilder.GetShellFidersStructure(board);
            ElFider? input = null;
            foreach (var fider in myFiders.OfType<ElFider>())
            {
                GrBoardTableRecord? rec = null;
                if (fider.FiderType == DbFider.FiderTypeEnum.INPUT_FIDER)
                {
                    // If a board has several input fiders, the last one seen supplies the summary
                    // written into the third row below.
                    input = fider;
                    rec = GenerateRecForInputFider(fider);
                }
                else if (fider.FiderType == DbFider.FiderTypeEnum.OUTPUT_FIDER)
                {
                    rec = GenerateRecord(fider);
                }
                else if (fider.FiderType == DbFider.FiderTypeEnum.Bus)
                { }
                if (rec is not null)
                {
                    data.Add(rec);
                }
            }
            // The following lines index rows 0 to 2 directly, so blank records are appended until
            // three exist; for example, a board with a single output fider gets two empty rows
            // after it.
            while (data.Count < 3)
            {
                GrBoardTableRecord rec = new GrBoardTableRecord();
                data.Add(rec);
            }
            // The BoardType of the first three rows is set whether or not they are real fider
            // rows: the board title, then its database name, then installed power, calculated
            // power and calculated current of the input joined by slashes.
            data[0].BoardType = board.TitleName;
            string boardDb = board.Db.DbName;
            data[1].BoardType = boardDb;
            // Without an input fider, the third row's BoardType is left untouched.
            if (input != null)
            {
                data[2].BoardType = GetPower(input) + "/" + GetCalcPower(input) + "/" + GetICalc(input);
            }
            using CalcResultViewForm dlg = new CalcResultViewForm();
            dlg.Text = Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.ГрупповойЩит.GetLocalizedString();
            dlg.SetRecords(data);
            dlg.HasWordGenButton = true;
            // Export happens only after OK, and the dialog title doubles as the default file name
            // for both report kinds; choosing Cad does nothing here.
            if (dlg.ShowDialogOnOwner(_dialogStack) == DialogResult.OK)
            {
                switch (dlg.GenMode)
                {
                    case CalcResultViewForm.GenType.Cad:
                        break;
                    case CalcResultViewForm.GenType.Excel:
                        GenerateExcelReport(typeof(GrBoardTableRecord), data, dlg.Text);
                        break;
                    case CalcResultViewForm.GenType.Word:
                        GenerateWordReport(data, dlg.Text);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Input rows leave the group number, cable and short-circuit cells empty and use a fixed
        /// localized collector name instead of the fider's own.
        /// </summary>
        private GrBoardTableRecord GenerateRecForInputFider(ElFider fider)
        {
            return new GrBoardTableRecord()
            {
                GroupNumber = string.Empty,
                AutomatType = GetAutomatType(fider),
                CircuitBreakerCurrent = GetCircuitBreakerCurrent(fider),
                CableMark = string.Empty,
                CableSection = string.Empty,
                Power = GetPower(fider),
                Icalc = GetICalc(fider),
                IKz = string.Empty,
                CurrentCollectorName = WireCommonLocalizationDictionary.ВводнойШРУ.GetLocalizedString()
            };
        }

        /// <summary>
        /// The Word output is built from a .dotx template under the program installation directory;
        /// the open-after-creation and location-choice flags come from CaeDocumentGenerator's
        /// static settings.
        /// </summary>
        private void GenerateWordReport(List<GrBoardTableRecord> records, string defaultFileName = null)
        {
            string fileExtension = ".dotx";
            string templatePath = PathCombiner.Combine(CaeAddin.Studio.Directories.ProgramInstallation, "Report\\GroupBoxTable\\A4(297x210)" + fileExtension);
            var tableData = new AcadWordWriteData()
            {
                TemplatePath = templatePath,
                FileName = defaultFileName,
                IsOpenDocumentAfterCreation = CaeDocumentGenerator.IsOpenDocumentAfterCreation,
                IsUserLocationSelect = CaeDocumentGenerator.IsUserLocationSelect,
            };
            _documentGenerator.Write(typeof(GrBoardTableRecord), records, tableData);
        }

        /// <summary>
        /// The type argument tells the table generator which record properties to lay out;
        /// ShowGroupBoardTable passes typeof(GrBoardTableRecord).
        /// </summary>
        private void GenerateExcelReport(System.Type type, List<GrBoardTableRecord> records, string defaultFileName = null)
        {
            var tableGen = new CaeTableGenerator(type, records, true);
            tableGen.GenerateDocument(defaultFileName);
        }

        private GrBoardTableRecord GenerateRecord(ElFider fider)
        {
            GrBoardTableRecord rec = new GrBoardTableRecord();
            // The group label is the group number followed by the phase value in parentheses.
            rec.GroupNumber = fider.GroupNumber + " (" + fider.PhaseVal + ")";
            rec.AutomatType = GetAutomatType(fider);
            rec.CurrentCollectorName = ElFider.GetCurrentCollectorName(fider);
            // When the collector name equals this particular Sp130 localized string, the row stops
            // here with only group, switching device and collector filled, and the breaker, cable,
            // power, current and short-circuit cells stay at their defaults.
            if (rec.CurrentCollectorName == ObjectLib.SP130.Localization.Sp130LocalizationDictionary.ОжиданияПодключения.GetLocalizedString()) { return rec; }
            rec.CircuitBreakerCurrent = GetCircuitBreakerCurrent(fider);
            rec.CableMark = fider.RepCableMark;
            rec.CableSection = fider.RepCableSection;
            rec.Power = GetPower(fider);
            rec.Icalc = GetICalc(fider);
            rec.IKz = GetIKz(fider);
            return rec;
        }
        /// <summary>
        /// Values are rounded to two decimals before formatting, so 18.9372 becomes 18.94; power,
        /// calculated power and short-circuit current follow the same rule.
        /// </summary>
        string GetICalc(ElFider fider) => DoubleParser.ToString(Math.Round(fider.CalcResult.Icalc, 2), null);

        /// <summary>
        /// Device names come from each component's Db.DbName, joined with "/" in the order of the
        /// filling combination; for example, AUTOMAT_UZO yields the automat name, a slash, then the
        /// Uzo name. NONE gives "-", XwoKnifeSwitchAutomat adds a "2x" prefix, and any unlisted
        /// filling gives an empty cell.
        /// </summary>
        string GetAutomatType(ElFider fider)
        {
            switch (fider.FiderFilling)
            {
                case ObjectLib.ESN.Db.ElsEnums.ElFiderFillingEnum.NONE:
                    return "-";
                case ObjectLib.ESN.Db.ElsEnums.ElFiderFillingEnum.AUTOMAT:
                    return fider.SafeAutomat.Db.DbName;
                case ObjectLib.ESN.Db.ElsEnums.ElFiderFillingEnum.AUTOMAT_UZO:
                    return fider.SafeAutomat.Db.DbName + "/" + fider.Uzo.Db.DbName;
                case ObjectLib.ESN.Db.ElsEnums.ElFiderFillingEnum.SafeAnomatStarter:
                    return fider.SafeAutomat.Db.DbName + "/" + fider.Starter.Db.DbName;
                case ObjectLib.ESN.Db.ElsEnums.ElFiderFillingEnum.KNIFE:
                    return fider.KnifeSwitch.Db.DbName;
                case ObjectLib.ESN.Db.ElsEnums.ElFiderFillingEnum.KnifeSwitchUzo:
                    return fider.KnifeSwitch.Db.DbName + "/" + fider.Uzo.Db.DbName;
                case ObjectLib.ESN.Db.ElsEnums.ElFiderFillingEnum.KnifeSwitchFuse:
                    return fider.KnifeSwitch.Db.DbName + "/" + fider.SafeFuse.Db.DbName;
                case ObjectLib.ESN.Db.ElsEnums.ElFiderFillingEnum.FUSE:
                    return fider.SafeFuse.Db.DbName;
                case ObjectLib.ESN.Db.ElsEnums.ElFiderFillingEnum.STARTER:
                    return fider.Starter.Db.DbName;
                case ObjectLib.ESN.Db.ElsEnums.ElFiderFillingEnum.FREQUENCY_TRANSFORMER:
                    return fider.FrequenceTransformer.Db.DbName;
                case ObjectLib.ESN.Db.ElsEnums.ElFiderFillingEnum.UZO:
                    return fider.Uzo.Db.DbName;
                case ObjectLib.ESN.Db.ElsEnums.ElFiderFillingEnum.KnifeSwitchStarter:
                    return fider.KnifeSwitch.Db.DbName + "/" + fider.Starter.Db.DbName;
                case ObjectLib.ESN.Db.ElsEnums.ElFiderFillingEnum.KnifeSwitchAutomat:
                    return fider.KnifeSwitch.Db.DbName + "/" + fider.SafeAutomat.Db.DbName;
                case ObjectLib.ESN.Db.ElsEnums.ElFiderFillingEnum.XwoKnifeSwitchAutomat:
                    return "2x" + fider.KnifeSwitch.Db.DbName + "/" + fider.SafeAutomat.Db.DbName;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The breaker current is formatted without rounding, unlike the other numeric cells.
        /// </summary>
        string GetCircuitBreakerCurrent(ElFider fider) => DoubleParser.ToString(fider.InstCurrent, null);

        string GetIKz(CaeFider fider)
        {
            // Uses the Ikz of the Ikz_min_1 short-circuit result; only output rows fill this cell.
            return DoubleParser.ToString(Math.Round(fider.CalcResult.KzResult.Ikz_min_1.Ikz, 2), null);
        }

        string GetPower(CaeFider fider) => DoubleParser.ToString(Math.Round(fider.CalcResult.Pinst, 2), null);

        string GetCalcPower(CaeFider fider) => DoubleParser.ToString(Math.Round(fider.CalcResult.Pcalc, 2), null);
    }
}
