/*
 * Import strategy for boolean columns that reuses the enum strategy over BoolEnum and turns the
 * chosen enum value's text into a bool.
 */
using Prisarix.Data.ExcelImpoter.ImportStrategies.Common;
using Prisarix.Data.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Data.ExcelImpoter.ImportStrategies
{
    [ExcelImportStrategy]
    internal sealed class BoolImportStrategy : EnumImportStrategy<BoolEnum>
    {
        public override bool GetValue(IColumnImportStrategyParams strategyParams, out object? value)
        {
            if (base.GetValue(strategyParams, out value))
            {
                // bool.Parse accepts only true or false, in any letter case, so any other text
                // throws FormatException.
                value = bool.Parse(value!.ToString()!);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Values pass back unchanged.
        /// </summary>
        public override object? ConvertBack(object? oldValue) => oldValue;
    }
}
