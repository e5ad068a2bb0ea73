/*
 * Import strategy for spreadsheet columns that hold file names. Each cell value is combined with
 * the chosen folder, the file is parsed by KccParseData, and the parsed text becomes the column
 * value. Results are cached by file name in a static dictionary that InitializeStrategy clears, so
 * a name repeated in one import is parsed once.
 */
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.Data.ExcelImpoter;
using Prisarix.Data.ExcelImpoter.ImportStrategies;
using Prisarix.Data.ExcelImpoter.ImportStrategies.Common;
using Prisarix.Data.Forms;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.PM;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    [ExcelImportStrategy]
    public sealed class KccExcelImportStrategy : FilesFromFolderImportStrategy
    {
        //свойства

        public override string StrategyName => ElsLocalizationDictionary.ПоискКССФайлов.GetLocalizedString();
        public override string StrategyDescription => ElsLocalizationDictionary.ИщетКССВУказаннойПапке.GetLocalizedString();

        //it's crutch for fast and fast import
        private static readonly Dictionary<string, string> KccCash = new Dictionary<string, string>();

        //методы

        public override void InitializeStrategy(ColumnDataFieldImportProfile column, IImportProfileBase importProfileBase)
        {
            base.InitializeStrategy(column, importProfileBase);
            // The cache is static and shared by all instances, so clearing it here ties its
            // contents to the latest initialization.
            KccCash.Clear();
        }

        public override bool GetValue(IColumnImportStrategyParams strategyParams, out object value)
        {
            value = null;
            var kccFileName = strategyParams.Row.Columns[strategyParams.ColumnIndex];
            // Cache hits return without reading the file. Only successful parses are cached, so a
            // failing file is parsed again on every row that names it.
            if (KccCash.TryGetValue(kccFileName, out var result))
            {
                value = result;
                return true;
            }

            // The cell text is treated as a path relative to DirectoryPath from the base class.
            var fullPath = OS.PathCombiner.Combine(DirectoryPath, kccFileName);
            var kcc = new KccParseData();
            var ret = kcc.ParseKccData(fullPath);
            // On failure value stays null and false is returned.
            if (!ret)
            {
                return false;
            }

            value = kcc.ToString();
            KccCash.Add(kccFileName, kcc.ToString());
            return true;
        }
    }
}
