/*
 * Gets every data type from the database add-in, writes an error message for each name that has a
 * Cyrillic letter, and fails with one assertion once all names have been checked.
 */
using System.Text.RegularExpressions;

using Prisarix.Data.Localization;
using Prisarix.Platform.AutoTest;
using Prisarix.Platform.Localization;
using Prisarix.Studio.AutoTest;
using Prisarix.Studio.Tree;

namespace Prisarix.Data.AutoTest
{
    /// <summary>
    /// Тест проверки таблиц базы данных на наличие в названиях таблиц русских символов
    /// </summary>
    [CwTestClass(Text = "Проверка наличия русских символов в именах таблиц", Category = "DataBase")]
    public sealed class TestTablesNamesContainsRusSymbols
    {
        /// <summary>
        /// Проверка таблиц
        /// </summary>
        [CwTest]
        public void CheckTables()
        {
            // Becomes true as soon as one name matches, so the Assert.False at the end fails.
            var result = false;

            // паттерн для поиска русских символов
            var regexRus = new Regex(".*[а-яА-Я]+.*");

            // A match does not stop the loop, so every offending name appears in the log before
            // the test fails.
            foreach (IDataType dataType in AddIn.DataBase.GetAllDataTypes())
            {
                if (regexRus.IsMatch(dataType.Name))
                {
                    Assert.Message(new TestMessage(dataType.Name, TestMessageType.Error));
                    result = true;
                }
            }

            // This is the only assertion; passing means no name matched.
            Assert.False(result, DataBaseLocalizationDictionary.ПроверкаНаличияРусскихСимволовВИменахТаблицНеПрошла.GetLocalizedString());
        }
    }
}
