using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Prisarix.Studio.AutoTest;
using Prisarix.Studio.Tree;

namespace Prisarix.Controls.UI.AutoTest
{
    /// <summary>
    /// Окно автотестов: дерево тестов <see cref="IAutoTestReflector.ReflectTest"/> с флажками, запуск отмеченных
    /// тестов и их остановка, ход выполнения, результат и сообщение каждого теста и страницы настроек запуска.
    /// Тесты выполняет <see cref="IAutoTestRunnerInternal.RunTests"/> вне потока интерфейса; окно только показывает.
    /// </summary>
    internal sealed partial class AutoTestWindow
    {
        private readonly IAutoTestRunnerInternal _runner;
        private readonly AutoTestRootItem _root;
        private BackgroundWorker _worker;

        [Obsolete("Только для AutoTestWindowHasMinSize", true)]
        public AutoTestWindow() => InitializeComponent();

        public AutoTestWindow(IAutoTestRunnerInternal runner, IAutoTestReflector reflector)
        {
            Guard.ThrowIf.Argument.IsNull(runner, nameof(runner));
            Guard.ThrowIf.Argument.IsNull(reflector, nameof(reflector));
            InitializeComponent();
            _runner = runner;
            // built on the interface thread: its dispatcher runs the [CwDispatcherInvoke] tests
            _root = reflector.ReflectTest();
            _tests.ItemsSource = _root.Children;
            _settings.Settings = runner.Settings;
            Closing += (_, _) => _worker?.CancelAsync();
        }

        /// <summary>
        /// The check box of a class of tests sets its tests to its own state.
        /// </summary>
        private void OnGroupClick(object sender, RoutedEventArgs e)
        {
            if ((sender as FrameworkElement)?.DataContext is not ItemComposite group)
            {
                return;
            }

            foreach (var test in group.GetChildrenRecursively<Item>())
            {
                test.IsChecked = group.IsChecked;
                // Item raises no PropertyChanged for IsChecked
                test.InvokePropertyChanged(nameof(Item.IsChecked));
            }
        }

        private void OnRun(object sender, RoutedEventArgs e)
        {
            var tests = _root.GetChildrenRecursively<AutoTestItem>().Where(t => t.IsChecked == true).ToList();
            if (tests.Count == 0 || _worker != null)
            {
                return;
            }

            _settings.ApplySettings();
            _results.ItemsSource = null;
            _summary.Text = string.Empty;
            _progress.Value = 0;
            _run.IsEnabled = false;
            _stop.IsEnabled = true;

            var worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            worker.DoWork += (_, args) => args.Result = _runner.RunTests(tests, worker.ReportProgress, () => worker.CancellationPending);
            worker.ProgressChanged += (_, args) => _progress.Value = args.ProgressPercentage;
            worker.RunWorkerCompleted += (_, args) =>
            {
                _worker = null;
                _run.IsEnabled = true;
                _stop.IsEnabled = false;
                if (args.Error != null)
                {
                    _summary.Text = args.Error.Message;
                    return;
                }

                var results = (AutoTestRunner.TestResults)args.Result;
                _results.ItemsSource = results.Records;
                _summary.Text = $"Пройдено: {results.Passed}, провалено: {results.Failed}, пропущено: {results.Ignored}" +
                                (results.IsCancelled ? ", остановлено" : string.Empty);
            };
            _worker = worker;
            worker.RunWorkerAsync();
        }

        private void OnStop(object sender, RoutedEventArgs e)
        {
            _worker?.CancelAsync();
            _stop.IsEnabled = false;
        }
    }
}
