/*
 * Runs regression checks on sample solutions and compares the reports they produce. It walks a
 * directory tree for *.csw solution files, opens each one in the studio workspace, runs a
 * caller-supplied predicate on every project, then saves, closes and restores the studio backup.
 * Helper methods build a list of report files per project, each with a sample path and a test
 * path, copy the reports into those folders, and compare each sample/test pair as XML, keeping the
 * highest-ranked ProjectTestResults value. A failed comparison is logged with actions that can
 * launch an external diff tool or copy the test file into the test box. The diff command and its
 * argument template are kept as a two-line config file in the user data folder, loaded by the
 * constructor and written by SaveCompareCommand.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Prisarix.Acad;
using Prisarix.AutoTest;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Project;
using Prisarix.Extensions;
using static Prisarix.OS;
using Prisarix.Platform.AutoTest;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Studio.AutoTest;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.CAE.AutoTest {
    [Component]
    public sealed class Test : ITest {
        #region Fields

        /// <summary>
        /// Joined with the user data path in GetConfigFileName to locate the two-line diff settings
        /// file.
        /// </summary>
        private const string FileName = "AutoTest.config";
        private readonly IAutoTestPathService _autoTestPathService;
        private readonly IDialogStack _dialogStack;
        private readonly IGlobVarsService _globVarsService;
        private readonly ICaeProjectAutoTestCheckRunner _caeProjectAutoTestRunner;
        /// <summary>
        /// Executable started for visual diffs; read from the first line of the config file, and
        /// when empty ExternalDiff shows the settings window instead of launching anything.
        /// </summary>
        public string CompareCommand { get; set; }
        /// <summary>
        /// Format template in which {0} is the sample file and {1} is the test file, each quoted so
        /// that paths with spaces stay one argument; for example, sample "a b.xml" and test "c.xml"
        /// become "a b.xml" "c.xml" with the quotes kept.
        /// </summary>
        public string CompareCommandArgs { get; set; } = "\"{0}\" \"{1}\"";

        #endregion

        #region Constructors

        public Test(IAutoTestPathService autoTestPathService, IDialogStack dialogStack, IGlobVarsService globVarsService, ICaeProjectAutoTestCheckRunner caeProjectAutoTestRunner) {
            _autoTestPathService = autoTestPathService;
            _dialogStack = dialogStack;
            _globVarsService = globVarsService;
            _caeProjectAutoTestRunner = caeProjectAutoTestRunner;
            // Must run after _globVarsService is assigned, because GetConfigFileName reads its
            // UserDataPath; values saved in the file replace the default argument template.
            LoadCompareCommand();
        }

        #endregion

        #region Properties

        /// <summary>
        /// When true, CompareReports launches the external diff as soon as each comparison fails,
        /// not only from the logged Compare action.
        /// </summary>
        public bool VisualDiff { get; set; }
        #endregion

        #region ITest Members

        /// <summary>
        /// Shares one TestResult across all solutions and calls the predicate once per project; the
        /// finally block logs the total time even when a solution throws, but the exception still
        /// propagates and no result is returned.
        /// </summary>
        public TestResult TestProjects(string workingPath, TestProjectPredicate testProject) {
            TestResult testResult = new TestResult();
            Stopwatch totalStopwatch = new Stopwatch();
            totalStopwatch.Start();
            try {
                testResult.Log(new TestMessage("Start samples testing", TestMessageType.Info));
                testResult.Log(new TestMessage("Temp directory: " + PathCombiner.GetTempPath(), TestMessageType.Info));
                testResult.Log(new TestMessage("Work samples path: " + workingPath, TestMessageType.Info));
                // A missing directory gives an empty list, so the loop does nothing and only the
                // error message is logged.
                IReadOnlyList<string> solutions = GetAllSolutions(testResult, workingPath);
                testResult.Log(new TestMessage($"Total {solutions.Count} solutions", TestMessageType.Info));
                foreach (string sln in solutions) {
                    TestSolutiuon(testResult, sln, testProject);
                }
                // Collects garbage before measuring, so the figures show memory still in use after
                // every solution has been closed.
                testResult.LogCurrentMemory();
            }
            finally {
                totalStopwatch.Stop();
                testResult.Log(new TestMessage($"Finish samples testing. Total time (ms): {totalStopwatch.ElapsedMilliseconds}",
                                               TestMessageType.Debug));
            }
            return testResult;
        }

        private IReadOnlyList<string> GetAllSolutions(TestResult testResult, string path) {
            List<string> result = new List<string>();
            if (!Directory.Exists(path)) {

                testResult.Log(new TestMessage("Directory not found " + path + ":", TestMessageType.Error));
            }
            else
                ProcessSubDirectory(testResult, path, result);
            return result;
        }

        /// <summary>
        /// Searches depth first. A directory holding exactly one .csw file is a solution root, and
        /// its subdirectories are not searched. A directory holding two or more is logged and
        /// skipped together with everything below it. A directory with none is searched through its
        /// subdirectories. For example, with root/A/x.csw and root/A/B/y.csw only x.csw is found.
        /// </summary>
        private void ProcessSubDirectory(TestResult testResult, string path, ICollection<string> solutions) {
            string[] files = Directory.GetFiles(path, "*.csw", SearchOption.TopDirectoryOnly);
            if (files.Length > 1) {
                testResult.Log(
                               new TestMessage($"More then one solutions ({files.Length}) in the same directory {path}",
                                               TestMessageType.Info));
                return;
            }
            if (files.Length == 0) {
                string[] subDirs = Directory.GetDirectories(path);
                foreach (string sub in subDirs) {
                    ProcessSubDirectory(testResult, sub, solutions);
                }
                return;
            }
            solutions.Add(files[0]);
        }

        /// <summary>
        /// Backups are stopped before the solution is opened and restored in the finally block, so
        /// this runs even after the early return for a solution that fails to open, or after an
        /// exception.
        /// </summary>
        private void TestSolutiuon(TestResult testResult, string slnPath, TestProjectPredicate testProject) {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            try {
                Prisarix.CAE.Project.CaeAddin.Studio.StopBackup();
                testResult.Log(new TestMessage("Solution " + slnPath + ":", TestMessageType.Info));
                Prisarix.CAE.Project.CaeAddin.Studio.Workspace.Open(slnPath, false);

                // Because testResult.Result accumulates over every solution tested so far,
                // maxResult also includes results recorded for earlier solutions; it stays Unknown
                // only when the solution has no projects.
                ProjectTestResults maxResult = ProjectTestResults.Unknown;

                // On failure the solution is not saved or closed; Exception is added to the
                // overall result and the finally block still restores the backup.
                if (!Prisarix.CAE.Project.CaeAddin.Studio.Workspace.IsOpened) {
                    testResult.AddResult(ProjectTestResults.Exception);
                    testResult.Log(new TestMessage("Solution opened: Fail", TestMessageType.Error));
                    return;
                }
                testResult.Log(new TestMessage("Solution opened: OK", TestMessageType.Info));
                foreach (IProject project in Prisarix.CAE.Project.CaeAddin.Studio.Workspace.Projects) {
                    testProject(project, testResult);
                    if (maxResult < testResult.Result)
                        maxResult = testResult.Result;
                }
                if (testResult.Result < maxResult)
                    testResult.AddResult(maxResult);
                testResult.Log(new TestMessage("Solution tested: OK", TestMessageType.Info));
                // The workspace is saved and then closed; each OK message is logged only after its
                // call returns.
                Prisarix.CAE.Project.CaeAddin.Studio.Workspace.SaveAll();
                testResult.Log(new TestMessage("Solution saved: OK", TestMessageType.Info));
                Prisarix.CAE.Project.CaeAddin.Studio.Workspace.Close();
                testResult.Log(new TestMessage("Solution closed: OK", TestMessageType.Info));

                // Only Equal counts as success. Unknown, such as a solution with no projects, is
                // reported as a failure, and any other enum value throws.
                switch (maxResult) {
                    case ProjectTestResults.Equal:
                        testResult.Log(new TestMessage("Solution test data are equal: SUCCESS", TestMessageType.Info));
                        break;
                    case ProjectTestResults.Unknown:
                    case ProjectTestResults.Similar:
                    case ProjectTestResults.Different:
                    case ProjectTestResults.Exception:
                        testResult.Log(new TestMessage("Solution test data are equal: FAIL", TestMessageType.Error));
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            finally {
                stopWatch.Stop();
                // Logged from the finally block, so the time per solution appears even when
                // testing fails part-way.
                testResult?.Log(new TestMessage($"Time elapsed: {stopWatch.ElapsedMilliseconds} Solution: {slnPath}",
                                                TestMessageType.Info));
                Prisarix.CAE.Project.CaeAddin.Studio.RestoreBackup();
            }
        }

        #endregion

        #region Support methods

        #region TestProject

        /// <summary>
        /// Builds the report records for one project under a folder named
        /// &lt;project&gt;_MM-dd_HH-mm-ss inside logDir, with "sample" and "test" subfolders. Two
        /// calls for the same project within one second get the same folder.
        /// </summary>
        public List<ProjectTestItem> CreateRecordsList(IProject project, string logDir) {
            List<ProjectTestItem> list = new List<ProjectTestItem>();
            CaeProject obj = (CaeProject) project.Object;

            StringBuilder logDirName = new StringBuilder();
            logDirName.Append(project.Name);
            logDirName.Append("_");
            logDirName.Append(DateTime.Now.ToString("MM-dd_HH-mm-ss"));

            string logPath = PathCombiner.Combine(logDir, logDirName.ToString());
            string sampleDir = PathCombiner.Combine(logPath, "sample");
            string testDir = PathCombiner.Combine(logPath, "test");

            // The runner yields either plain string paths, which may be files or directories, or
            // other keys that project.GetDocument resolves to documents.
            foreach (var reportsForTest in _caeProjectAutoTestRunner.GetReportsForTest(obj)) {
                if (reportsForTest is string report) {
                    AddReport(list, report, sampleDir, testDir);
                }
                else {
                    IDocument document= project.GetDocument(reportsForTest);
                    AddReport(list, document, sampleDir, testDir);
                }
            }
            return list;
        }

        /// <summary>
        /// Adds a record for the document's own path and attaches the document to the last record,
        /// which assumes the path has an extension so that exactly one record was just appended.
        /// Child documents are then added recursively.
        /// </summary>
        private void AddReport(IList<ProjectTestItem> recordList, IDocument report, string sampleDir,
                               string testDir) {
            AddReport(recordList, report.Path, sampleDir, testDir);
            recordList[recordList.Count - 1].Report = report;
            if (report.Children.Count == 0) {
                return;
            }
            // Children are nested under a folder named after the parent file. For example, parent
            // Main.rpt with child Part.rpt gives sample/Main/Part.rpt; if the name is empty,
            // children share the parent's folders.
            string dirName = Path.GetFileNameWithoutExtension(report.Path);
            if (!string.IsNullOrEmpty(dirName)) {
                sampleDir = PathCombiner.Combine(sampleDir, dirName);
                testDir = PathCombiner.Combine(testDir, dirName);
            }
            foreach (var item in report.Children) {
                if (item is IDocument doc) {
                    AddReport(recordList, doc, sampleDir, testDir);
                }
            }
        }

        private void AddReport(ICollection<ProjectTestItem> recordList, string path, string sampleDir,
                               string testDir) {
            // A path without an extension is treated as a directory, and each of its top-level
            // files is added into the same sample/test folders. Subdirectories are not descended,
            // and a missing extensionless path adds nothing.
            if (System.IO.Path.GetExtension(path) == "") {
                if (Directory.Exists(path)) {
                    string[] files = Directory.GetFiles(path);
                    foreach (string file in files) {
                        AddReport(recordList, file, sampleDir, testDir);
                    }
                }
                return;
            }
            ProjectTestItem record = new ProjectTestItem();
            string fileName = Path.GetFileName(path);
            record.Name = fileName;
            record.Path = path;
            // Only the file name is kept, so two sources with the same name in one folder map to
            // the same sample and test paths.
            record.SamplePath = PathCombiner.Combine(sampleDir, fileName);
            record.TestPath = PathCombiner.Combine(testDir, fileName);
            recordList.Add(record);
        }

        /// <summary>
        /// isTest selects whether reports are copied into the test folders or the sample folders.
        /// An attached document is saved first so the file on disk is current before it is copied.
        /// A missing source file is skipped silently, and an existing destination is never
        /// overwritten: a localized error is logged instead.
        /// </summary>
        public void SaveReports(TestResult testResult, bool isTest, IEnumerable<ProjectTestItem> recordList) {
            foreach (ProjectTestItem record in recordList) {
                record.Report?.Save();
                string destPath = isTest ? record.TestPath : record.SamplePath;

                CheckDir(destPath);

                if (File.Exists(record.Path)) {
                    if (File.Exists(destPath)) {
                        testResult.Log(
                                       new TestMessage(
                                                       string.Format(
                                                                     LocalizationManagerExtension.GetLocalizedString(
                                                                                                            CaeProjectLocalizationDictionary
                                                                                                                .ФайлУжеСуществует__0_),
                                                                     destPath), TestMessageType.Error));
                    }
                    else {
                        File.Copy(record.Path, destPath);
                    }
                }
            }
        }

        /// <summary>
        /// Creates the parent folder of a file path when it is absent; a path with no directory
        /// part, where GetDirectoryName returns null, is left alone.
        /// </summary>
        private void CheckDir(string file) {
            string path = Path.GetDirectoryName(file);
            if (path != null) {
                if (!Directory.Exists(path)) {
                    Directory.CreateDirectory(path);
                }
            }
        }

        /// <summary>
        /// Stores each record's comparison result on the record and returns the highest value
        /// found, or Unknown for an empty list.
        /// </summary>
        public ProjectTestResults CompareReports(TestResult testResult, IEnumerable<ProjectTestItem> recordList) {
            ProjectTestResults result = ProjectTestResults.Unknown;
            foreach (ProjectTestItem record in recordList) {
                record.Result = CompareXmlFile(record.SamplePath, record.TestPath);
                if (result < record.Result) {
                    result = record.Result;
                }
                if (record.Result == ProjectTestResults.Equal) {
                    testResult.Log(new TestMessage("EQUAL COMPARE: " + record.SamplePath, TestMessageType.Info));
                }
                else {
                    // The failure message carries two UI actions: Compare reopens the diff for
                    // this record, and Copy passes the record to CopyAction together with the test
                    // box path as the temp path.
                    testResult.Log(new TestMessage("FAIL COMPARE: " + record.SamplePath, TestMessageType.Error) {
                        Action = param => CompareAction(testResult, param), ActionName = "Compare", ActionParameter = record,
                        TempPath = _autoTestPathService.TestBoxPath, CopyAction = (path, param) => CopyAction(path, param),
                        CopyActionName = "Copy"
                    });
                    if (VisualDiff)
                        ExternalDiff(testResult, record.SamplePath, record.TestPath);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the destination by removing every occurrence of tempPath from the record's source
        /// path and appending the rest to TestBoxPath; for example, tempPath C:\tmp, source
        /// C:\tmp\s1\a.xml and box D:\box give D:\box\s1\a.xml. An existing file is overwritten,
        /// and any exception gives false.
        /// </summary>
        private bool CopyAction(string tempPath, object param) {
            ProjectTestItem ptr = (ProjectTestItem) param;
            string testsBoxFile = _autoTestPathService.TestBoxPath;
            string samplePath = ptr.Path.Replace(tempPath, string.Empty);

            string destFile = testsBoxFile + samplePath;
            try {
                File.Copy(ptr.TestPath, destFile, true);
            }
            catch (Exception) {
                return false;
            }
            return true;
        }

        private void CompareAction(TestResult testResult, object param) {
            ProjectTestItem ptr = (ProjectTestItem) param;
            ExternalDiff(testResult, ptr.SamplePath, ptr.TestPath);
        }

        /// <summary>
        /// With no command set, the settings window is shown, and the command is checked again
        /// afterwards; if it is still empty nothing is launched. Failures to start the process are
        /// logged, not thrown.
        /// </summary>
        private void ExternalDiff(TestResult testResult, string p1, string p2) {
            try {
                if (string.IsNullOrEmpty(CompareCommand)) {
                    new CompareSettingsWindow().ShowDialogOnOwner(_dialogStack);
                }
                if (string.IsNullOrEmpty(CompareCommand)) {
                    return;
                }
                ProcessStartInfo startInfo = new ProcessStartInfo(CompareCommand, string.Format(CompareCommandArgs, p1, p2));
                startInfo.UseShellExecute = true;
                Process.Start(startInfo);
            }
            catch (Exception) {
                testResult.Log(new TestMessage("Could not start external diff program", TestMessageType.Error));
            }
        }

        /// <summary>
        /// A new comparer is created for each file pair; its result becomes the record's Result.
        /// </summary>
        private ProjectTestResults CompareXmlFile(string sampleFile, string testFile) {
            XmlComparer xmlComparer = new XmlComparer();
            return xmlComparer.CompareXml(sampleFile, testFile);
        }

        private string GetConfigFileName() {
            return PathCombiner.Combine(_globVarsService.UserDataPath, FileName);
        }

        /// <summary>
        /// Writes the command on the first line and the argument template on the second, matching
        /// the order LoadCompareCommand reads; write errors are logged and swallowed.
        /// </summary>
        public void SaveCompareCommand() {
            try {
                File.WriteAllLines(GetConfigFileName(), new[] {CompareCommand, CompareCommandArgs});
            }
            catch (Exception ex) {
                ExceptionLogger.Log(ex);
            }
        }

        /// <summary>
        /// A missing file keeps the defaults. A file with fewer than two lines throws on indexing,
        /// which is caught and logged, possibly after CompareCommand has already been taken from
        /// the first line.
        /// </summary>
        private void LoadCompareCommand() {
            try {
                string fileName = GetConfigFileName();
                if (!File.Exists(fileName)) {
                    return;
                }
                string[] lines = File.ReadAllLines(fileName);
                CompareCommand = lines[0];
                CompareCommandArgs = lines[1];
            }
            catch (Exception ex) {
                ExceptionLogger.Log(ex);
            }
        }

        /// <summary>
        /// One report file: Path is its source, SamplePath and TestPath are where SaveReports
        /// copies it, Report is the optional document saved before copying, and Result is set by
        /// CompareReports.
        /// </summary>
        public sealed class ProjectTestItem {
            public IDocument Report { get; set; }
            public string Path { get; set; }
            public string Name { get; set; }
            public string SamplePath { get; set; }
            public string TestPath { get; set; }
            public ProjectTestResults Result { get; set; }
        }
    }

    #endregion

    #endregion
}
