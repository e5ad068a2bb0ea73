using System.Collections.Generic;
using Prisarix.Studio.AutoTest;

namespace Prisarix.Controls.UI.AutoTest
{
    /// <summary>
    /// Public entry point for running self-tests, either headless with results returned or through
    /// the tests form.
    /// </summary>
    public interface IAutoTestRunner
    {
        /// <summary>
        ///     Запустить все тесты и отобразить результат в UI
        /// </summary>
        List<UnitTestResultRecord> RunAllTests();

        /// <summary>
        /// Отобразить форму с тестами
        /// </summary>
        void ShowAutoTestsForm();
    }
}
