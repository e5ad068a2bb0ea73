using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Studio.AutoTest;
using Prisarix.Studio.Settings;
using Prisarix.Utils;

namespace Prisarix.Controls.UI.AutoTest
{
    /// <summary>
    /// Выполняет автотесты по одному, сообщая ход выполнения и останавливаясь по запросу отмены.
    /// Настройки запуска – настройки источника тестов.
    /// </summary>
    [Component]
    internal sealed class AutoTestRunner : IAutoTestRunnerInternal, IAutoTestRunner
    {
        private readonly IAutoTestReflector _reflector;

        public AutoTestRunner(IAutoTestReflector reflector)
        {
            _reflector = reflector;
        }

        /// <inheritdoc />
        public IReadOnlyList<ISettingsControl> Settings => _reflector?.Settings ?? Array.Empty<ISettingsControl>();

        /// <summary>
        /// Выполняет тесты. <paramref name="reportProgress"/> получает процент выполненных тестов;
        /// когда <paramref name="cancellationPending"/> возвращает true, оставшиеся тесты не
        /// запускаются.
        /// </summary>
        public TestResults RunTests(ICollection<AutoTestItem> tests, Action<int> reportProgress = null, Func<bool> cancellationPending = null)
        {
            var results = new TestResults();
            if (tests == null || tests.Count == 0)
            {
                return results;
            }

            var done = 0;
            foreach (var test in tests)
            {
                if (cancellationPending != null && cancellationPending())
                {
                    results.IsCancelled = true;
                    break;
                }

                test.RunTest();
                results.Add(test);
                done++;
                reportProgress?.Invoke(done * 100 / tests.Count);
            }

            return results;
        }

        /// <summary>
        /// Выполняет все тесты дерева <see cref="IAutoTestReflector.ReflectTest"/> и возвращает строки отчета.
        /// </summary>
        public List<UnitTestResultRecord> RunAllTests()
        {
            var tests = _reflector?.ReflectTest()?.GetChildrenRecursively<AutoTestItem>() ?? new List<AutoTestItem>();
            return RunTests(tests).Records.ToList();
        }

        /// <summary>
        /// Показывает окно автотестов: дерево тестов источника, их запуск этим исполнителем и итоги.
        /// </summary>
        public void ShowAutoTestsForm()
        {
            new AutoTestWindow(this, _reflector).ShowDialog();
        }

        /// <summary>
        /// Итоги запуска тестов.
        /// </summary>
        public sealed class TestResults
        {
            private readonly List<UnitTestResultRecord> _records = new List<UnitTestResultRecord>();

            /// <summary>
            /// Строки отчета по выполненным тестам
            /// </summary>
            public IReadOnlyList<UnitTestResultRecord> Records => _records;

            /// <summary>
            /// Пройденных тестов
            /// </summary>
            public int Passed { get; private set; }

            /// <summary>
            /// Проваленных тестов
            /// </summary>
            public int Failed { get; private set; }

            /// <summary>
            /// Пропущенных тестов (<see cref="CwIgnoreAttribute"/>)
            /// </summary>
            public int Ignored { get; private set; }

            /// <summary>
            /// Запуск остановлен до конца
            /// </summary>
            public bool IsCancelled { get; internal set; }

            internal void Add(IAutoTestItem test)
            {
                _records.Add(new UnitTestResultRecord(test));
                switch (test.AutoTestStat)
                {
                    case AutoTestStatusEnum.Success:
                        Passed++;
                        break;
                    case AutoTestStatusEnum.Ignored:
                        Ignored++;
                        break;
                    default:
                        Failed++;
                        break;
                }
            }
        }
    }
}
