/*
 * Import strategy for string fields that copies the cell text and replaces every occurrence of
 * OldSymbols with NewSymbols. The two settings are serialized and shown in the property editor.
 * ConvertBack applies the reverse replacement. HasError reports a missing OldSymbols.
 */
using System.Windows;
using System.Windows.Controls;
using Prisarix.Data.ExcelImpoter;
using Prisarix.Data.ExcelImpoter.ImportStrategies.Common;
using Prisarix.Data.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Attributes;

namespace Prisarix.Data
{
    [ExcelImportStrategy]
    sealed class StringCopyReplaceStrategy : IColumnImportStrategy
    {
        public string StrategyName => DataBaseLocalizationDictionary.КопированиеСЗаменойСимвола.GetLocalizedString();
        public string StrategyDescription => DataBaseLocalizationDictionary.БеретЗначениеИзXLSXФайлаИЗаменяетВсеВхожденияУказанойПоследовательностиСимволов.GetLocalizedString();
        public bool IsCustomisable => true;
        public Control CustomiseControl => null;

        /// <summary>
        /// Stored with the strategy and shown first in the strategy's property category.
        /// </summary>
        [Serialize]
        [Reflection.Property(Text = nameof(DataBaseLocalizationDictionary.СтароеЗначение), Category = nameof(DataBaseLocalizationDictionary.ПараметрыСтратегии))]
        [PropertyOrder(1)]
        public string OldSymbols { get; set; }

        [Serialize]
        [Reflection.Property(Text = nameof(DataBaseLocalizationDictionary.НовоеЗначение), Category = nameof(DataBaseLocalizationDictionary.ПараметрыСтратегии))]
        [PropertyOrder(2)]
        public string NewSymbols { get; set; }

        public void InitializeStrategy(ColumnDataFieldImportProfile column, IImportProfileBase importProfileBase)
        {
        }

        public bool GetValue(IColumnImportStrategyParams strategyParams, out object value)
        {
            var type = strategyParams.DataField.PropertyType;
            value = null;
            // Only string fields are handled; any other field type yields false and a null value.
            if (type != typeof(string))
                return false;

            var val = strategyParams.Row.GetValueForColumn(strategyParams.ColumnIndex);

            // An empty OldSymbols skips replacement, so the text is copied as is. For example,
            // "a-b" with OldSymbols "-" and NewSymbols "_" becomes "a_b".
            if (!string.IsNullOrEmpty(OldSymbols))
                val = val.Replace(OldSymbols, NewSymbols);

            value = val;
            return true;
        }

        public object ConvertBack(object oldValue)
        {
            // Anything other than a string, including null, converts back to null.
            if(oldValue == null || oldValue.GetType() != typeof(string))
                return null;

            var val = (string)oldValue;

            // Swaps NewSymbols back to OldSymbols. With "-" and "_", "a_b" gives "a-b", but an
            // underscore already in the source text also turns into "-".
            if (!string.IsNullOrEmpty(NewSymbols))
                val = val.Replace(NewSymbols, OldSymbols);

            return val;
        }
        /// <summary>
        /// The error state depends only on OldSymbols being empty. An empty NewSymbols is allowed
        /// and removes the matched text.
        /// </summary>
        public bool HasError => string.IsNullOrEmpty(OldSymbols);
        public string ErrorDescription => DataBaseLocalizationDictionary.НеобходимоВыбратьЗначенияДляСтарогоСимвола.GetLocalizedString();
    }
}
