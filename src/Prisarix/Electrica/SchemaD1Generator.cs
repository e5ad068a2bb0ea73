/*
 * Builds an export schema model for one switchboard shell as an ordered list of columns, each
 * naming a drawing block and carrying text widgets. GenerateSchema first stores the input-fider
 * totals in instance fields via FillSupplyShell. It then walks the shell structure and emits
 * header, panel border, bus open/close, block border and fider columns in order. Output fiders are
 * expanded through their schema net, where GenerateWires, GenerateBox and GenerateConsumer call
 * one another to add consumer and box columns. The Fill* helpers set widget values by key, and
 * several read the shared shell fields, so FillSupplyShell must run first.
 */
using JetBrains.Annotations;
using Prisarix.CAE;
using Prisarix.CAE.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Electrica.Calc;
using Prisarix.Et;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;
using DbWireCanals = Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Класс, генерирующий модель схемы для экспорта на основе внутренней структуры вводно-распределительного устройства
    /// </summary>
    public sealed class SchemaD1Generator
    {
        /// <summary>
        /// Shell-wide values kept as formatted strings and reset by FillSupplyShell at the start of
        /// each GenerateSchema call. FillWidgetsByShellParameters and FillShellWidgets copy them
        /// into header, bus, border and fider columns. They stay empty strings when no input fider
        /// qualifies.
        /// </summary>
        private string _supplyShellName = string.Empty;
        private string _shell_Icalc = string.Empty;
        private string _shell_Ia = string.Empty;
        private string _shell_Ib = string.Empty;
        private string _shell_Ic = string.Empty;
        private string _shell_Pinst = string.Empty;
        private string _shell_Pcalc = string.Empty;
        private string _shell_Qcalc = string.Empty;
        private string _shell_CosPhi = string.Empty;
        /// <summary>
        /// Model under construction. GenerateSchema replaces it on each call and returns it, so
        /// per-call state lives in instance fields and results depend on calls to one instance not
        /// overlapping.
        /// </summary>
        private SchemaModel _schema = new SchemaModel();
        /// <summary>
        /// Services resolved once in the constructor. The net builder and cable marker are called
        /// for every ElFider before its columns are built. The doc data provider supplies the stamp
        /// fields, and the name generator formats consumer names.
        /// </summary>
        private readonly ISchemaNetBuilder _schemaNetBuilderService;
        private readonly IElCableMarkerService _elCableMarkerService;
        private readonly ICaeDocDataProvider _caeDocDataProvider;
        private readonly IConsumerNameGenerator _consumerNameGenerator;

        #region константы

        /// <summary>
        /// Widget names say which level of a column a block is placed in; the consumer, fider, box
        /// and phase levels use these.
        /// </summary>
        private const string ConsumerWidgetName = "CONSUMER";
        private const string FiderWidgetName = "FIDER";
        private const string BoxWidgetName = "CASE";
        private const string PhaseWidgetName = "PHASE";

        /// <summary>
        /// Column block names. GenerateSchema emits them in a fixed order: left header and start
        /// shell first, then for each bus structure either a start/end panel column or start bus,
        /// fider and block border columns and end bus, and finally end shell.
        /// </summary>
        private const string LeftPanelBlockName = "SCHEMA_LEFT_HEADER";
        private const string DocFrameBlockName = "DOC_FRAME";
        private const string FiderConsumerBlockName = "SCHEMA_FIDER_CLM";
        private const string InputConsumerBlockName = "SCHEMA_FIDER_CLM_IN";
        private const string SectionFiderBlockName = "SCHEMA_SEC_FIDER_CLM";
        private const string DefaultConsumerBlockName = "SCHEMA_DEFAULT_CONSUMER";
        private const string SchemaStartShellBlockName = "SCHEMA_START_SHELL";
        private const string SchemaEndShellBlockName = "SCHEMA_END_SHELL";
        private const string SchemaStartPanelBlockName = "SCHEMA_START_PANEL";
        private const string SchemaEndPanelBlockName = "SCHEMA_END_PANEL";
        private const string SchemaStartBlockBlockName = "SCHEMA_START_BLOCK";
        private const string SchemaEndBlockBlockName = "SCHEMA_END_BLOCK";
        private const string SchemaStartBusBlockName = "SCHEMA_START_BUS";
        private const string SchemaEndBusBlockName = "SCHEMA_END_BUS";
        private const string ContactBlockWidgetName = "CB";

        /// <summary>
        /// Contact-block names chosen from the fider's AutomatContactType. Both contact block
        /// levels of a fider column get the same name, and any other contact type throws.
        /// </summary>
        private const string SchemaALCBlockName = "ALC";
        private const string SchemaAACBlockName = "AAC";

        // имена блоков для линий
        private const string LineBlockName = "SCHEMA_LINE";
        /// <summary>
        /// Box line blocks chosen by GetBoxBlockName from the type of the box node's property
        /// object; CaseLineBlockName is the fallback.
        /// </summary>
        private const string AutomatLineBlockName = "SCHEMA_AUTO_LINE";
        private const string FuseLineBlockName = "SCHEMA_FUSE_LINE";
        private const string ContactorLineBlockName = "SCHEMA_CONTACTOR_LINE";
        private const string BreakerLineBlockName = "SCHEMA_BREAKER_LINE";
        private const string FreqTransLineBlockName = "SCHEMA_FREQ_TRANSFORMER_LINE";
        private const string CabinetLineBlockName = "SCHEMA_CABINET_LINE";
        private const string CaseLineBlockName = "SCHEMA_CASE_LINE";

        // имена блоков для наполнения фидера   
        private const string FiderFillingNoneBlockName = "NONE";
        /// <summary>
        /// Filling suffixes returned by GetFiderFilling and appended to IN_FIDER_, OUT_FIDER_,
        /// DIST_FIDER_ or SEC_FIDER_ to form a fider level's OldName. For example, an AUTOMAT
        /// filling whose automat has an UZO gives AUTOU and so IN_FIDER_AUTOU.
        /// </summary>
        private const string FiderFillingAutomatBlockName = "AUTO";
        private const string FiderFillingAutomatWithUzoBlockName = "AUTOU";
        private const string FiderFillingAutomatUzoBlockName = "AUTO_UZO";
        private const string FiderFillingAutomatStarterBlockName = "AUTO_CONTACTOR";
        private const string FiderFillingKnifeBlockName = "BREAKER";
        private const string FiderFillingKnifeUzoBlockName = "BREAKER_UZO";
        private const string FiderFillingKnifeFuzeBlockName = "BREAKER_FUSE";
        private const string FiderFillingFuzeBlockName = "FUSE";
        private const string FiderFillingStarterBlockName = "CONTACTOR";
        private const string FiderFillingFrequencyTransformerBlockName = "FREQ_TRANS";
        private const string FiderFillingUzoBlockName = "UZO";
        private const string FiderFillingKnifeStarterBlockName = "B_CONTACTOR";
        private const string FiderFillingKnifeAutomatBlockName = "B_AUTO";
        private const string FiderFillingKnifeAutomatKnifeBlockName = "B_AUTO_B";

        // чиселка фаз в наполнении фидера (тоже блоками делаем)
        private const string FiderOnePhase = "SCHEMA_ONE_PHASE";
        /// <summary>
        /// Phase block for three-phase fiders. A fider whose phase count is neither ONE nor THREE
        /// gets no phase block name from the generators.
        /// </summary>
        private const string FiderThreePhase = "SCHEMA_THREE_PHASE";

        // поправили на текст, числом бывало выводить косячно
        private const string SchemaBoardPosition = "S_BPOS";

        #endregion

        /// <summary>
        /// All four services are resolved from the platform container at construction, so a
        /// generator has to be created where those services are registered.
        /// </summary>
        public SchemaD1Generator()
        {
            _schemaNetBuilderService = CwPlatform.ResolveNotNull<ISchemaNetBuilder>();
            _elCableMarkerService = CwPlatform.ResolveNotNull<IElCableMarkerService>();
            _caeDocDataProvider = CwPlatform.ResolveNotNull<ICaeDocDataProvider>();
            _consumerNameGenerator = CwPlatform.ResolveNotNull<IConsumerNameGenerator>();
        }

        /// <summary>
        /// Сгенерировать схему
        /// </summary>
        /// <param name="shell">Внутренняя структура вводно-распределительного устройства</param>
        /// <returns></returns>
        public SchemaModel GenerateSchema(IShell shell)
        {
            // Starts a fresh model for this shell and adds the doc frame widgets before any
            // column. The shell must also be an IFidersShell, or the casts below throw
            // InvalidCastException.
            _schema = new SchemaModel
            {
                ShellName = shell.Label,
                DocFrameBlockName = DocFrameBlockName
            };
            _schema.TextWidgets.AddRange(FillDocFrameWidgets((IFidersShell)shell));

            // получить структуру ввр
            var shellStructure = shell.GetShellStructure();

            // The input fiders are read once. They feed the shell totals and decide below whether
            // a bus fider is drawn as a true input.
            var inputFiders = ((IFidersShell)shell).InputFiders;

            // Has to run before any column is generated, because every column copies the shell
            // totals that this call stores in instance fields.
            FillSupplyShell(inputFiders);

            // генерируем стартовую колонку
            _schema.Columns.Add(GenerateLeftHeaderColumn(shell));
            // Left header and start shell columns always open the schema, whatever the structure
            // holds.
            _schema.Columns.Add(GenerateStartShell(shell));
            // curShell tracks which shell the following bus columns belong to. It starts as the
            // root shell and switches at each panel border, so nested panels supply their own Kst,
            // IP name and short-circuit values.
            IShell curShell = shell;
            foreach (ElShellBusStructure structure in shellStructure)
            {
                // A shell border marks a change of panel. It produces only a start or end panel
                // column and is not wrapped in bus columns.
                var elSchemaShellBorder = structure as ElSchemaShellBorder;
                if (elSchemaShellBorder != null)
                {
                    curShell = elSchemaShellBorder.Shell;
                    _schema.Columns.Add(GenerateShellPanelBorder(elSchemaShellBorder));
                    continue;
                }
                // Each bus structure is bracketed by a start bus and an end bus column, with its
                // fiders' columns between them.
                _schema.Columns.Add(GenerateOpenBus(curShell));
                foreach (var busFider in structure.Fiders)
                {
                    // A bus entry without a fider is a block border, giving a start or end block
                    // column according to IsStartBorder.
                    if (busFider.Fider == null)
                    {
                        _schema.Columns.Add(GenerateBlockBorder(busFider, curShell));
                        continue;
                    }

                    // Only ElFider entries produce columns; other fider types on the bus add
                    // nothing.
                    var elFider = busFider.Fider as ElFider;
                    if (elFider != null)
                    {
                        // The group net and the power cable marks for all canal types are
                        // requested for each fider before its columns are built from
                        // FiderSchemaNet.
                        _schemaNetBuilderService.BuildSchemaGroupNet(elFider);
                        _elCableMarkerService.MarkPowerCables(elFider, DbWireCanals.ScsCanalTypeFlaggedEnumExtension.All());

                        // isInput is true only when this fider is among the shell's own input
                        // fiders. An input-type fider fed from a sub-bus gets false and is drawn
                        // with the ordinary fider block.
                        bool isInput = inputFiders.Contains(elFider);
                        var schemaColumns = GenerateFider(busFider, isInput, curShell);

                        _schema.Columns.AddRange(schemaColumns.ToArray());
                    }
                }
                _schema.Columns.Add(GenerateCloseBus(curShell));
            }

            // The end shell column closes the schema and repeats the root shell's identity and
            // totals.
            _schema.Columns.Add(GenerateEndShell(shell));

            return _schema;
        }

        /// <summary>
        /// Points the shared doc data provider at the current project's stamp data, cast to
        /// ElProject. Every custom field pair becomes a text widget keyed by field name, and the
        /// board position widget holding the shell label is appended. The provider keeps this
        /// Document after the call.
        /// </summary>
        private List<SchemaTextWidget> FillDocFrameWidgets(IFidersShell shell)
        {
            _caeDocDataProvider.Document = new SchemaStampInfoProvider(CwPlatform.ResolveNotNull<ICaeApplication>().CurProject.Object as ElProject);
            var textWidgets =
                _caeDocDataProvider.GetCustomFieldValues().Select(
                    pair => new SchemaTextWidget(pair.Key, pair.Value))
                    .ToList();
            textWidgets.Add(new SchemaTextWidget(SchemaBoardPosition, shell.Label));
            return textWidgets;
        }

        /// <summary>
        /// Сгенерировать завершающую колонку
        /// </summary>
        /// <param name="shell">Внутренняя структура вводно-распределительного устройства</param>
        private SchemaD1Column GenerateEndShell(IShell shell)
        {
            // завершающий блок щита
            SchemaD1Column endShell = new SchemaD1Column
            {
                BlockName = SchemaEndShellBlockName
            };

            // Start and end shell columns share FillShellWidgets, so both carry the full shell
            // identity plus the supply and power totals.
            FillShellWidgets(endShell, shell);

            return endShell;
        }

        private SchemaD1Column GenerateLeftHeaderColumn(IShell shell)
        {
            var col = new SchemaD1Column { BlockName = LeftPanelBlockName };
            // The left header gets only the shell-wide calculation parameters, not the shell
            // identity fields.
            FillWidgetsByShellParameters(col, shell);
            return col;
        }

        /// <summary>
        /// Сгенерировать стартовую колонку
        /// </summary>
        /// <param name="shell">Внутренняя структура вводно-распределительного устройства</param>
        private SchemaD1Column GenerateStartShell(IShell shell)
        {
            // стартовый блок щита
            SchemaD1Column startShell = new SchemaD1Column
            {
                BlockName = SchemaStartShellBlockName
            };

            FillShellWidgets(startShell, shell);

            return startShell;
        }

        private SchemaD1Column GenerateBlockBorder(ElShellBusFider busFider, IShell shell)
        {
            // Border column: block model and number when the bus object is an ElBlock with a valid
            // db reference, blank otherwise, plus the parameters of the shell currently being
            // walked.
            var schemaD1Column =
                new SchemaD1Column {BlockName = busFider.IsStartBorder ? SchemaStartBlockBlockName : SchemaEndBlockBlockName};

            FillBlockBorderWidgets(schemaD1Column, busFider);
            FillWidgetsByShellParameters(schemaD1Column, shell);

            return schemaD1Column;
        }

        /// <summary>
        /// Закрыть секцию (по параметрам которые есть в щите)
        /// </summary>
        /// <param name="elSchemaShellBorder"></param>
        private SchemaD1Column GenerateShellPanelBorder(ElSchemaShellBorder elSchemaShellBorder)
        {
            // Uses the border's own shell. GenerateSchema has just switched curShell to that same
            // shell, so the panel column and the following bus columns agree. IsStartShell chooses
            // the start or end panel block.
            var schemaD1Column = new SchemaD1Column
            {
                BlockName = elSchemaShellBorder.IsStartShell ? SchemaStartPanelBlockName : SchemaEndPanelBlockName
            };

            FillPanelBorderWidgets(schemaD1Column, elSchemaShellBorder);

            return schemaD1Column;
        }

        private SchemaD1Column GenerateCloseBus(IShell shell)
        {
            // Bus open and close columns carry only shell-wide parameters: the totals from the
            // instance fields plus the current shell's own Kst, IP name and short-circuit current.
            var schemaD1Column = new SchemaD1Column
            {
                BlockName = SchemaEndBusBlockName
            };

            FillWidgetsByShellParameters(schemaD1Column, shell);

            return schemaD1Column;
        }

        private SchemaD1Column GenerateOpenBus(IShell shell)
        {
            var schemaD1Column = new SchemaD1Column
            {
                BlockName = SchemaStartBusBlockName
            };

            FillWidgetsByShellParameters(schemaD1Column, shell);

            return schemaD1Column;
        }

        /// <summary>
        /// Сгенерировать колонки для фидера
        /// </summary>
        /// <param name="fider">Фидер</param>
        /// <param name="isInput">Признак того что фидер входной</param>
        private List<SchemaD1Column> GenerateFider(ElShellBusFider fider, bool isInput, IShell shell)
        {
            // The Guard throws when the bus entry's fider is not an ElFider, so callers must
            // filter as GenerateSchema does. Input and section fiders give one column each; output
            // fiders give one column per consumer and box in their net. Any other fider type
            // yields an empty list and adds nothing.
            var elFider = fider.Fider as ElFider;
            Guard.ThrowIf.Variable.IsNull(elFider, nameof(elFider));

            switch (fider.Fider.FiderType)
            {
                case DbFider.FiderTypeEnum.INPUT_FIDER:
                    return GenerateInputFider(fider, isInput, shell);
                case DbFider.FiderTypeEnum.OUTPUT_FIDER:
                    return GenerateOutputFider(elFider, shell);
                case DbFider.FiderTypeEnum.SECTION_FIDER:
                    return GenerateSectionFider(elFider, shell);
            }

            return new List<SchemaD1Column>();
        }

        /// <summary>
        /// Заполнить параметры дополнительного оборудования фидера
        /// </summary>
        private static void FillFiderAdditionalEquipment(ElFider elFider, SchemaD1Column fiderColumn)
        {
            // Each helper below works on its own. It sets its level block and widgets only when
            // matching equipment with a catalogue entry exists, and otherwise leaves the column
            // untouched.
            if (elFider == null)
            {
                return;
            }

            FillAmpermeterParams(fiderColumn, elFider);
            FillVoltemetrParams(fiderColumn, elFider);
            FillCountersParams(fiderColumn, elFider);
            FillCurrentTransformerParams(fiderColumn, elFider);
        }

        /// <summary>
        /// Параметры кабелей проходящих через трансформатор тока
        /// </summary>
        private static void FillCurrentTransformerParams(SchemaD1Column fiderColumn, ElFider elFider)
        {
            var transformers = elFider.GetChildren<ElCurrentTransformer>();
            if (transformers.Count == 0)
            {
                return;
            }

            // The main transformer is the first catalogued one not mounted on the neutral, and the
            // neutral one is the first catalogued neutral transformer. At most these two are
            // drawn; any further transformers are ignored.
            var mainTransformer = transformers
                .Where(elTrans => elTrans.Db != null)
                .Where(elTrans => elTrans.MountPlace != MountPlace.Neutral)
                .FirstOrDefault();

            var neutralTransformer = transformers
                .Where(elTrans => elTrans.Db != null)
                .Where(elTrans => elTrans.MountPlace == MountPlace.Neutral)
                .FirstOrDefault();

            // Both write to the same TA_ widgets. When both exist, the neutral one is processed
            // second, so its catalogue values stay in the text widgets while the level blocks set
            // for both remain.
            foreach (ElCurrentTransformer curTransformer in new [] {mainTransformer, neutralTransformer})
            {
                if (curTransformer == null)
                {
                    continue;
                }

                // The mount place picks the block for both the fider level and the column's own
                // level. A mount place outside these four cases sets no block, but the widgets
                // below are still written.
                switch (curTransformer.MountPlace)
                {
                    case MountPlace.L:
                    {
                        fiderColumn.FiderLevel.TaLevel.BlockName = "TA_L";
                        fiderColumn.TaLevel.BlockName = "TA_L";
                        break;
                    }

                    case MountPlace.LL:
                    {
                        fiderColumn.FiderLevel.TaLevel.BlockName = "TA_LL";
                        fiderColumn.TaLevel.BlockName = "TA_LL";
                        break;
                    }

                    case MountPlace.LLL:
                    {
                        fiderColumn.FiderLevel.TaLevel.BlockName = "TA_LLL";
                        fiderColumn.TaLevel.BlockName = "TA_LLL";
                        break;
                    }

                    case MountPlace.Neutral:
                    {
                        fiderColumn.FiderLevel.TaNLevel.BlockName = "TA_N";
                        fiderColumn.TaNLevel.BlockName = "TA_N";
                        break;
                    }
                }

                var db = curTransformer.Db;
                fiderColumn["TA_Grado"].WidgetValue = db.AccuracyClass;
                fiderColumn["TA_In1"].WidgetValue = DoubleParser.ToString(db.DbPrimaryInom);
                fiderColumn["TA_In2"].WidgetValue = DoubleParser.ToString(db.DbInom);
                fiderColumn["TA_Model"].WidgetValue = db.DbName;
                fiderColumn["TA_Series"].WidgetValue = db.DbSeries;
                // The phase widget is a text digit: ONE gives "1" and every other phase count
                // gives "3".
                fiderColumn["TA_Phase"].WidgetValue = db.PhaseCount == DbFider.PhaseCountEnum.ONE ? "1" : "3";
                fiderColumn["TA_Un"].WidgetValue = DoubleParser.ToString(db.DbVoltage);
            }
        }

        /// <summary>
        /// Заполнить элементы для счетчиков
        /// </summary>
        private static void FillCountersParams(SchemaD1Column fiderColumn, ElFider elFider)
        {
            // Counters are split by CounterType into active, reactive and inactive. Each kind
            // fills its own PI, PK or PN level from its first match. The Guard throws on a null
            // child, and counters without a catalogue entry never match.
            var counters = elFider.GetChildren<ElCounter>()
                .FindAll(counter =>
                {
                    Guard.ThrowIf.Variable.IsNull(counter, nameof(counter));
                    var db = counter.Db;
                    if (db != null && db.CounterType == ElCounterType.Active)
                    {
                        return true;
                    }

                    return false;
                });

            if (counters.Count > 0)
            {
                fiderColumn.FiderLevel.PiLevel.BlockName = "PI";
                fiderColumn.PiLevel.BlockName = "PI";

                // Only the first active counter is shown; any further active counters on the fider
                // are not represented.
                var counter = counters[0].Db;
                fiderColumn["PI_Grado"].WidgetValue = counter.AccuracyClass;
                fiderColumn["PI_In"].WidgetValue = DoubleParser.ToString(counter.DbInom);
                fiderColumn["PI_In2"].WidgetValue = DoubleParser.ToString(counter.DbSecondaryInom);
                fiderColumn["PI_Model"].WidgetValue = counter.DbName;
                fiderColumn["PI_Series"].WidgetValue = counter.DbSeries;
                fiderColumn["PI_Un"].WidgetValue = DoubleParser.ToString(counter.DbVoltage);
            }

            var counter1 = elFider.GetChildren<ElCounter>()
                .FindAll(counter =>
                {
                    Guard.ThrowIf.Variable.IsNull(counter, nameof(counter));
                    var db = counter.Db;
                    if (db != null && db.CounterType == ElCounterType.Reactive)
                    {
                        return true;
                    }

                    return false;
                });

            if (counter1.Count > 0)
            {
                fiderColumn.FiderLevel.PkLevel.BlockName = "PK";
                fiderColumn.PkLevel.BlockName = "PK";

                var counter = counter1[0].Db;
                fiderColumn["PK_Grado"].WidgetValue = counter.AccuracyClass;
                fiderColumn["PK_In"].WidgetValue = DoubleParser.ToString(counter.DbInom);
                fiderColumn["PK_In2"].WidgetValue = DoubleParser.ToString(counter.DbSecondaryInom);
                fiderColumn["PK_Model"].WidgetValue = counter.DbName;
                fiderColumn["PK_Series"].WidgetValue = counter.DbSeries;
                fiderColumn["PK_Un"].WidgetValue = DoubleParser.ToString(counter.DbVoltage);
            }

            var counter2 = elFider.GetChildren<ElCounter>()
                .FindAll(counter =>
                {
                    Guard.ThrowIf.Variable.IsNull(counter, nameof(counter));
                    var db = counter.Db;
                    if (db != null && db.CounterType == ElCounterType.Inactive)
                    {
                        return true;
                    }

                    return false;
                });

            if (counter2.Count > 0)
            {
                fiderColumn.FiderLevel.PnLevel.BlockName = "PN";
                fiderColumn.PnLevel.BlockName = "PN";

                var counter = counter2[0].Db;
                fiderColumn["PN_Grado"].WidgetValue = counter.AccuracyClass;
                fiderColumn["PN_In"].WidgetValue = DoubleParser.ToString(counter.DbInom);
                fiderColumn["PN_In2"].WidgetValue = DoubleParser.ToString(counter.DbSecondaryInom);
                fiderColumn["PN_Model"].WidgetValue = counter.DbName;
                fiderColumn["PN_Series"].WidgetValue = counter.DbSeries;
                fiderColumn["PN_Un"].WidgetValue = DoubleParser.ToString(counter.DbVoltage);
            }
        }

        /// <summary>
        /// Заполнить параметры вольтметров для фидера
        /// </summary>
        private static void FillVoltemetrParams(SchemaD1Column fiderColumn, ElFider elFider)
        {
            // Вольтметр
            var voltmeters = elFider.GetChildren<ElVoltmeter>();
            if (voltmeters.Count <= 0)
            {
                return;
            }

            // Uses the first voltmeter that has a catalogue entry. If voltmeters exist but none
            // has one, the method returns without setting the PV block.
            var counter = voltmeters
                .Where(elVoltmeter => elVoltmeter.Db != null)
                .Select(elVoltmeter => elVoltmeter.Db)
                .FirstOrDefault();

            if (counter == null)
            {
                return;
            }

            fiderColumn.FiderLevel.PvLevel.BlockName = "PV";
            fiderColumn.PvLevel.BlockName = "PV";
            fiderColumn["PV_Model"].WidgetValue = counter.DbName;
            fiderColumn["PV_Series"].WidgetValue = counter.DbSeries;
            fiderColumn["PV_Grado"].WidgetValue = counter.AccuracyClass;
            fiderColumn["PV_Phase"].WidgetValue = counter.PhaseCount == DbFider.PhaseCountEnum.ONE ? "1" : "3";
            fiderColumn["PV_Un"].WidgetValue = DoubleParser.ToString(counter.DbVoltage);
        }

        /// <summary>
        /// Заполнить параметры амперметров для фидера
        /// </summary>
        private static void FillAmpermeterParams(SchemaD1Column fiderColumn, ElFider elFider)
        {
            var ammeters = elFider.GetChildren<ElAmperemeter>();
            if (ammeters.Count <= 0)
            {
                return;
            }

            // Selects the first catalogued ammeter, as for voltmeters. PA_In takes its secondary
            // rated current and PA_Imax its upper measure bound.
            var counter = ammeters
                .Where(elAmperemeter => elAmperemeter.Db != null)
                .Select(elAmperemeter => elAmperemeter.Db)
                .FirstOrDefault();

            if (counter == null)
            {
                return;
            }

            fiderColumn.FiderLevel.PaLevel.BlockName = "PA";
            fiderColumn.PaLevel.BlockName = "PA";
            fiderColumn["PA_Grado"].WidgetValue = counter.AccuracyClass;
            fiderColumn["PA_In"].WidgetValue = DoubleParser.ToString(counter.DbSecondaryInom);
            fiderColumn["PA_Imax"].WidgetValue = DoubleParser.ToString(counter.UpperMeasureBound);
            fiderColumn["PA_Model"].WidgetValue = counter.DbName;
            fiderColumn["PA_Series"].WidgetValue = counter.DbSeries;
            fiderColumn["PA_Un"].WidgetValue = DoubleParser.ToString(counter.DbVoltage);
        }

        /// <summary>
        /// Сгенерировать группу колонок для входного фидера щита
        /// </summary>
        /// <param name="fider">Фидер</param>
        /// <param name="isInput">Признак того что фидер - входной, а не подключен к подшине</param>
        private List<SchemaD1Column> GenerateInputFider(ElShellBusFider fider, bool isInput, IShell shell)
        {
            // Always returns a one-element list. The column uses InputConsumerBlockName only for
            // the shell's own inputs; other input-type fiders use FiderConsumerBlockName. OldName
            // comes from the filling, while BlockName is built from the fider type and gadget
            // codes.
            List<SchemaD1Column> columns = new List<SchemaD1Column>();

            SchemaD1Column inputFider = new SchemaD1Column
            {
                BlockName = isInput ? InputConsumerBlockName : FiderConsumerBlockName
            };
            inputFider.FiderLevel.OldName = GetInputFiderBlockName(fider);
            inputFider.FiderLevel.BlockName = GetFiderName(fider.Fider as ElFider);
            inputFider.FiderLevel.WidgetName = FiderWidgetName;
            inputFider.FiderLevel.PhaseLevel.WidgetName = PhaseWidgetName;

            // Phase counts other than ONE and THREE leave the phase block name unset.
            switch (fider.Fider.PhaseCount)
            {
                case DbFider.PhaseCountEnum.ONE:
                    inputFider.FiderLevel.PhaseLevel.BlockName = FiderOnePhase;
                    break;
                case DbFider.PhaseCountEnum.THREE:
                    inputFider.FiderLevel.PhaseLevel.BlockName = FiderThreePhase;
                    break;
            }

            inputFider.FiderLevel.ContactBlockLevel1.WidgetName = $"{ContactBlockWidgetName}1";
            inputFider.FiderLevel.ContactBlockLevel2.WidgetName = $"{ContactBlockWidgetName}2";

            // The contact type must be Alc or Aac. Any other value throws
            // ArgumentOutOfRangeException and ends the whole GenerateSchema call.
            switch (((ElFider)fider.Fider).FiderContactType)
            {
                case AutomatContactType.Alc:
                    inputFider.FiderLevel.ContactBlockLevel1.BlockName = SchemaALCBlockName;
                    inputFider.FiderLevel.ContactBlockLevel2.BlockName = SchemaALCBlockName;
                    break;
                case AutomatContactType.Aac:
                    inputFider.FiderLevel.ContactBlockLevel1.BlockName = SchemaAACBlockName;
                    inputFider.FiderLevel.ContactBlockLevel2.BlockName = SchemaAACBlockName;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Equipment levels are filled first and the common fider widgets next. Only true
            // inputs then get the Fider_Supply widget.
            FillFiderAdditionalEquipment((ElFider)fider.Fider, inputFider);

            columns.Add(inputFider);

            FillFiderWidgets(inputFider, (ElFider)fider.Fider, shell);

            if (isInput)
            {
                FillInputFiderWidgets(inputFider, (ElFider)fider.Fider);
            }

            return columns;
        }

        /// <summary>
        /// Built like an input fider column, but it always uses SectionFiderBlockName and a
        /// SEC_FIDER_ OldName and has no supply widget.
        /// </summary>
        private List<SchemaD1Column> GenerateSectionFider(ElFider fider, IShell shell)
        {
            List<SchemaD1Column> columns = new List<SchemaD1Column>();

            SchemaD1Column sectionFider = new SchemaD1Column
            {
                BlockName = SectionFiderBlockName
            };
            sectionFider.FiderLevel.OldName = GetSectionFiderBlockName(fider);
            sectionFider.FiderLevel.BlockName = GetFiderName(fider);
            sectionFider.FiderLevel.WidgetName = FiderWidgetName;
            sectionFider.FiderLevel.PhaseLevel.WidgetName = PhaseWidgetName;

            switch (fider.PhaseCount)
            {
                case DbFider.PhaseCountEnum.ONE:
                    sectionFider.FiderLevel.PhaseLevel.BlockName = FiderOnePhase;
                    break;
                case DbFider.PhaseCountEnum.THREE:
                    sectionFider.FiderLevel.PhaseLevel.BlockName = FiderThreePhase;
                    break;
            }

            sectionFider.FiderLevel.ContactBlockLevel1.WidgetName = $"{ContactBlockWidgetName}1";
            sectionFider.FiderLevel.ContactBlockLevel2.WidgetName = $"{ContactBlockWidgetName}2";

            switch (fider.FiderContactType)
            {
                case AutomatContactType.Alc:
                    sectionFider.FiderLevel.ContactBlockLevel1.BlockName = SchemaALCBlockName;
                    sectionFider.FiderLevel.ContactBlockLevel2.BlockName = SchemaALCBlockName;
                    break;
                case AutomatContactType.Aac:
                    sectionFider.FiderLevel.ContactBlockLevel1.BlockName = SchemaAACBlockName;
                    sectionFider.FiderLevel.ContactBlockLevel2.BlockName = SchemaAACBlockName;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            FillFiderAdditionalEquipment(fider, sectionFider);

            columns.Add(sectionFider);

            FillFiderWidgets(sectionFider, fider, shell);

            return columns;
        }

        private static string GetSectionFiderBlockName(ElFider fider)
        {
            // Example: a KNIFE_FUSE filling gives "SEC_FIDER_BREAKER_FUSE".
            return $"SEC_FIDER_{GetFiderFilling(fider)}";
        }

        /// <summary>
        /// Сгенерировать группу колонок для исходяшего фидера
        /// </summary>
        /// <param name="fider">Фидер</param>
        private List<SchemaD1Column> GenerateOutputFider(ElFider fider, IShell shell)
        {
            // Builds consumer and box columns from the fider's schema net, then adds the fider
            // data to the first column. For a non-group net, the root wires are expanded
            // recursively. When that yields nothing, an untraced-only net is expanded from its
            // first untraced consumer or summarised in one light column. A final fallback always
            // adds one column, so the list is never empty when it is indexed below.
            List<SchemaD1Column> columns = new List<SchemaD1Column>();

            if ((fider.FiderSchemaNet != null) && !fider.FiderSchemaNet.IsGroup)
            {
                columns.AddRange(GenerateWires(fider.FiderSchemaNet.RootElement.Wires));
            }

            if (columns.Count == 0)
            {
                if ((fider.FiderSchemaNet != null) &&
                    (fider.FiderSchemaNet.ConsumerElements.Count == 0) &&
                    (fider.FiderSchemaNet.UntracedConsumerElements.Count > 0))
                {
                    // ищим фидер со световыми потребителями
                    // и выставляем им признак IsLight
                    SchemaNetBuilder.CheckIsLights(fider.FiderSchemaNet.UntracedConsumerElements[0], fider.FiderSchemaNet);
                    // A group net is summarised in one light consumer column. Otherwise the first
                    // untraced consumer is expanded together with its own wires.
                    if (fider.FiderSchemaNet.IsGroup)
                    {
                        GenerateLightConsumerColumns(fider, columns);
                    }
                    else
                    {
                        columns.AddRange(GenerateConsumer(fider.FiderSchemaNet.UntracedConsumerElements[0]));
                    }
                }

                if (columns.Count == 0)
                {
                    GenerateLightConsumerColumns(fider, columns);
                }
            }

            // columns[0] is the fider's own column. It receives the fider level names, phase,
            // contact blocks, equipment and fider widgets, while later columns hold only consumer
            // or box data.
            columns[0].FiderLevel.OldName = GetOutputFiderBlockName(fider);
            
            columns[0].FiderLevel.BlockName = GetFiderName(fider);
            columns[0].FiderLevel.WidgetName = FiderWidgetName;
            columns[0].FiderLevel.PhaseLevel.WidgetName = PhaseWidgetName;

            switch (fider.PhaseCount)
            {
                case DbFider.PhaseCountEnum.ONE:
                    columns[0].FiderLevel.PhaseLevel.BlockName = FiderOnePhase;
                    break;
                case DbFider.PhaseCountEnum.THREE:
                    columns[0].FiderLevel.PhaseLevel.BlockName = FiderThreePhase;
                    break;
            }

            columns[0].FiderLevel.ContactBlockLevel1.WidgetName = $"{ContactBlockWidgetName}1";
            columns[0].FiderLevel.ContactBlockLevel2.WidgetName = $"{ContactBlockWidgetName}2";

            // As for input and section fiders, a contact type other than Alc or Aac throws here.
            switch (fider.FiderContactType)
            {
                case AutomatContactType.Alc:
                    columns[0].FiderLevel.ContactBlockLevel1.BlockName = SchemaALCBlockName;
                    columns[0].FiderLevel.ContactBlockLevel2.BlockName = SchemaALCBlockName;
                    break;
                case AutomatContactType.Aac:
                    columns[0].FiderLevel.ContactBlockLevel1.BlockName = SchemaAACBlockName;
                    columns[0].FiderLevel.ContactBlockLevel2.BlockName = SchemaAACBlockName;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            if (fider.FiderSchemaNet != null)
            {
                // If any traced consumer sits directly under a group cable node, every column
                // without a box block gets the plain line block and the box widget name. Columns
                // that already have a box block keep it.
                if (fider.FiderSchemaNet.ConsumerElements.Count(consumer =>
                    consumer.ElementNode.Parent is ElGroupCable) > 0)
                {
                    foreach (var col in columns)
                    {
                        if (!string.IsNullOrEmpty(col.BoxLevel.BlockName))
                        {
                            continue;
                        }
                        col.BoxLevel.BlockName = LineBlockName;
                        col.BoxLevel.WidgetName = BoxWidgetName;
                    }
                }
            }

            FillFiderAdditionalEquipment(fider, columns[0]);
            FillFiderWidgets(columns[0], fider, shell);

            return columns;
        }

        /// <summary>
        /// Always adds exactly one consumer-block column. Its consumer level and widgets are filled
        /// only for a group net with at least one consumer, using the block of the first consumer
        /// element. When this column is the fider's first, GenerateOutputFider adds the fider data
        /// afterwards.
        /// </summary>
        private void GenerateLightConsumerColumns(ElFider fider, ICollection<SchemaD1Column> columns)
        {
            SchemaD1Column columnConsumer = new SchemaD1Column { BlockName = FiderConsumerBlockName };
            columns.Add(columnConsumer);

            if (fider.FiderSchemaNet != null && fider.FiderSchemaNet.IsGroup)
            {
                var firstConsumerElement = fider.FiderSchemaNet.AllConsumerElements.FirstOrDefault();

                if (firstConsumerElement != null)
                {
                    columnConsumer.ConsumerLevel.BlockName = GetComsumerBlockName(firstConsumerElement.ElementNode);
                    columnConsumer.ConsumerLevel.WidgetName = ConsumerWidgetName;
                    FillConsumerWidgets(columnConsumer, fider);
                }
            }
        }

        /// <summary>
        /// Сгенерировать колонки для проводов
        /// </summary>
        /// <param name="wires">Провода</param>
        private List<SchemaD1Column> GenerateWires([NotNull] IReadOnlyCollection<SchemaWire> wires)
        {
            // Two passes place every direct consumer's columns before any box's columns. For
            // example, wires to box B, consumer C1 and consumer C2 give C1, C2, then B's columns.
            // Recursion through GenerateConsumer and GenerateBox walks the whole net depth first.
            List<SchemaD1Column> columns = new List<SchemaD1Column>();


            foreach (var wire in wires)
            {
                columns.AddRange(GenerateWireConsumers(wire));
            }

            foreach (var wire in wires)
            {
                columns.AddRange(GenerateWireBoxes(wire));
            }


            return columns;
        }

        /// <summary>
        /// Сгенерировать колонки для потребителей провода
        /// </summary>
        /// <param name="wire">Провод</param>
        private List<SchemaD1Column> GenerateWireConsumers(SchemaWire wire)
        {
            // A null wire or a wire without an end element gives nothing. For a consumer end, the
            // first returned column is the consumer's own, so the wire's cable data lands in that
            // column's _2 widgets.
            var columns = new List<SchemaD1Column>();

            if ((wire == null) || (wire.EndElement == null))
            {
                return columns;
            }


            if (wire.EndElement.ElementType == SchemaElementType.Consumer)
            {
                columns.AddRange(GenerateConsumer(wire.EndElement));
                FillConsumerWireWidgets(columns[0], wire);
            }
            return columns;
        }

        /// <summary>
        /// Сгенерировать колонки для щитов провода
        /// </summary>
        /// <param name="wire">Провод</param>
        private List<SchemaD1Column> GenerateWireBoxes(SchemaWire wire)
        {
            // For a box end, the wire's cable data goes into the _1 widgets of the first returned
            // column, which holds the box level. A box with no wires returns nothing, so nothing
            // is filled.
            var columns = new List<SchemaD1Column>();

            if (wire.EndElement != null && wire.EndElement.ElementType == SchemaElementType.Box)
            {
                columns.AddRange(GenerateBox(wire.EndElement));
                if (columns.Count > 0)
                {
                    FillBoxWireWidgets(columns[0], wire);
                }
            }
            return columns;
        }


        /// <summary>
        /// Сгенерировать колонки для щитка
        /// </summary>
        /// <param name="schemaElement">Схемный элемент щитка</param>
        private List<SchemaD1Column> GenerateBox(SchemaElement schemaElement)
        {
            var columns = new List<SchemaD1Column>();

            if (schemaElement.Wires.Count == 0)
            {
                return columns;
            }

            // needInsertLight ends true only when at least one wire leads to a box and none leads
            // to a consumer, because a consumer wire resets it and stops the scan. For example,
            // box, box gives true; box, consumer gives false; a single consumer gives false. In
            // the true case columns[0] would otherwise be the first sub-box's column, so an empty
            // column is prepended to keep that box level from being overwritten.
            bool needInsertLight = false;
            foreach (var wire in schemaElement.Wires)
            {
                if (wire.EndElement.ElementType == SchemaElementType.Box)
                {
                    needInsertLight = true;
                }

                if (wire.EndElement.ElementType != SchemaElementType.Consumer)
                {
                    continue;
                }

                needInsertLight = false;
                break;
            }

            if (needInsertLight)
            {
                SchemaD1Column col = new SchemaD1Column { BlockName = FiderConsumerBlockName };
                columns.Add(col);
            }

            columns.AddRange(GenerateWires(schemaElement.Wires));

            // The box level goes on columns[0]. That is the inserted column when one was added,
            // and otherwise the first column GenerateWires produced, normally a direct consumer's.
            columns[0].BoxLevel.BlockName = GetBoxBlockName(schemaElement.ElementNode);
            columns[0].BoxLevel.WidgetName = BoxWidgetName;

            FillBoxWidgets(columns[0], schemaElement);

            return columns;
        }

        /// <summary>
        /// Сгенерировать колонки для потребителя
        /// </summary>
        /// <param name="schemaElement">Схемный элемент потребителя</param>
        private List<SchemaD1Column> GenerateConsumer(SchemaElement schemaElement)
        {
            // Returns the consumer's own column first, followed by the columns for anything fed
            // further on through this consumer's own wires.
            var columns = new List<SchemaD1Column>();

            SchemaD1Column col = new SchemaD1Column { BlockName = FiderConsumerBlockName };
            col.ConsumerLevel.BlockName = GetComsumerBlockName(schemaElement.ElementNode);
            col.ConsumerLevel.WidgetName = ConsumerWidgetName;
            columns.Add(col);

            FillConsumerWidgets(col, schemaElement);

            var cols = GenerateWires(schemaElement.Wires);
            columns.AddRange(cols);

            return columns;
        }

        /// <summary>
        /// Получить имя блока для потребителя
        /// </summary>
        /// <param name="thisItem">Узел к которому прикреплен потребитель</param>
        private static string GetComsumerBlockName(EtConnNetItem thisItem)
        {
            // An ElConsumer property object gives its SchemaName. An input fider gives its owning
            // shell's SchemaBlockName, or empty when the owner is not a shell. An empty result
            // from either falls back to DefaultConsumerBlockName.
            string comsumerBlockName = string.Empty;
            var consumer = thisItem.PropertyObject as ElConsumer;
            if (consumer != null)
            {
                comsumerBlockName = consumer.SchemaName;
            }

            var elFider = thisItem.PropertyObject as ElFider;
            if (elFider != null && elFider.FiderType == DbFider.FiderTypeEnum.INPUT_FIDER)
            {
                var acadBoard = elFider.MainOwner as IShell;
                comsumerBlockName = acadBoard != null ? acadBoard.SchemaBlockName : string.Empty;
            }

            if (!string.IsNullOrEmpty(comsumerBlockName))
            {
                return comsumerBlockName;
            }

            return DefaultConsumerBlockName;
        }

        /// <summary>
        /// Получить имя блока для щитка
        /// </summary>
        /// <param name="item">Узел на котором размещен щиток </param>
        private static string GetBoxBlockName(EtConnNetItem item)
        {
            // Checks run in order and the first match wins, so an object matching several types
            // gets the earlier block. Any other property object gives CaseLineBlockName, while a
            // null node gives an empty name.
            if (item == null)
            {
                return string.Empty;
            }

            if (item.PropertyObject is ElAutomatBox)
            {
                return AutomatLineBlockName;
            }

            if (item.PropertyObject is ElSafeDeviceBox)
            {
                return FuseLineBlockName;
            }

            if (item.PropertyObject is ElStarterBox)
            {
                return ContactorLineBlockName;
            }

            if (item.PropertyObject is ElKnifeBox)
            {
                return BreakerLineBlockName;
            }

            if (item.PropertyObject is ElFrequenceTransformerBox)
            {
                return FreqTransLineBlockName;
            }

            if (item.PropertyObject is ElBox)
            {
                return CabinetLineBlockName;
            }

            return CaseLineBlockName;
        }

        /// <summary>
        /// Получить имя блока для входного фидера 
        /// </summary>
        /// <param name="fider">Фидер</param>
        private static string GetInputFiderBlockName(ElShellBusFider fider)
        {
            // The Guard throws unless the bus fider is an ElFider. A sub-input fider is named as
            // distributing, DIST_FIDER_ plus its filling; otherwise the name is IN_FIDER_ plus the
            // filling.
            var elFider = fider.Fider as ElFider;
            Guard.ThrowIf.Variable.IsNull(elFider, nameof(elFider));
            string filling = GetFiderFilling(elFider);
            if (fider.IsSubInput)
            {
                return $"DIST_FIDER_{filling}";
            }

            return $"IN_FIDER_{filling}";
        }

        /// <summary>
        /// Получить имя блока для выходного фидера 
        /// </summary>
        /// <param name="fider">Фидер</param>
        private static string GetOutputFiderBlockName(ElFider fider)
        {
            // A fider with child fiders is treated as distributing and gets DIST_FIDER_ plus its
            // filling; otherwise OUT_FIDER_ plus the filling, for example OUT_FIDER_FUSE.
            string filling = GetFiderFilling(fider);

            var childFiders = fider.GetChildren<ElFider>();
            if (childFiders.Count > 0)
            {
                return $"DIST_FIDER_{filling}";
            }

            return $"OUT_FIDER_{GetFiderFilling(fider)}";
        }

        /// <summary>
        /// Получить название фидера из блоков
        /// </summary>
        /// <param name="fider">фидер</param>
        private static string GetFiderName(ElFider fider)
        {
            // Joins the type prefix and the gadget suffix. For example, an output fider with
            // apparatus gadgets coded A and B gives "OUT_A+B", and one without coded apparatus
            // gives just "OUT".
            StringBuilder fiderName = new StringBuilder();
            fiderName.Append(GetFiderTypeStr(fider));
            fiderName.Append(GetFiderFillingStr(fider));
            return fiderName.ToString();
        }

        private static string GetFiderFillingStr(ElFider fider)
        {
            StringBuilder filling = new StringBuilder();
            // Only apparatus gadgets count. A plus goes in only before a non-empty code that
            // follows earlier text, so empty codes add nothing: codes "", "A", "", "B" build
            // "A+B", returned as "_A+B".
            foreach (var gadget in fider.ContentList.OfType<ElFiderGadget>().Where(fiderGadget => fiderGadget.FiderGadgetType ==
                                                                                                 ElFiderGadgetType.Aparat))
            {
                if (!string.IsNullOrEmpty(gadget.FiderGadgetCode) && filling.Length > 0)
                {
                    filling.Append("+");
                }
                filling.Append(gadget.FiderGadgetCode);
            }

            if (filling.Length > 0)
            {
                return $"_{filling}";
            }

            return string.Empty;
        }

        private static string GetFiderTypeStr(ElFider fider)
        {
            // The distribution and DOUT flags are checked before the fider type and override it.
            // An unlisted type gives an empty prefix.
            if (fider.IsDistFider)
            {
                return "DIST";
            }

            if (fider.IsDOutFider)
            {
                return "DOUT";
            }

            switch (fider.FiderType)
            {
                case DbFider.FiderTypeEnum.INPUT_FIDER:
                    return "IN";
                case DbFider.FiderTypeEnum.OUTPUT_FIDER:
                    return "OUT";
                case DbFider.FiderTypeEnum.SECTION_FIDER:
                    return "SEC";
            }

            return string.Empty;
        }

        /// <summary>
        /// Получить имя блока наполнения фидера
        /// </summary>
        /// <param name="elFider">Фидер</param>
        private static string GetFiderFilling(ElFider elFider)
        {
            switch (elFider.FiderFilling)
            {
                case ElFiderFillingEnum.NONE:
                    return FiderFillingNoneBlockName;
                case ElFiderFillingEnum.AUTOMAT:
                    // An AUTOMAT filling is refined by the automat's catalogue UZO flag. This
                    // reads SafeAutomat.Db, so such a fider needs an automat with a catalogue
                    // entry.
                    if (elFider.SafeAutomat.Db.HasUzo)
                    {
                        return FiderFillingAutomatWithUzoBlockName;
                    }
                    return FiderFillingAutomatBlockName;
                case ElFiderFillingEnum.AUTOMAT_UZO:
                    return FiderFillingAutomatUzoBlockName;
                case ElFiderFillingEnum.AUTOMAT_STARTER:
                    return FiderFillingAutomatStarterBlockName;
                case ElFiderFillingEnum.KNIFE:
                    return FiderFillingKnifeBlockName;
                case ElFiderFillingEnum.KNIFE_UZO:
                    return FiderFillingKnifeUzoBlockName;
                case ElFiderFillingEnum.KNIFE_FUSE:
                    return FiderFillingKnifeFuzeBlockName;
                case ElFiderFillingEnum.FUSE:
                    return FiderFillingFuzeBlockName;
                case ElFiderFillingEnum.STARTER:
                    return FiderFillingStarterBlockName;
                case ElFiderFillingEnum.FREQUENCY_TRANSFORMER:
                    return FiderFillingFrequencyTransformerBlockName;
                case ElFiderFillingEnum.UZO:
                    return FiderFillingUzoBlockName;
                case ElFiderFillingEnum.KNIFE_STARTER:
                    return FiderFillingKnifeStarterBlockName;
                case ElFiderFillingEnum.KNIFE_AUTOMAT:
                    return FiderFillingKnifeAutomatBlockName;
                case ElFiderFillingEnum.KNIFE_AUTOMAT_KNIFE:
                    return FiderFillingKnifeAutomatKnifeBlockName;
                // Any filling not listed throws and ends schema generation.
                default:
                    throw new Exception("Error!!!");
            }
        }

        /// <summary>
        /// Resets every shell-wide field, then scans the input fiders in order. Until a supply
        /// shell is found, each fider with positive Icalc overwrites the totals. The first fider
        /// whose owning node is a shell still supplies its own totals, then stops further
        /// overwriting. Each such owner's label is appended to the supply name with ", ". Example:
        /// A (Icalc 5, no owner), B (Icalc 3, SH1), C (Icalc 7, SH2) give B's totals and "SH1,
        /// SH2".
        /// </summary>
        private void FillSupplyShell(List<ICaeFider> inputFiders)
        {
            _supplyShellName = string.Empty;
            _shell_Icalc = string.Empty;
            _shell_Ia = string.Empty;
            _shell_Ib = string.Empty;
            _shell_Ic = string.Empty;
            _shell_Pinst = string.Empty;
            _shell_Pcalc = string.Empty;
            _shell_Qcalc = string.Empty;
            _shell_CosPhi = string.Empty;

            bool useCaeFiderParameters = true;
            foreach (var curInputFider in inputFiders)
            {
                if (useCaeFiderParameters && curInputFider.CalcResult.Icalc > 0)
                {
                    double cosPhi = curInputFider.CalcResult.CosPhi;
                    // Reactive power is Pcalc times tan φ. With Pcalc 10 and cos φ 0.8: sqrt(1 -
                    // 0.64) = 0.6, 0.6 / 0.8 = 0.75, so Qcalc is 7.5. Totals are rounded to two
                    // decimals before formatting, while the phase values use their own ToString
                    // unrounded.
                    double qcalc = curInputFider.CalcResult.Pcalc * Math.Sqrt(1 - cosPhi * cosPhi) / cosPhi;

                    _shell_Icalc = DoubleParser.ToString(Math.Round(curInputFider.CalcResult.Icalc, 2));
                    _shell_Ia = curInputFider.CalcResult.SaDp.ToString();
                    _shell_Ib = curInputFider.CalcResult.SbDp.ToString();
                    _shell_Ic = curInputFider.CalcResult.ScDp.ToString();
                    _shell_Pinst = DoubleParser.ToString(Math.Round(curInputFider.CalcResult.Pinst, 2));
                    _shell_Pcalc = DoubleParser.ToString(Math.Round(curInputFider.CalcResult.Pcalc, 2));
                    _shell_Qcalc = DoubleParser.ToString(Math.Round(qcalc, 2));
                    _shell_CosPhi = DoubleParser.ToString(Math.Round(curInputFider.CalcResult.CosPhi, 2));

                }

                var acadBoard = (curInputFider.GetFider() as ElFider)?.MainAcadNodeOwner as IShell;
                if (acadBoard != null)
                {
                    if (!string.IsNullOrEmpty(_supplyShellName))
                    {
                        _supplyShellName += ", ";
                    }
                    _supplyShellName += acadBoard.Label ?? string.Empty;
                    useCaeFiderParameters = false;
                }
            }
        }

        /// <summary>
        /// Заполнить параметры для щитка
        /// </summary>
        /// <param name="col">Колонка для заполнения параметров</param>
        /// <param name="schemaElement">Схемный элемент щитка</param>
        internal static void FillBoxWidgets(SchemaD1Column col, SchemaElement schemaElement)
        {
            // An ElDbCase on the property object is preferred. Otherwise the node's item object is
            // used if it is an IElBox; with neither, no cabinet widget is written.
            IElBox box = null;
            if (schemaElement.ElementNode != null)
            {
                var elDbCase = schemaElement.ElementNode.PropertyObject as ElDbCase;
                if (elDbCase != null)
                {
                    box = elDbCase;
                }
                else
                {
                    box = schemaElement.ElementNode.ItemObject as IElBox;
                }
            }

            if (box != null)
            {
                col["Cabinet_Model"].WidgetValue = box.DbName;
                col["Cabinet_Name"].WidgetValue = box.Comment;
                col["Cabinet_Model_NKU"].WidgetValue = box.NkuName;
                col["Cabinet_Series"].WidgetValue = box.DbSeries;
                col["Cabinet_TagNumber"].WidgetValue = box.Marking;

                col["Cabinet_Fider_Model"].WidgetValue = box.BoxFiderType;

                // The rated current widget is filled only when a value is present, as the raw text
                // followed by a localized suffix.
                if (!string.IsNullOrEmpty(box.BoxFiderIn))
                {
                    col["Cabinet_In"].WidgetValue = box.BoxFiderIn + LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.A);
                }
            }
        }

        /// <summary>
        /// Заполнить виджеты значениями из фидера
        /// </summary>
        private void FillFiderWidgets(SchemaD1Column col, ElFider schFider, IShell shell)
        {
            // ElFiderSchema computes the display strings; FillSchemaData has to run before its
            // properties are read.
            var schFiderHelper = new ElFiderSchema(schFider);
            schFiderHelper.FillSchemaData();

            col["Fider_Model"].WidgetValue = schFiderHelper.SchemaFider_Type;
            col["Fider_Series"].WidgetValue = schFiderHelper.SchemaFider_Series;
            col["Fider_Model_NKU"].WidgetValue = schFiderHelper.SchemaFider_Nku;
            col["Fider_In"].WidgetValue = schFiderHelper.SchemaFider_In;
            col["Fider_It"].WidgetValue = schFiderHelper.SchemaFider_Iinst;
            col["Fider_Uzo"].WidgetValue = schFiderHelper.SchemaFider_Uzo;
            col["Fider_KTrip"].WidgetValue = schFiderHelper.SchemaFider_KTrip;
            col["Fider_ITrip"].WidgetValue = schFiderHelper.SchemaFider_ITrip;
            col["Fider_TTrip"].WidgetValue = schFiderHelper.SchemaFider_TTrip;
            col["Fider_TypTrip"].WidgetValue = schFiderHelper.SchemaFider_TypTrip;
            col["Fider_ILimit"].WidgetValue = schFiderHelper.SchemaFider_Ilimit;
            col["Fider_Ip"].WidgetValue = schFiderHelper.SchemaFider_Icalc;
            col["Fider_Ia"].WidgetValue = schFiderHelper.SchemaFider_Ia;
            col["Fider_Ib"].WidgetValue = schFiderHelper.SchemaFider_Ib;
            col["Fider_Ic"].WidgetValue = schFiderHelper.SchemaFider_Ic;
            col["Fider_Icm"].WidgetValue = schFiderHelper.SchemaFider_Icm;
            col["Fider_Id"].WidgetValue = schFiderHelper.SchemaFider_Id;
            col["Fider_Istart"].WidgetValue = schFiderHelper.SchemaWire_Istart;
            col["Fider_Ikz_min1"].WidgetValue = schFiderHelper.SchemaWire_Kz1Min;
            col["Fider_Ikz_min2"].WidgetValue = schFiderHelper.SchemaWire_Kz2Min;
            col["Fider_Ikz_min3"].WidgetValue = schFiderHelper.SchemaWire_Kz3Min;
            col["Fider_Ikz_max1"].WidgetValue = schFiderHelper.SchemaWire_Kz1Max;
            col["Fider_Ikz_max2"].WidgetValue = schFiderHelper.SchemaWire_Kz2Max;
            col["Fider_Ikz_max3"].WidgetValue = schFiderHelper.SchemaWire_Kz3Max;
            col["Fider_Pole"].WidgetValue = schFiderHelper.SchemaWire_Fider_Pole;
            col["Fider_Ikzshok"].WidgetValue = schFiderHelper.SchemaWire_Ikzshok;
            col["Contactor_Model"].WidgetValue = schFiderHelper.SchemaWire_Starter;
            col["Contactor_Pole"].WidgetValue = schFiderHelper.SchemaWire_Starter_Pole;
            col["Contactor_Series"].WidgetValue = schFiderHelper.SchemaWire_Starter_Series;
            col["Contactor_Model_NKU"].WidgetValue = schFiderHelper.SchemaWire_Starter_Nku;
            col["Contactor_In"].WidgetValue = schFiderHelper.SchemaWire_StarterIn;
            col["Contactor_Imin"].WidgetValue = schFiderHelper.SchemaWire_StarterImin;
            col["Contactor_Imax"].WidgetValue = schFiderHelper.SchemaWire_StarterImax;
            col["Breaker_Model"].WidgetValue = schFiderHelper.SchemaWire_Knife;
            col["Breaker_Pole"].WidgetValue = schFiderHelper.SchemaWire_Knife_Pole;
            col["Breaker_Series"].WidgetValue = schFiderHelper.SchemaWire_Knife_Series;
            col["Breaker_Model_NKU"].WidgetValue = schFiderHelper.SchemaWire_Knife_Nku;
            col["Breaker_In"].WidgetValue = schFiderHelper.SchemaWire_KnifeIn;
            col["UZDP_Model"].WidgetValue = schFiderHelper.SchemaWire_Uzdp;
            col["UZDP_Pole"].WidgetValue = schFiderHelper.SchemaWire_Uzdp_Pole;
            col["UZDP_Series"].WidgetValue = schFiderHelper.SchemaWire_Uzdp_Series;
            col["UZDP_Model_NKU"].WidgetValue = schFiderHelper.SchemaWire_Uzdp_Nku;
            col["UZDP_In"].WidgetValue = schFiderHelper.SchemaWire_UzdpIn;
            col["Uzo_Model"].WidgetValue = schFiderHelper.SchemaWire_Uzo;
            col["Uzo_Pole"].WidgetValue = schFiderHelper.SchemaWire_Uzo_Pole;
            col["Uzo_Series"].WidgetValue = schFiderHelper.SchemaWire_Uzo_Series;
            col["Uzo_Model_NKU"].WidgetValue = schFiderHelper.SchemaWire_Uzo_Nku;
            col["Uzo_Model_In"].WidgetValue = schFiderHelper.SchemaWire_UzoIn;
            col["Uzo_Model_Id"].WidgetValue = schFiderHelper.SchemaWire_UzoId;
            col["FV_Model"].WidgetValue = schFiderHelper.SchemaWire_FV_Model;
            col["FV_Series"].WidgetValue = schFiderHelper.SchemaWire_FV_Series;
            col["FV_Model_NKU"].WidgetValue = schFiderHelper.SchemaWire_FV_Model_NKU;
            col["FV_Un"].WidgetValue = schFiderHelper.SchemaWire_FV_Un;
            col["FV_Uc"].WidgetValue = schFiderHelper.SchemaWire_FV_Uc;
            col["FV_In"].WidgetValue = schFiderHelper.SchemaWire_FV_In;
            col["FV_Imax"].WidgetValue = schFiderHelper.SchemaWire_FV_Imax;
            col["FV_Pole"].WidgetValue = schFiderHelper.SchemaWire_FV_Pole;
            col["Freq_Trans_Model"].WidgetValue = schFiderHelper.SchemaWire_Trans;
            col["Freq_Trans_Model_P"].WidgetValue = schFiderHelper.SchemaWireTransP;
            col["Freq_Trans_Series"].WidgetValue = schFiderHelper.SchemaWire_Trans_Series;
            col["Fider_Block_Type"].WidgetValue = schFiderHelper.SchemaWire_BlockType;
            col["Fider_Block_Number"].WidgetValue = schFiderHelper.SchemaWire_BlockNumber;
            col["Fider_Board_Type"].WidgetValue = schFiderHelper.SchemaWire_BoardType;
            col["Fider_Board_TagNumber"].WidgetValue = schFiderHelper.SchemaWire_BoardLabel;
            col["Fider_Board_Number"].WidgetValue = schFiderHelper.SchemaWire_BoardNumber;
            col["Fider_Pcalc"].WidgetValue = schFiderHelper.SchemaFider_Pcalc;
            col["Fider_Pinst"].WidgetValue = schFiderHelper.SchemaFider_Pinst;
            col["Fider_Cosf"].WidgetValue = schFiderHelper.SchemaFider_CosPhi;
            col["Fider_Phase_ABC"].WidgetValue = schFiderHelper.SchemaFider_Phase_ABC;
            col["Fider_Phase_L"].WidgetValue = schFiderHelper.SchemaFider_Phase_L;

            col["Fider_Scalc"].WidgetValue = schFiderHelper.SchemaFider_Scalc;
            col["Fider_Qcalc"].WidgetValue = schFiderHelper.SchemaFider_Qcalc;
            col["Fider_Pcalc_norm"].WidgetValue = schFiderHelper.SchemaFider_Pcalc_norm;
            col["Fider_Pinst_norm"].WidgetValue = schFiderHelper.SchemaFider_Pinst_norm;
            col["Fider_Istart_norm"].WidgetValue = schFiderHelper.SchemaFider_Istart_norm;
            col["Fider_Ip_norm"].WidgetValue = schFiderHelper.SchemaFider_Ip_norm;
            col["Fider_Ic_norm"].WidgetValue = schFiderHelper.SchemaFider_Ic_norm;
            col["Fider_Ib_norm"].WidgetValue = schFiderHelper.SchemaFider_Ib_norm;
            col["Fider_Ia_norm"].WidgetValue = schFiderHelper.SchemaFider_Ia_norm;
            col["Fider_Cosf_norm"].WidgetValue = schFiderHelper.SchemaFider_Cosf_norm;

            col["Fider_Delta_U"].WidgetValue = schFiderHelper.Schema_DeltaU;
            col["Fider_Full_Delta_U"].WidgetValue = schFiderHelper.Schema_FullDeltaU;

            col["Fider_Group_Number"].WidgetValue = schFider.GroupNumber;
            col["Fider_Group_Label"].WidgetValue = schFider.Label;
            col["Fider_UserDescription"].WidgetValue = schFider.UserDescription;
            // An output fider without CaeFider children, and with either no net or neither traced
            // nor untraced consumers, shows a localized placeholder as its consumer name.
            if (schFider.FiderType == DbFider.FiderTypeEnum.OUTPUT_FIDER && schFider.GetChildren<CaeFider>().IsEmpty())
            {
                if (schFider.FiderSchemaNet == null ||
                    (schFider.FiderSchemaNet.ConsumerElements.Count == 0 &&
                     schFider.FiderSchemaNet.UntracedConsumerElements.Count == 0))
                {
                    col["Consumer_Name"].WidgetValue = LocalizationManagerExtension.GetLocalizedString(Sp130LocalizationDictionary.S);
                }
            }

            // Shell-wide parameters are added last to every fider column.
            FillWidgetsByShellParameters(col, shell);
        }

        /// <summary>
        /// Заполнить виджеты входного фидера
        /// </summary>
        private static void FillInputFiderWidgets(SchemaD1Column col, ElFider schFider)
        {
            // Set only when the fider returned by GetFider is an ElFider whose main node owner is
            // a shell.
            var acadBoard = ((schFider.GetFider() as ElFider)?.MainAcadNodeOwner as IShell);
            if (acadBoard != null)
            {
                col["Fider_Supply"].WidgetValue = acadBoard.Label;
            }
        }

        /// <summary>
        /// Заполнить виджеты для щитка из параметров провода
        /// </summary>
        /// <param name="col">Колонка для заполнения</param>
        /// <param name="wire">Провод щитка</param>
        internal static void FillBoxWireWidgets(SchemaD1Column col, ISchemaWire wire)
        {
            // Box-side cable data uses the _1 suffix and consumer-side data uses _2, so one column
            // can hold both cable segments.
            col["Cable_TagNumber_1"].WidgetValue = wire.Label;
            col["Cable_Mark_1"].WidgetValue = wire.Mark;
            col["Cable_Length_1"].WidgetValue = DoubleParser.ToString(wire.WireLength);
            col["Cable_Section_1"].WidgetValue = wire.CableThreads;
            col["Cable_Model_1"].WidgetValue = wire.CableName;
            col["Cable_Ilong_1"].WidgetValue = wire.CableIlong;
            col["Cable_dU_1"].WidgetValue = DoubleParser.ToString(wire.DeltaU);
            col["Cable_Icalc_1"].WidgetValue = DoubleParser.ToString(wire.ICalc);
        }

        /// <summary>
        /// Заполнить виджеты для потребителя из параметров провода
        /// </summary>
        /// <param name="col">Колонка для заполнения</param>
        /// <param name="wire">Провод потребителя</param>
        internal static void FillConsumerWireWidgets(SchemaD1Column col, ISchemaWire wire)
        {
            col["Cable_TagNumber_2"].WidgetValue = wire.Label;
            col["Cable_Mark_2"].WidgetValue = wire.Mark;
            col["Cable_Length_2"].WidgetValue = DoubleParser.ToString(wire.WireLength);
            col["Cable_Section_2"].WidgetValue = wire.CableThreads;
            col["Cable_Model_2"].WidgetValue = wire.CableName;
            col["Cable_Ilong_2"].WidgetValue = wire.CableIlong;
            col["Cable_dU_2"].WidgetValue = DoubleParser.ToString(wire.DeltaU);
            col["Cable_Icalc_2"].WidgetValue = DoubleParser.ToString(wire.ICalc);
        }

        /// <summary>
        /// Collects the distinct rooms and floors of all consumers in the fider's net, sorts them
        /// and writes comma-separated lists. Floors are sorted by their numeric RoomFloor before
        /// conversion to text, so 3, 1, 2 gives "1, 2, 3". Room names and descriptions follow the
        /// rooms' own sort order.
        /// </summary>
        private static void RoomsNamesToColumn(SchemaTextWidgetCollectionProvider col, ElFider schFider)
        {
            if (schFider.FiderSchemaNet == null)
            {
                return;
            }

            List<IRoomContour> schListRooms = new List<IRoomContour>();
            List<ScsFloorContour> schListFloors = new List<ScsFloorContour>();


            foreach (var schemaElement in schFider.FiderSchemaNet.AllConsumerElements)
            {
                IBuildingInfoMark buildingInfo = schemaElement.ElementBuildingInfo;
                if (buildingInfo != null)
                {
                    if (buildingInfo.RoomObj != null && !schListRooms.Contains(buildingInfo.RoomObj))
                    {
                        schListRooms.Add(buildingInfo.RoomObj);
                    }

                    if (buildingInfo.FloorObj != null && !schListFloors.Contains(buildingInfo.FloorObj))
                    {
                        // FloorObj must be a ScsFloorContour; any other floor type throws
                        // InvalidCastException here.
                        schListFloors.Add((ScsFloorContour)buildingInfo.FloorObj);
                    }
                }
            }

            schListRooms.InsertionSort();
            var listRoomsNames = schListRooms.Select(room => room.RoomName).ToList();
            var listRoomsNamesEx = schListRooms.Select(room => room.RoomDescriptionEx).ToList();
            var listFloorNamesInt = schListFloors.Select(room => room.RoomFloor).ToList();

            listFloorNamesInt.InsertionSort();
            var listFloorNames = new List<string>();
            listFloorNames.AddRange(listFloorNamesInt.Select(listFloorNamesInt => listFloorNamesInt.ToString()));

            col["Consumer_RoomIndex"].WidgetValue = CreateStringFromList(listRoomsNames);
            col["Consumer_RoomName"].WidgetValue = CreateStringFromList(listRoomsNamesEx);
            col["Consumer_FloorIndex"].WidgetValue = CreateStringFromList(listFloorNames);
        }

        /// <summary>
        /// Joins with ", " and no trailing separator: ["A", "B"] gives "A, B", and an empty list
        /// gives an empty string. Empty entries are kept, unlike in GetComplexName.
        /// </summary>
        private static string CreateStringFromList(IList<string> listStrings)
        {
            string fullString = string.Empty;
            for (int i = 0; i < listStrings.Count; i++)
            {
                fullString += listStrings[i];
                if (i != (listStrings.Count - 1))
                {
                    fullString += ", ";
                }
            }


            return fullString;
        }

        /// <summary>
        /// Заполнить виджеты для потребителя
        /// </summary>
        /// <param name="col">Колонка для заполнения</param>
        /// <param name="schFider">Фидер</param>
        private void FillConsumerWidgets(SchemaD1Column col, [NotNull] ElFider schFider)
        {
            // Cable data from the group net is written before the early return, so a fider without
            // consumers still gets it. Everything after the return needs at least one consumer
            // element.
            FillExCableInfo(col, schFider);

            var fSchHelper = new ElFiderSchema(schFider);
            fSchHelper.FillSchemaData();

            if (schFider.FiderSchemaNet == null || schFider.FiderSchemaNet.AllConsumerElements.Count == 0)
            {
                return;
            }
            RoomsNamesToColumn(col, schFider);

            var consumerElement = schFider.FiderSchemaNet.AllConsumerElements[0];
            var consumerElements = schFider.FiderSchemaNet.AllConsumerElements;
            // Maps each distinct consumer type to the number of elements that have it. Dictionary
            // Keys and Values enumerate in matching order, so Consumer_Model and
            // Consumer_Count_Model line up: types L, L, S give "L; S" and "2; 1".
            var consumerWithCountCollection =
                consumerElements
                    .Select(GetElementConsumerType)
                    .Distinct()
                    .ToDictionary(consumerType => consumerType,
                        consumerType => consumerElements.Count(e => GetElementConsumerType(e) == consumerType));

            // Names come from the generator for ElConsumer items and from the position text for
            // other elements. Union drops duplicates, so a name produced by both sources appears
            // once.
            var consumerNamesFromConsumers = consumerElements
                .Select(se => se.ElementNode.ItemObject).OfType<ElConsumer>()
                .Select(consumer => _consumerNameGenerator.GetConsumerName(consumer, schFider)).Distinct();

            var consumerNamesFromSchemaElements = consumerElements
                .Where(se => !(se.ElementNode.ItemObject is ElConsumer)).Select(se => se.Consumer_Position).Distinct();

            var allConsumerNames = consumerNamesFromConsumers.Union(consumerNamesFromSchemaElements).Distinct();
            var consumerPositions = consumerElements.Select(se => se.Consumer_Position).Distinct();

            col["Consumer_TagNumber"].WidgetValue = GetComplexName(consumerPositions);
            col["Consumer_Name"].WidgetValue = GetComplexName(allConsumerNames);

            col["Consumer_Model"].WidgetValue = GetComplexName(consumerWithCountCollection.Keys);

            // Series comes from the first consumer element only. Power and current are the fider
            // totals from ElFiderSchema, not per-consumer values.
            col["Consumer_Series"].WidgetValue = consumerElement.Consumer_Series;
            col["Consumer_Pinst"].WidgetValue = fSchHelper.SchemaFider_Pcalc;
            col["Consumer_Iinst"].WidgetValue = fSchHelper.SchemaFider_Icalc;

            // The total adds the net's traced and untraced consumer counts.
            col["Consumer_Count"].WidgetValue = (schFider.FiderSchemaNet.ConsumerElements.Count +
                                                 schFider.FiderSchemaNet.UntracedConsumerElements.Count)
                                                .ToString();
            col["Consumer_Count_Model"].WidgetValue = GetComplexName(consumerWithCountCollection.Values.Select(count => count.ToString()));

            col["Consumer_Lt_Count"].WidgetValue = schFider.FiderSchemaNet.ConsumerLtCount.ToString();
            col["Consumer_Soc_Count"].WidgetValue = schFider.FiderSchemaNet.ConsumerSocCount.ToString();
            col["Consumer_TB_Count"].WidgetValue = schFider.FiderSchemaNet.ConsumerTbCount.ToString();

            col["Consumer_CosInst"].WidgetValue = fSchHelper.SchemaFider_CosPhi;
            // When this column is also the fider's first column, FillFiderWidgets runs later in
            // GenerateOutputFider and writes these same keys again.
            col["Fider_Ikz_min1"].WidgetValue = fSchHelper.SchemaWire_Kz1Min;
            col["Fider_Ikz_min2"].WidgetValue = fSchHelper.SchemaWire_Kz2Min;
            col["Fider_Ikz_min3"].WidgetValue = fSchHelper.SchemaWire_Kz3Min;
            col["Fider_Ikz_max1"].WidgetValue = fSchHelper.SchemaWire_Kz1Max;
            col["Fider_Ikz_max2"].WidgetValue = fSchHelper.SchemaWire_Kz2Max;
            col["Fider_Ikz_max3"].WidgetValue = fSchHelper.SchemaWire_Kz3Max;
            col["Fider_Ikzshok"].WidgetValue = fSchHelper.SchemaWire_Ikzshok;

            col["Fider_Delta_U"].WidgetValue = fSchHelper.Schema_DeltaU;
            col["Fider_Full_Delta_U"].WidgetValue = fSchHelper.Schema_FullDeltaU;

        }

        /// <summary>
        /// Получить обозначение типа потребителя
        /// </summary>
        /// <param name="elem">Схемный элемент</param>
        /// <returns></returns>
        private static string GetElementConsumerType(SchemaElement elem)
        {
            // For an element whose item is an ICaeFider with a parent fider bus, the type is the
            // bus catalogue name. Otherwise it is the element's own Consumer_Type, with null
            // mapped to an empty string.
            var elemObject = elem.ElementNode.ItemObject as ICaeFider;
            if (elemObject != null)
            {
                var fiderBus = elemObject.GetParent<IFiderBus>();
                if (fiderBus != null)
                {
                    return fiderBus.RefToDb?.DbName ?? string.Empty;
                }
            }

            return elem.Consumer_Type ?? string.Empty;
        }

        /// <summary>
        /// Получить составное имя
        /// </summary>
        private static string GetComplexName(IEnumerable<string> names)
        {
            // Joins non-empty names with "; ", skipping null and empty entries: "A", "", "B" gives
            // "A; B".
            StringBuilder nameBuilder = new StringBuilder();
            foreach (var name in names)
            {
                if (string.IsNullOrEmpty(name))
                {
                    continue;
                }

                if (nameBuilder.Length > 0)
                {
                    nameBuilder.Append("; ");
                }

                nameBuilder.Append(name);
            }

            return nameBuilder.ToString();
        }

        /// <summary>
        /// Заполнить дополнительные данные о сечениях в колонку фидера с потребителем
        /// </summary>
        private static void FillExCableInfo(SchemaD1Column col, ElFider schFider)
        {
            // если фидер не групповой тогда работа завершена
            
            if (schFider.FiderGroupNet == null)
            {
                return;
            }

            // Builds three parallel "; "-separated lists, one entry per wire info in CableTable
            // order: cable names, lengths rounded to three decimals and conductor designations.
            // For example, lengths 12.3456 and 5 become 12.346 and 5 before formatting.
            var wireInfos = schFider.FiderGroupNet.CableTable.GetWireInfoList();
           
            string name = string.Empty;
            string length = string.Empty;
            string cableParameters = string.Empty;
            var schemaWire = schFider.FiderSchemaNet?.RootElement.Wires.FirstOrDefault();
            bool first = true;

            foreach (var wireInfo in wireInfos)
            {
                if (name != string.Empty)
                {
                    name += "; ";
                }
                if (length != string.Empty)
                {
                    length += "; ";
                }
                if (cableParameters != string.Empty)
                {
                    cableParameters += "; ";
                }

                name += wireInfo.CableName;
                length += DoubleParser.ToString(Math.Round(wireInfo.Length, 3));
                cableParameters += wireInfo.Wire.ConductsDesignation;
                // Only the first wire info supplies the mark and the long-load current. The
                // calculated current is the fider's own Icalc rounded to two decimals. The tag
                // number comes from the first root wire of the schema net when there is one.
                if (first)
                {
                    if (wireInfo.Wire.WireMark != null)
                    {
                        col["Cable_Mark_2"].WidgetValue = wireInfo.Wire.WireMark.MarkName;
                    }

                    col["Cable_Icalc_2"].WidgetValue = DoubleParser.ToString(Math.Round(schFider.CalcResult.Icalc, 2));
                    col["Cable_Ilong_2"].WidgetValue = wireInfo.Wire.LongLoadCurrent.ToString();
                    
                    if(schemaWire != null)
                    {
                        col["Cable_TagNumber_2"].WidgetValue = schemaWire.Label; 
                    }
                }
                first = false;
            }

            // Written even when there were no wire infos, in which case all three widgets get
            // empty strings.
            col["Cable_Model_2"].WidgetValue = name;
            col["Cable_Section_2"].WidgetValue = cableParameters;
            col["Cable_Length_2"].WidgetValue = length;
        }

        /// <summary>
        /// Заполнить виджеты для потрбителя
        /// </summary>
        /// <param name="col">Колонка для заполнения</param>
        /// <param name="schemaElement">Схемный элемент потребителя</param>
        private static void FillConsumerWidgets(SchemaD1Column col, SchemaElement schemaElement)
        {
            // Per-consumer widgets taken straight from the schema element. Cable_Icalc_2 reuses
            // the consumer current, so the feeding cable shows the same value.
            col["Consumer_Model"].WidgetValue = schemaElement.Consumer_Type;
            col["Consumer_Series"].WidgetValue = schemaElement.Consumer_Series;
            col["Consumer_Pinst"].WidgetValue = schemaElement.Consumer_Power;
            col["Consumer_TagNumber"].WidgetValue = schemaElement.Consumer_Position;
            col["Consumer_Name"].WidgetValue = schemaElement.Consumer_Name;
            col["Consumer_Input"].WidgetValue = schemaElement.Consumer_Input;
            col["Consumer_Iinst"].WidgetValue = schemaElement.Consumer_Iinst;
            col["Consumer_Istart"].WidgetValue = schemaElement.Consumer_Istart;
            col["Consumer_CosInst"].WidgetValue = schemaElement.Consumer_CosInst;
            col["Cable_Icalc_2"].WidgetValue = schemaElement.Consumer_Iinst;
            col["Consumer_Phase_ABC"].WidgetValue = schemaElement.Consumer_Phase_ABC;
            col["Consumer_Phase_L"].WidgetValue = schemaElement.Consumer_Phase_L;

            var buildingInfo = schemaElement.ElementBuildingInfo;

            // Room and floor widgets are written only when the building info and the matching room
            // or floor object exist.
            if (buildingInfo != null)
            {
                var roomContour = buildingInfo.RoomObj;
                if (roomContour != null)
                {
                    col["Consumer_RoomIndex"].WidgetValue = roomContour.RoomName;
                    col["Consumer_RoomName"].WidgetValue = roomContour.RoomDescriptionEx;
                }

                if (buildingInfo.FloorObj != null)
                {
                    col["Consumer_FloorIndex"].WidgetValue = buildingInfo.FloorObj.RoomFloor.ToString();
                }
            }
        }

        /// <summary>
        /// Заполнить виджеты для границы секции из параметров щита
        /// </summary>
        /// <param name="col">Колонка для заполнения</param>
        /// <param name="elSchemaShellBorder">граница секции</param>
        private void FillPanelBorderWidgets(SchemaD1Column col, ElSchemaShellBorder elSchemaShellBorder)
        {
            IShell board = elSchemaShellBorder.Shell;

            // Nothing is filled when the border has no shell. The panel model is the catalogue
            // name only for an ElBoard with a valid db reference, and an empty string otherwise.
            if (board == null)
            {
                return;
            }
            string shellDbName = string.Empty;
            var elBoard = board as ElBoard;
            if (elBoard != null)
            {
                if (elBoard.IsValidDbRef())
                {
                    shellDbName = elBoard.Db.DbName;
                }
            }

            col["Panel_Model"].WidgetValue = shellDbName;
            col["Panel_TagNumber"].WidgetValue = board.TitleName;

            FillWidgetsByShellParameters(col, board);
        }

        /// <summary>
        /// Заполнить виджеты по параметрам из щита
        /// </summary>
        /// <param name="col">Колонка</param>
        private void FillWidgetsByShellParameters(SchemaD1Column col, IShell shell)
        {
            // Most values come from the fields set by FillSupplyShell, so every column shows the
            // same totals whatever panel it belongs to. Kst and the IP name come from the given
            // shell.
            col["SwitchGear_Qcalc"].WidgetValue = _shell_Qcalc;
            col["SwitchGear_Icalc"].WidgetValue = _shell_Icalc;

            col["SwitchGear_Ia"].WidgetValue = _shell_Ia;
            col["SwitchGear_Ib"].WidgetValue = _shell_Ib;
            col["SwitchGear_Ic"].WidgetValue = _shell_Ic;

            col["SwitchGear_Cosf"].WidgetValue = _shell_CosPhi;

            col["SwitchGear_Kc"].WidgetValue = DoubleParser.ToString(shell.Kst);

            col["SwitchGear_IP"].WidgetValue = shell.ShellIpName;

            // Complex boards and shells without input fiders get no Ikz value. Otherwise the first
            // input fider's three-phase maximum short-circuit current is shown when its
            // calculation result has one.
            if (!(shell is ElComplexBoard) && shell.InputFiders.Any())
            {
                var kz3Max = shell.InputFiders[0].CalcResult?.KzResult?.Ikz_max_3;
                if (kz3Max != null)
                {
                    col["SwitchGear_Ikz"].WidgetValue = kz3Max.ToString();
                }
            }
        }

        /// <summary>
        /// Заполнить параметры для колонок с параметрами щита (общие параметры)
        /// </summary>
        /// <param name="col">Колонка</param>
        /// <param name="shell">Щит</param>
        private void FillShellWidgets(SchemaD1Column col, IShell shell)
        {
            // Only start and end shell columns get the supply name, installed and calculated power
            // and the shell identity, on top of the common shell parameters.
            col["SwitchGear_Supply"].WidgetValue = _supplyShellName;

            col["SwitchGear_Pinst"].WidgetValue = _shell_Pinst;
            col["SwitchGear_Pcalc"].WidgetValue = _shell_Pcalc;

            col["SwitchGear_Model"].WidgetValue = shell.ShellDbName;
            col["SwitchGear_Name"].WidgetValue = shell.ShellComment;
            col["SwitchGear_Series"].WidgetValue = shell.ShellDbSeries;
            col["SwitchGear_TagNumber"].WidgetValue = shell.Label;

            FillWidgetsByShellParameters(col, shell);
        }

        /// <summary>
        /// Заполнить виджеты для границы блоков (с подводом) из параметров блока
        /// </summary>
        /// <param name="col">Колонка для заполнения</param>
        /// <param name="busFider">Фидер</param>
        private static void FillBlockBorderWidgets(SchemaD1Column col, ElShellBusFider busFider)
        {
            var block = busFider.BusObject as ElBlock;
            // Both widgets are written in either branch, as empty strings when the bus object is
            // not an ElBlock with a valid db reference.
            if (block != null && block.IsValidDbRef())
            {
                col["Block_Model"].WidgetValue = block.Db.DbName;
                col["Block_TagNumber"].WidgetValue = block.BlockNumber.ToString();
            }
            else
            {
                col["Block_Model"].WidgetValue = string.Empty;
                col["Block_TagNumber"].WidgetValue = string.Empty;
            }
        }
    }
}
