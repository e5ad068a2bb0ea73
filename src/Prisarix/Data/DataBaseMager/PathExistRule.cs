/*
 * WPF validation rule for a folder path: an empty value or a folder that does not exist is
 * rejected with a localized message, and any existing folder is accepted.
 */
using System.Globalization;
using System.IO;
using System.Windows.Controls;

using Prisarix.Data.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Data.DataBaseMager
{
    /// <summary>
    /// Правило для проверки существования пути и возможности записи в него
    /// </summary>
    public sealed class PathExistRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A value that is not a string becomes null here and is treated as an empty path.
            var path = value as string;

            if (string.IsNullOrEmpty(path))
            {
                return new ValidationResult(false, DataBaseLocalizationDictionary.ПутьДоБиблиотекиБазДанныхПуст.GetLocalizedString());
            }
            else if (!Directory.Exists(path))
            {
                // Directory.Exists is false for a file path too, so a path to a file is rejected.
                return new ValidationResult(false, DataBaseLocalizationDictionary.НеУдаетсяНайтиУказанныйПуть.GetLocalizedString());
            }
            else
            {
                // An accepted value carries no error content.
                return new ValidationResult(true, null);
            }
        }
    }
}
