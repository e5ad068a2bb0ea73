/*
 * Runs the data field version validator, which writes its findings to a text report in the temp
 * folder. The test fails if that report contains any text.
 */
using System;
using Cad.Impl.DataContainers;
using static Prisarix.OS;
using Prisarix.Platform.AutoTest;
using Prisarix.Studio.AutoTest;
using Prisarix.Common.Guard;

namespace Prisarix.CAE.AutoTests
{
    /// <summary>
    /// Запускает проверку имен версий
    /// </summary>
    [CwTestClass]
    public sealed class AutoTestVersionNames
    {
        private readonly IDataFieldsVersionValidator _dataFieldsVersionValidator;

        public AutoTestVersionNames(IDataFieldsVersionValidator dataFieldsVersionValidator)
        {
            ThrowIf.Argument.IsNull(dataFieldsVersionValidator, nameof(dataFieldsVersionValidator));
            _dataFieldsVersionValidator = dataFieldsVersionValidator;
        }

        /// <summary>
        /// Запускает проверку имен версий
        /// </summary>        
        [CwTest]
        public void AutoTestVersionNamesCheck()
        {
            // The name holds the date and the 12-hour time to the minute. For example, 14:05 and
            // 02:05 on the same day both give the suffix 02.05.
            string reportName = PathCombiner.Combine(PathCombiner.GetTempPath(),
                $"do_errors{DateTime.Now:dd.MM.yyyy_hh.mm}.txt");

            _dataFieldsVersionValidator.ValidateRegisterDataReport(reportName);
            string result = System.IO.File.ReadAllText(reportName);

            // An empty report is a pass. Any text is posted as a single error message before the
            // assertion fails.
            if (result.Length != 0)
                Assert.Message(new TestMessage(result, TestMessageType.Error));

            Assert.True(result.Length == 0);
        }
    }
}
