/*
 * Import strategy that writes a cell's text into a field after converting it to the field's type.
 * Enums, doubles and booleans use dedicated converters, and every other type goes through
 * Convert.ChangeType. It needs no settings and reports no errors, and ConvertBack returns its
 * input unchanged.
 */
using System.Windows;
using System.Windows.Controls;
using Prisarix.Data.ExcelImpoter;
using Prisarix.Data.ExcelImpoter.ImportStrategies.Common;
using Prisarix.Data.Localization;
using Prisarix.Design;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Utils;

namespace Prisarix.Data
{
    [ExcelImportStrategy]
    sealed class DefaultImportStrategy : IColumnImportStrategy
    {
        public string StrategyName => DataBaseLocalizationDictionary.ПроставлениеЗначенияИзXLSXФайла.GetLocalizedString();
        public string StrategyDescription => DataBaseLocalizationDictionary.ПроставляетЗначениеИзXLSXФайла.GetLocalizedString();
        public bool IsCustomisable => false;
        public Control CustomiseControl => null;

        public void InitializeStrategy(ColumnDataFieldImportProfile column, IImportProfileBase importProfileBase)
        {
        }

        public bool GetValue(IColumnImportStrategyParams strategyParams, out object value)
        {
            var type = strategyParams.DataField.PropertyType;
            var val = strategyParams.Row.GetValueForColumn(strategyParams.ColumnIndex);

            value = null;
            // The branches are tried in order: enum, then double, then bool, then the general
            // conversion.
            if (type.IsEnum)
                value = EnumManager.GetValueForString(type, val);
            else if (type == typeof(double))
                value = Converter.ToDouble(strategyParams.Row.GetValueForColumn(strategyParams.ColumnIndex));
            else if (type == typeof(bool))
                value = new BoolConverter().ConvertFromString(val);
            else
                value = System.Convert.ChangeType(val, type);

            // A null conversion result is reported as failure, so the field is not set.
            if (value == null)
                return false;

            return true;
        }

        /// <summary>
        /// Values are not changed on import, so there is nothing to undo.
        /// </summary>
        public object ConvertBack(object oldValue)
        {
            return oldValue;
        }

        public bool HasError => false;
        public string ErrorDescription => string.Empty;
    }
}
