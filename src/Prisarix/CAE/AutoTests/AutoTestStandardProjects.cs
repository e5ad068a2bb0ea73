using Prisarix.AutoTest;
using Prisarix.Studio.AutoTest;
using Prisarix.CAE.AutoTest;
using Prisarix.Platform.AutoTest;

namespace Prisarix.CAE.AutoTests
{
    /// <summary>
    /// Запускает проверку стандартизированого объекта.
    /// </summary>
    [CwTestClass]
    public sealed class AutoTestStandardProjects
    {
        private readonly TestSamples _testSamples;

        public AutoTestStandardProjects(TestSamples testSamples)
        {
            _testSamples = testSamples;
        }

        /// <summary>
        /// Запускает проверку стандартизированого объекта.
        /// 
        /// Описание теста:
        /// 1. Запускаем проверку стандартизованного объекта.
        /// 2. Проверка завершилась успешно.
        /// </summary>
        /// <param name="path">Путь, куда сохраняются резалты.</param>
        /// <param name="logDir">Директория с логами CW.</param>
        [CwDispatcherInvoke]
        [CwTest]
        public void AutoTestStandardProjectsCheck([TestSourcePath("<TestBoxPath>", "AutoTestSamples", "<AppName>")] string path, [TestSourcePath("<LogDir>")] string logDir)
        {
            // Выполняемся в диспетчере, поэтому вызывающий поток блокируется на время обработки.
            // Запускаем, дожидаемся результата и проверяем
            var result = _testSamples.Test(path, logDir, null);

            foreach (var message in result.Messages)
                Assert.Message(message);

            // Only Equal passes; Unknown, Similar, Different and Exception all fail, after the
            // collected messages have been logged.
            Assert.True(result.Result == ProjectTestResults.Equal);
        }
    }
}
