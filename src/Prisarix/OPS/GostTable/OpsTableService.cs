/*
 * Registers the reference tables used in fire alarm calculations and finds them by table kind.
 * AddTables points FilePath at a folder under the user data path and adds six tables, each with a
 * file name and localized titles. GetTable scans the registered list for a matching kind. The
 * message box and table editor service go to the base class, and the editor opens through the
 * explicit IOpsTableService member.
 */
namespace Prisarix.OPS.GostTable
{
    using global::Prisarix.Platform.PlatformIfaces;
    using global::Prisarix.Studio.Utils;
    using System;
    using global::Prisarix.Acad;
    using global::Prisarix.CAE.Model.TableService;
    using global::Prisarix.OPS.Localization;
    using static global::Prisarix.OS;
    using global::Prisarix.Platform.Localization;
    using Utils;

    [Component]
    public sealed class OpsTableService : TableServiceBase, IOpsTableService
    {
        private readonly IGlobVarsService _globVarsService;

        public OpsTableService(IGlobVarsService globVarsService,
            IMessageBox messageBox,
            ITableEditorService tableEditorService) : base(messageBox, tableEditorService)
        {
            // Only the globals service is checked here; the other two services are passed on to
            // the base constructor.
            Guard.ThrowIf.Argument.IsNull(globVarsService, nameof(globVarsService));
            _globVarsService = globVarsService;
        }

        /// <summary>
        /// Returns the first registered table whose TableType matches. Tables that do not implement
        /// IOpsTable can never be found here.
        /// </summary>
        public ICaeColumnInfoTable GetTable(OpsTableEnum tableId)
        {
            foreach (var table in TableList)
            {
                if (table is IOpsTable opsTable &&
                    opsTable.TableType == tableId)
                {
                    return table;
                }
            }

            // An id with no match throws rather than returning null, so callers must ask only for
            // kinds that were registered.
            throw new Exception("Unknow table");
        }

        protected override void AddTables()
        {
            // FileName values below are bare names; the folder is the user data path plus
            // "GostTables".
            FilePath = PathCombiner.Combine(_globVarsService.UserDataPath, "GostTables");

            // Point smoke detectors use the same localized text for both name and description.
            _tableList.Add(
                new PointTable("point_smoke.xml",
                    ObjectLibOpsLocalizationDictionary.FireAlarmDetectors.GetLocalizedString(),
                    ObjectLibOpsLocalizationDictionary.FireAlarmDetectors.GetLocalizedString(),
                    OpsTableEnum.POINT_SMOKE));

            _tableList.Add(new LinearTable("linear_smoke.xml",
                ObjectLibOpsLocalizationDictionary.Linear.GetLocalizedString(),
                ObjectLibOpsLocalizationDictionary.Linear.GetLocalizedString(),
                OpsTableEnum.LINEAR_SMOKE));

            _tableList.Add(new PointTable("point_thermal.xml",
                ObjectLibOpsLocalizationDictionary.HeatDetectors.GetLocalizedString(),
                ObjectLibOpsLocalizationDictionary.HeatDetectors.GetLocalizedString(),
                OpsTableEnum.POINT_THERMAL));

            _tableList.Add(new LinearTable("linear_thermal.xml",
                ObjectLibOpsLocalizationDictionary.LinearHeatDetectors.GetLocalizedString(),
                ObjectLibOpsLocalizationDictionary.Linear.GetLocalizedString(),
                OpsTableEnum.LINEAR_THERMAL));

            // These two tables receive no table kind, so GetTable can return them only if their
            // own types implement IOpsTable.
            _tableList.Add(new NoiseLevelReferenceTable("noise_level_reference.xml",
                ObjectLibOpsLocalizationDictionary.NoiseLevel.GetLocalizedString(),
                ObjectLibOpsLocalizationDictionary.NoiseLevel.GetLocalizedString()));

            _tableList.Add(new FrequencyCorrectionTable("frequency_correction.xml",
                ObjectLibOpsLocalizationDictionary.FrequencyCorrection.GetLocalizedString(),
                OpsCoreLocalizationDictionary.FrequencyCorrectionTableDescription.GetLocalizedString()));
        }

        #region IOpsTableService members

        /// <summary>
        /// This explicit member forwards the interface call to the base ShowTableEditor.
        /// </summary>
        void IOpsTableService.ShowTableEditor()
        {
            ShowTableEditor();
        }

        #endregion
    }
}
