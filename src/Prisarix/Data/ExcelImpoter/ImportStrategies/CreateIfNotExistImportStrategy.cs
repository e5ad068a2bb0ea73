/*
 * Column import strategy for reference-typed fields. The cell text is matched against the Text of
 * the existing data objects in the typed source for the field's type. If no object matches, a new
 * object is added with that text. The strategy has no settings and no initialisation, and it never
 * reports an error.
 */
using System.Linq;
using System.Windows.Controls;

using Prisarix.Data.ExcelImpoter.ImportStrategies.Common;
using Prisarix.Data.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Data.ExcelImpoter.ImportStrategies
{
    [ExcelImportStrategy]
    internal sealed class CreateIfNotExistImportStrategy : IColumnImportStrategy
    {
        public string StrategyName => DataBaseLocalizationDictionary.СоздатьСвязанныйОбъект_ЕслиЕгоНетВБазе.GetLocalizedString();
        public string StrategyDescription => DataBaseLocalizationDictionary.СоздаетОбъект_НаКоторыйСсылаетсяЗначение_ЕслиЕгоНетВБазе.GetLocalizedString();
        public bool IsCustomisable => false;
        public bool IsDefaultCustomiseControl => true;
        public Control? CustomiseControl => null;
        public void InitializeStrategy(ColumnDataFieldImportProfile column, IImportProfileBase importProfileBase)
        {
        }

        /// <summary>
        /// Returns false with a null value when there is no typed source for the field type or the
        /// cell is null or empty; otherwise it always returns true. For example, a cell "Steel"
        /// with no object whose Text is "Steel" makes AddNewDataObject create one, and its Text is
        /// set to "Steel".
        /// </summary>
        public bool GetValue(IColumnImportStrategyParams strategyParams, out object? value)
        {
            value = null;
            string? columnData = strategyParams.Row.Columns[strategyParams.ColumnIndex];
            // The typed source is looked up by the field's declared property type, through the
            // data source of the row's typed source.
            var typeSource = ((IDataSourceProvider)strategyParams.TypedSource).DataSource.DataTypedSources[strategyParams.DataField.PropertyType];
            if (typeSource == null || string.IsNullOrEmpty(columnData))
                return false;
            var targetObject = FindDataObject(typeSource, columnData);
            if (targetObject != null)
            {
                value = targetObject;
                return true;
            }
            targetObject = typeSource.AddNewDataObject();
            targetObject.Text = columnData;
            value = targetObject;

            return true;
        }

        public bool HasError => false;
        public string ErrorDescription => string.Empty;
        public object? ConvertBack(object? oldValue)
        {
            return oldValue;
        }

        /// <summary>
        /// Exact, case-sensitive comparison; the first match wins when several objects share the
        /// same text.
        /// </summary>
        private IDataObject? FindDataObject(IDataTypedSource typedSource, string objName)
        {
            return typedSource.DataObjects.FirstOrDefault(o => o.Text == objName);
        }
    }
}
