/*
 * Checks static formatting and lookup on LocalizationManager, then writes a dictionary row to a
 * temporary CSV file and reads it back.
 */
using System.IO;
using System.Linq;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Localization.Serializers;
using Xunit;

namespace Prisarix.Tests.Platform
{
    public class LocalizationManagerTests
    {
        [Fact]
        public void FormatGivesTheDictionaryTextOfEnumArgumentsAndPassesOtherArgumentsThrough()
        {
            // The enum argument is replaced by its dictionary text, while the string and the
            // integer are inserted unchanged.
            var text = LocalizationManager.Format("{0}: {1}, {2}", "Ответ", PlatformLocalizationDictionary.Yes, 5);

            Assert.Equal("Ответ: Да, 5", text);
            Assert.Equal("Нет", PlatformLocalizationDictionary.No.GetLocalizedString());
            // A null argument gives an empty string rather than an exception.
            Assert.Equal(string.Empty, LocalizationManager.Localize(null));
        }

        [Fact]
        public void CsvDictionaryReadsBackTheRowsItWrites()
        {
            var serializer = new LocalizationCsvSerializer();
            // GetTempFileName creates an empty file, and the finally block deletes it whatever the
            // asserts do.
            var path = Path.GetTempFileName();
            try
            {
                // The default text contains a comma, so it reads back as one field only if the
                // serializer keeps the row's three fields apart.
                serializer.Serialize(path, new[] { new LocalizationStringInfo("Yes", "Да, конечно") { Value = "Yes, sure" } });

                var row = Assert.Single(serializer.Deserialize(path));
                Assert.Equal(new[] { "Yes", "Да, конечно", "Yes, sure" }, new[] { row.Identifier, row.DefaultValue, row.Value });
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
