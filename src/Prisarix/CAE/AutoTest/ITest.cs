using System.Collections.Generic;
using Prisarix.Studio.Solution;

namespace Prisarix.CAE.AutoTest
{
    /// <summary>
    /// Callback that checks one project and records the outcome in the shared result.
    /// </summary>
    public delegate void TestProjectPredicate(IProject project, TestResult testResult);

    public interface ITest
    {
        /// <summary>
        /// External compare tool and its arguments, persisted by SaveCompareCommand.
        /// </summary>
        string CompareCommand { get; set; }

        string CompareCommandArgs { get; set; }

        /// <summary>
        /// Тестирует проекты
        /// </summary>
        /// <param name="workingPath">
        /// Путь к папке с сохраннёнными проектами
        /// </param>
        /// <returns>
        /// Решение с проверенными проектами
        /// </returns>
        TestResult TestProjects(string workingPath, TestProjectPredicate testProject);

        /// <summary>
        /// Builds the report records to test for a project, with logs under logDir.
        /// </summary>
        List<Test.ProjectTestItem> CreateRecordsList(IProject project, string logDir);

        void SaveCompareCommand();

        /// <summary>
        /// Генерирует отчеты и сравнивает их для тестируемого проекта.
        /// Только генерация результатов расчетов
        /// </summary>
        Prisarix.AutoTest.ProjectTestResults CompareReports(TestResult testResult, IEnumerable<Test.ProjectTestItem> recordList);

        /// <summary>
        /// Сохраняет отчеты и результаты сравнения для работы подпрограммы сравнения
        /// </summary>
        void SaveReports(TestResult testResult, bool isTest, IEnumerable<Test.ProjectTestItem> recordList);

    }
}
