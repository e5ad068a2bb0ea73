/*
 * Represents one test in the test tree and runs it. RunTest marks the item ignored or processing,
 * registers it with Assert, runs the class's set-up methods and then the test method, and turns
 * the outcome into a final status. The run happens on the parent class item's dispatcher when the
 * method asks for it and the calling thread lacks access. Every status change refreshes the icon,
 * raises a property change and asks the parent class item to recompute its own state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Prisarix.Platform.AutoTest;
using Prisarix.Studio.AutoTest;
using Prisarix.Studio.Tree;

namespace Prisarix.Controls.UI.AutoTest
{
    /// <summary>
    /// Автотест: метод с <see cref="CwTestAttribute"/> объекта тестового класса. Перед методом
    /// вызываются методы класса с <see cref="CwSetUpAttribute"/>; метод с
    /// <see cref="CwDispatcherInvoke"/> выполняется в потоке интерфейса. Параметры метода – пути
    /// <see cref="TestSourcePathAttribute"/>, собранные при запуске. Тест провален, если
    /// метод бросил исключение или записал сообщение об ошибке.
    /// </summary>
    public class AutoTestItem : Item, IAutoTestItem
    {
        /// <summary>
        /// Starts as Unknown, which shows the plain test icon until the first run.
        /// </summary>
        private AutoTestStatusEnum _status = AutoTestStatusEnum.Unknown;

        private readonly ITestSourcePathFormater _pathFormater;

        /// <summary>
        /// A null method is tolerated here, leaving Name and Text null and IsIgnored false.
        /// </summary>
        public AutoTestItem(object target, MethodInfo method, ITestSourcePathFormater pathFormater)
        {
            Target = target;
            Method = method;
            _pathFormater = pathFormater;
            Name = method?.Name;
            Text = method?.Name;
        }

        /// <summary>
        /// Объект тестового класса
        /// </summary>
        public object Target { get; }

        /// <summary>
        /// Метод теста
        /// </summary>
        public MethodInfo Method { get; }

        /// <summary>
        /// Тест помечен <see cref="CwIgnoreAttribute"/> (сам или его класс).
        /// </summary>
        public bool IsIgnored => Method != null && (Method.IsDefined(typeof(CwIgnoreAttribute), false) ||
                                                    (Method.DeclaringType?.IsDefined(typeof(CwIgnoreAttribute), false) ?? false));

        /// <inheritdoc />
        public AutoTestStatusEnum AutoTestStat => _status;

        /// <inheritdoc />
        public List<TestMessage> TestMessages { get; set; } = new List<TestMessage>();

        /// <inheritdoc />
        public string TestMessage => string.Join(Environment.NewLine, TestMessages.Where(m => m != null).Select(m => m.Message));

        /// <inheritdoc />
        public long ElapsedMilliseconds { get; private set; }

        /// <inheritdoc />
        public override IEnumerable<Enum> Images
        {
            get
            {
                // Ignored and Unknown share the default icon, while Processing, Success and Fail
                // each have their own.
                switch (_status)
                {
                    case AutoTestStatusEnum.Processing:
                        return new List<Enum> { Prisarix.Platform.Images.Loading };
                    case AutoTestStatusEnum.Success:
                        return new List<Enum> { Prisarix.Platform.Images.Success16 };
                    case AutoTestStatusEnum.Fail:
                        return new List<Enum> { Prisarix.Platform.Images.Error };
                    default:
                        return new List<Enum> { Prisarix.Platform.Images.Test };
                }
            }
        }

        /// <inheritdoc />
        public void RunTest()
        {
            // A fresh list for each run, so messages from an earlier run never decide this run's
            // status.
            TestMessages = new List<TestMessage>();
            if (IsIgnored)
            {
                // Ignored tests are neither timed nor invoked, so ElapsedMilliseconds keeps the
                // previous run's value.
                SetStatus(AutoTestStatusEnum.Ignored);
                return;
            }

            SetStatus(AutoTestStatusEnum.Processing);
            var stopwatch = Stopwatch.StartNew();
            // Registered before the method runs and cleared in finally, so the registration never
            // outlives this run, even when the test throws.
            Assert.SetCurrentUnitTest(this);
            try
            {
                var dispatcher = (Parent as AutoTestClassItem)?.GetDispatcher();
                // All three conditions must hold to marshal: a parent class item with a
                // dispatcher, the CwDispatcherInvoke mark on the method, and a thread without
                // access. Otherwise the test runs on the calling thread.
                if (dispatcher != null && Method.IsDefined(typeof(CwDispatcherInvoke), false) && !dispatcher.CheckAccess())
                {
                    // Invoke(Delegate, object[]): Mono's WindowsBase has no Invoke(Action), and the method would not load
                    dispatcher.Invoke(new Action(Invoke), Array.Empty<object>());
                }
                else
                {
                    Invoke();
                }

                // A test that returns normally still fails if it logged any Error message; null
                // entries are skipped.
                var failed = TestMessages.Any(m => m != null && m.Type == TestMessageType.Error);
                SetStatus(failed ? AutoTestStatusEnum.Fail : AutoTestStatusEnum.Success);
            }
            catch (Exception ex)
            {
                // MethodInfo.Invoke wraps exceptions thrown by the test in
                // TargetInvocationException, so the inner one is reported. A thrown
                // AutoTestFailedException contributes only its failure text; anything else
                // contributes its full text with stack trace.
                var error = ex is TargetInvocationException { InnerException: not null } ? ex.InnerException : ex;
                var text = error is AutoTestFailedException failed ? failed.TestFailedMessage : error.ToString();
                TestMessages.Add(new TestMessage(text, TestMessageType.Error));
                SetStatus(AutoTestStatusEnum.Fail);
            }
            finally
            {
                stopwatch.Stop();
                // The elapsed time covers the set-up methods and any dispatcher hand-off as well
                // as the test body.
                ElapsedMilliseconds = stopwatch.ElapsedMilliseconds;
                Assert.SetCurrentUnitTest(null);
            }
        }

        private void Invoke()
        {
            if (Target != null)
            {
                // Set-up methods of any visibility, including those with inherited attribute
                // marks, run before every test of the class. Only parameterless ones are called,
                // and GetMethods returns them in no fixed order.
                foreach (var setUp in Target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                                           .Where(m => m.IsDefined(typeof(CwSetUpAttribute), true) && m.GetParameters().Length == 0))
                {
                    setUp.Invoke(Target, null);
                }
            }

            // Each parameter gets the formatted path of its TestSourcePathAttribute collection;
            // the reflector only admits methods whose every parameter carries that attribute.
            var args = Method.GetParameters()
                             .Select(p => (object)_pathFormater.Format(p.GetCustomAttribute<TestSourcePathAttribute>().Collection))
                             .ToArray();
            // Static tests get a null target. An instance test whose target could not be created
            // throws here, and RunTest records that as a failure.
            Method.Invoke(Method.IsStatic ? null : Target, args);
        }

        private void SetStatus(AutoTestStatusEnum status)
        {
            // The field is set first, so the icon and property-change handlers read the new
            // status.
            _status = status;
            OnImagesChanged();
            InvokePropertyChanged(nameof(AutoTestStat));
            (Parent as AutoTestClassItem)?.UpdateTestState();
        }
    }
}
