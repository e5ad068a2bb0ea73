/*
 * Collects the outcome of a test run: a single result value that never decreases, plus the list of
 * logged messages. Every logged message is also written to the studio main form's output. It can
 * also log process memory use, optionally after forcing garbage collection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Prisarix.AutoTest;
using Prisarix.Studio.AutoTest;
using Prisarix.Studio.Utils;

namespace Prisarix.CAE.AutoTest {
    public sealed class TestResult {
        #region Constructors

        public TestResult() {
            Result = ProjectTestResults.Unknown;
            Messages = new List<TestMessage>();
        }

        #endregion

        #region ITestResult Members

        /// <summary>
        /// A value at or below the current one is ignored, so Result only ever rises, starting from
        /// Unknown.
        /// </summary>
        public void AddResult(ProjectTestResults result) {
            if (result > Result)
                Result = result;
        }

        public ProjectTestResults Result { get; private set; }

        public List<TestMessage> Messages { get; }

        #endregion

        /// <summary>
        /// Each message is stored in Messages and echoed at once to the studio output window.
        /// </summary>
        public void Log(TestMessage msg) {
            Messages?.Add(msg);
            Prisarix.CAE.Project.CaeAddin.Studio.MainForm.Output.WriteLine(msg.ToString());
        }

        public void LogCurrentMemory() {
            LogCurrentMemory(true, string.Empty);
        }

        private void LogCurrentMemory(bool whithGcCollect, string msg) {
            long total;
            long managed;
            long unmanaged;
            GetCurrentMemory(out total, out managed, out unmanaged, whithGcCollect);
            if (!string.IsNullOrEmpty(msg))
                Log(new TestMessage(msg, TestMessageType.Info));
            Log(new TestMessage("Used memory managed : " + Format.FormatMemory(managed), TestMessageType.Info));
            Log(new TestMessage("Used memory unmanaged : " + Format.FormatMemory(unmanaged), TestMessageType.Info));
            Log(new TestMessage("Used memory total : " + Format.FormatMemory(total), TestMessageType.Info));
        }

        /// <summary>
        /// Collects twice around waiting for finalizers, so objects freed by finalizers are also
        /// reclaimed. Unmanaged is estimated as private bytes minus the managed heap size.
        /// </summary>
        private void GetCurrentMemory(out long total, out long managed, out long unmanaged,
                                      bool withGcCollect = true) {
            if (withGcCollect) {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
            total = Process.GetCurrentProcess().PrivateMemorySize64;
            managed = GC.GetTotalMemory(true);
            unmanaged = total - managed;
        }
    }
}
