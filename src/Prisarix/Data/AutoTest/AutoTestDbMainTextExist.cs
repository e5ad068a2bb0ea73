using System;
using System.Collections.Generic;
using System.IO;

using Prisarix.Data.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.AutoTest;
using Prisarix.Studio.Tree;

namespace Prisarix.Data.AutoTest
{
    /// <summary>
    /// Класс для автотеста "Проверка заполненности обязательных полей БД"
    /// </summary>
    public class AutoTestDbMainTextExist
    {
        /// <summary>
        /// Список баз данных для проверки
        /// </summary>
        Dictionary<string, Type> DbList { get; } = new Dictionary<string, Type>();

        /// <summary>
        /// Добавление БД в список для проверки
        /// </summary>
        /// <param name="dbDataSourceType">Тип источника данных БД</param>
        /// <param name="dbPath">Путь к файлу БД</param>
        protected void AddDatabaseToCheck(Type dbDataSourceType, string dbPath)
        {
            // Dictionary.Add throws on a duplicate path, so each database file can be registered
            // only once.
            DbList.Add(dbPath, dbDataSourceType);
        }

        #region IVsAutoTest Members

        /// <summary>
        /// Метод проверки заполненности обязательных полей БД
        /// </summary>
        [CwTest]

        public void CheckDbMainTextExistance()
        {
            var fail = false;
            // The message arguments use the whole key/value pair, so they show both the path and
            // the type.
            foreach (var values in DbList)
            {
                // A missing file fails the test right here, before any later databases are
                // checked.
                Assert.True(File.Exists(values.Key), string.Format(DataBaseLocalizationDictionary.НаличиеБазы_0_.GetLocalizedString(), values));
                Assert.Message(new TestMessage(string.Format(DataBaseLocalizationDictionary.НаличиеБазы_0__OK.GetLocalizedString(), values)));

                if (CheckDbMainTextExistance(values.Key, values.Value))
                    Assert.Message(new TestMessage($"Check database {values}: OK"));
                else
                {
                    Assert.Message(new TestMessage($"Check database {values}: FAIL", TestMessageType.Error));
                    fail = true;
                }
            }

            Assert.False(fail, DataBaseLocalizationDictionary.ПроверкаБазДанныхНеПрошла.GetLocalizedString());
        }

        /// <summary>
        /// Проверка БД
        /// </summary>
        /// <param name="dbPath">Путь к БД</param>
        /// <param name="type">Тип источника данных</param>
        /// <returns>Признак того, что все обязательные поля заполнены корректно</returns>
        private bool CheckDbMainTextExistance(string dbPath, Type type)
        {
            // The data source is created from the assembly that declares the given type.
            var dataSource = AddIn.DataBase.GetDataAssembly(type.Assembly).CreateSource();

            Assert.IsNotNull(dataSource, DataBaseLocalizationDictionary.ПолучениеDataSource.GetLocalizedString());

            dataSource.Open(dbPath);

            Assert.Message(new TestMessage(string.Format(DataBaseLocalizationDictionary.ОткрытиеБазы_0__OK.GetLocalizedString(), dbPath)));

            return CheckDbMainTextExistance(dataSource);
        }

        /// <summary>
        /// Проверка БД
        /// </summary>
        /// <param name="dataSource">Источник данных</param>
        /// <returns>Признак того, что все обязательные поля заполнены корректно</returns>
        private bool CheckDbMainTextExistance(IDataSource dataSource)
        {
            var result = true;

            var objectCount = 0;
            var errorCount = 0;

            foreach (var table in dataSource.DataTypedSources)
            {
                var tableNameAdded = false;

                // Only objects with null, empty or whitespace Text count as errors; the table name
                // is reported once per table.
                foreach (var dataObject in table.DataObjects)
                {
                    if (string.IsNullOrWhiteSpace(dataObject.Text))
                    {
                        result = false;
                        if (tableNameAdded == false)
                        {
                            Assert.Message(new TestMessage(string.Format(DataBaseLocalizationDictionary.Таблица_0__FAIL.GetLocalizedString(), table.Text), TestMessageType.Error));
                            tableNameAdded = true;
                        }

                        errorCount++;
                    }
                }

                // The total includes every object, not only the failed ones; with 10 objects and 2
                // blank, the summary reads 10 and 2.
                objectCount += table.DataObjects.Count;
            }

            // The summary is written even when everything passes.
            Assert.Message(new TestMessage(string.Format(DataBaseLocalizationDictionary.ВсегоПровереноОбъектов__0_Ошибок__1_.GetLocalizedString(), objectCount, errorCount)));

            return result;
        }

        #endregion
    }
}
