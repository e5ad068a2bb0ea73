/*
 * Exercises the localization layer in two ways: formatting and lookup of dictionary texts for enum
 * values, and round trips of the two CSV serializers through a temporary file. Each round trip
 * writes rows, reads them back and compares every column. The file is deleted in a finally block,
 * so a failed assertion leaves no temp file behind.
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
            // Only the enum argument is replaced by its dictionary text: {0} gets the string, {1}
            // the text for Yes, and {2} the number 5, which reaches the output unchanged.
            var text = LocalizationManager.Format("{0}: {1}, {2}", "Ответ", PlatformLocalizationDictionary.Yes, 5);

            Assert.Equal("Ответ: Да, 5", text);
            Assert.Equal("Нет", PlatformLocalizationDictionary.No.GetLocalizedString());
            // A null key localizes to an empty string rather than throwing.
            Assert.Equal(string.Empty, LocalizationManager.Localize(null));
        }

        [Fact]
        public void CsvDictionaryReadsBackTheRowsItWrites()
        {
            var serializer = new LocalizationCsvSerializer();
            // GetTempFileName creates an empty file at a unique path, which Serialize then writes
            // into.
            var path = Path.GetTempFileName();
            try
            {
                // Value is set apart from the constructor's identifier and default text, so the
                // round trip checks that all three columns survive.
                serializer.Serialize(path, new[] { new LocalizationStringInfo("Yes", "Да, конечно") { Value = "Yes, sure" } });

                var row = Assert.Single(serializer.Deserialize(path));
                Assert.Equal(new[] { "Yes", "Да, конечно", "Yes, sure" }, new[] { row.Identifier, row.DefaultValue, row.Value });
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void CsvFilesReadBackTextsWithSemicolonsLineBreaksAndQuotes()
        {
            var path = Path.GetTempFileName();
            try
            {
                var global = new GlobalLocalizationCsvSerializer();
                // The texts hold a semicolon, a line feed and double quotes, characters that could
                // be taken as field separators, row breaks or quoting. Getting the exact strings
                // back shows they were not split into extra fields or rows.
                global.Serialize(path, new[] { new GlobalLocalizationStringInfo("Platform", "Hint", "Да; нет\n\"или\"") { Value = "Yes; no\n\"or\"" } });
                var row = Assert.Single(global.Deserialize(path));
                Assert.Equal(new[] { "Platform", "Hint", "Да; нет\n\"или\"", "Yes; no\n\"or\"" }, new[] { row.DictionaryName, row.Identifier, row.DefaultValue, row.Value });

                // The same path is reused: the dictionary serializer writes over what the global
                // one left, and exactly one row must come back.
                var dictionary = new LocalizationCsvSerializer();
                dictionary.Serialize(path, new[] { new LocalizationStringInfo("Hint", "Да; нет\n\"или\"") { Value = "Yes; no\n\"or\"" } });
                var entry = Assert.Single(dictionary.Deserialize(path));
                Assert.Equal(new[] { "Hint", "Да; нет\n\"или\"", "Yes; no\n\"or\"" }, new[] { entry.Identifier, entry.DefaultValue, entry.Value });
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
