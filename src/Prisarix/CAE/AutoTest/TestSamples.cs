/*
 * Runs the sample regression check for each project that ITest.TestProjects reaches. TestSamples
 * hands TestProjects a per-project step with a fixed order: build report records, save reference
 * copies, optionally run a caller action, probe every net object's tooltip, run the project check,
 * save the rebuilt copies and compare them. Every step raises results in the one shared
 * TestResult. XmlComparer performs each file comparison for Test's CompareReports. It uses XmlDiff
 * through reflection when that can be set up, and a node-by-node reader walk otherwise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Microsoft.XmlDiffPatch;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.AutoTest;
using Prisarix.CAE.Project;
using Prisarix.Extensions;
using static Prisarix.OS;
using Prisarix.Studio.AutoTest;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.CAE.AutoTest {
    [Component]
    public sealed class TestSamples {
        #region Fields

        /// <summary>
        /// Supplies the solution loop and the record, save and compare steps used for each project.
        /// </summary>
        private readonly ITest _test;
        private readonly IAcadWoLinker _acadWoLinker;
        private readonly ICaeProjectAutoTestCheckRunner _caeProjectAutoTestRunner;
        private readonly IAcadNetFactory _netFactory;

        #endregion

        #region Constructors

        /// <summary>
        /// Every dependency is checked for null up front, so a missing one fails at construction
        /// rather than partway through a run.
        /// </summary>
        public TestSamples(ITest test, IAcadWoLinker acadWoLinker, ICaeProjectAutoTestCheckRunner caeProjectAutoTestRunner, IAcadNetFactory netFactory) {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(test, nameof(test));
            Guard.ThrowIf.Argument.IsNull(acadWoLinker, nameof(acadWoLinker));
            Guard.ThrowIf.Argument.IsNull(caeProjectAutoTestRunner, nameof(caeProjectAutoTestRunner));
            _test = test;
            _acadWoLinker = acadWoLinker;
            _caeProjectAutoTestRunner = caeProjectAutoTestRunner;
            _netFactory = netFactory;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Wraps the per-project sample test around TestProjects; action, if given, runs after the
        /// reference copies are saved and before the check.
        /// </summary>
        public TestResult Test(string testFolder, string logDir, TestProjectPredicate action = null) {
            // The lambda captures logDir and action, so every project in every solution writes its
            // copies under the same log root.
            return _test.TestProjects(testFolder, (project, result) => TestSampleProject(project, result, logDir, action));
        }
        #endregion

        #region Support methods

        /// <summary>
        /// Order matters: reference reports are saved before the check and rebuilt reports after
        /// it, then both are compared. Any exception marks the project as Exception, and the linker
        /// events are always flushed.
        /// </summary>
        private void TestSampleProject(IProject project, TestResult testResult, string logDir, TestProjectPredicate action = null) {
            CaeProject caeProject = (CaeProject) project.Object;
            try {
                // Records are built before anything runs, so each record's sample and test paths
                // share one timestamped folder for this project.
                List<Test.ProjectTestItem> recordList = _test.CreateRecordsList(project, logDir);
                // false writes the reference copies to SamplePath while the reports still hold
                // their state from before the check.
                _test.SaveReports(testResult, false, recordList);
                if (action != null) {
                    action(project, testResult);
                }

                // Tooltip failures do not stop the project: they are logged, they mark the result
                // as Exception, and the check still runs.
                IReadOnlyList<Exception> tooltipsException = CheckTooltips();

                if (!tooltipsException.IsEmpty()) {
                    foreach (Exception exception in tooltipsException) {
                        testResult.Log(new TestMessage(exception.ToString(), TestMessageType.Info));
                    }
                    testResult.AddResult(ProjectTestResults.Exception);
                }

                // Reports produced by the check are copied afterwards as the test copies, so this
                // call has to stay between the two SaveReports calls.
                _caeProjectAutoTestRunner.RunProjectCheck(caeProject);
                // This saves the first project of the workspace, not necessarily the one being
                // tested.
                Prisarix.CAE.Project.CaeAddin.Studio.Workspace.Projects[0].Save();
                // true writes to TestPath; a file already there is left as it is and logged as an
                // error.
                _test.SaveReports(testResult, true, recordList);
                // AddResult keeps the higher of the current result and the worst record result.
                testResult.AddResult(_test.CompareReports(testResult, recordList));
            }
            catch (Exception ex) {
                // Every step after the failing one is skipped, so the rebuilt copies may not be
                // saved or compared for this project.
                testResult.Log(new TestMessage(ex.ToString(), TestMessageType.Info));
                testResult.AddResult(ProjectTestResults.Exception);
            }
            finally {
                // Runs on success and on failure, so events queued during this project are handled
                // before control returns to the solution loop.
                _acadWoLinker.CheckEvents();
                _acadWoLinker.CommandEnded();
            }
        }

        /// <summary>
        /// Builds a net and requests every object's tooltip, collecting failures instead of
        /// stopping at the first one.
        /// </summary>
        private IReadOnlyList<Exception> CheckTooltips() {
            // A new net is created and loaded on every call rather than reused.
            IAcadNet net = _netFactory.NewNet();
            net.Load();
            List<Exception> exceptions=new List<Exception>();
            var objects = net.GetNodes<IAcadObject>();
            foreach (var o in objects) {
                try {
                    // The returned tooltip is discarded; only whether the call throws matters.
                    o.GetObjectTooltip(0);
                }
                catch (Exception e) {
                    exceptions.Add(e);
                }
            }
            // An empty list means no node threw, which includes a net with no nodes at all.
            return exceptions;
        }

        #endregion
    }

    #region Support classes

    public sealed class XmlComparer {
        #region Fields

        /// <summary>
        /// Both stay null when set-up fails; CompareXml checks these fields, not ComparerMethod, to
        /// pick the path.
        /// </summary>
        private readonly object _xmlDiffInstance;
        private readonly System.Reflection.MethodInfo _xmlDiffCompareMethodInfo;

        #endregion

        #region Constructors

        /// <summary>
        /// XmlDiff is created through reflection with IgnoreChildOrder. If anything fails it falls
        /// back to a node-by-node comparison.
        /// </summary>
        public XmlComparer() {
            try {
                var assembly = typeof(XmlDiff).Assembly;
                Type xmlDiffType = assembly.GetType("Microsoft.XmlDiffPatch.XmlDiff");
                // Enum.Parse throws if the option name is missing, which lands in the catch and
                // selects Direct.
                object diffOption = Enum.Parse(assembly.GetType("Microsoft.XmlDiffPatch.XmlDiffOptions"), "IgnoreChildOrder");
                _xmlDiffInstance = Activator.CreateInstance(xmlDiffType, new[] { diffOption });
                // GetMethod returns null when no Compare overload takes exactly two XmlReader
                // arguments, which leads to Direct.
                _xmlDiffCompareMethodInfo = xmlDiffType.GetMethod("Compare", new[] { typeof(XmlReader), typeof(XmlReader) });
                if (_xmlDiffInstance != null && _xmlDiffCompareMethodInfo != null) {
                    ComparerMethod = XmlComparerMethod.XmlDiff;
                }
                else {
                    ComparerMethod = XmlComparerMethod.Direct;
                }
            }
            catch (Exception)
            {
                // Resetting both keeps a half-finished set-up, such as an instance created before
                // the method lookup threw, from being used.
                _xmlDiffInstance = null;
                _xmlDiffCompareMethodInfo = null;
                ComparerMethod = XmlComparerMethod.Direct;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Any error, such as a missing or malformed file, becomes Exception instead of
        /// propagating.
        /// </summary>
        public ProjectTestResults CompareXml(string path1, string path2) {
            try {
                if (_xmlDiffInstance != null && _xmlDiffCompareMethodInfo != null) {
                    return CompareXmlWithXmlDiff(path1, path2);
                }
                return CompareXmlDirect(path1, path2);
            }
            catch {
                return ProjectTestResults.Exception;
            }
        }

        #endregion

        #region Support methods

        private ProjectTestResults CompareXmlWithXmlDiff(string path1, string path2) {
            using (XmlReader reader1 = XmlReader.Create(path1)) {
                using (XmlReader reader2 = XmlReader.Create(path2)) {
                    // Compare's bool comes back boxed: true gives Equal and false gives Different,
                    // so this path never yields Similar. An exception inside Compare surfaces
                    // wrapped by reflection and is turned into Exception by CompareXml.
                    if ((bool)_xmlDiffCompareMethodInfo.Invoke(_xmlDiffInstance, new object[] { reader1, reader2 }))
                        return ProjectTestResults.Equal;
                }
            }
            return ProjectTestResults.Different;
        }

        /// <summary>
        /// Compares both files node by node in document order, so reordered children count as
        /// different. Attributes are compared by value and position only.
        /// </summary>
        private ProjectTestResults CompareXmlDirect(string path1, string path2) {
            // Starts at Equal and can only change to Different, which ends the walk at the first
            // mismatch.
            ProjectTestResults result = ProjectTestResults.Equal;
            using (XmlReader reader1 = XmlReader.Create(path1)) {
                using (XmlReader reader2 = XmlReader.Create(path2)) {
                    while (true) {
                        bool read1 = reader1.Read();
                        bool read2 = reader2.Read();
                        // One file has more nodes than the other.
                        if (read1 != read2) {
                            result = ProjectTestResults.Different;
                            break;
                        }
                        // Both readers ended together with no mismatch, so result stays Equal.
                        if (!read1) {
                            break;
                        }
                        if (reader2.NodeType != reader1.NodeType) {
                            result = ProjectTestResults.Different;
                            break;
                        }
                        if (reader2.Name != reader1.Name) {
                            result = ProjectTestResults.Different;
                            break;
                        }
                        if (reader2.ValueType != reader1.ValueType) {
                            result = ProjectTestResults.Different;
                            break;
                        }
                        // With default reader settings, whitespace and comment nodes are read too,
                        // so formatting changes alone can count as Different.
                        if (reader2.Value != reader1.Value) {
                            result = ProjectTestResults.Different;
                            break;
                        }
                        if (reader2.HasAttributes != reader1.HasAttributes) {
                            result = ProjectTestResults.Different;
                            break;
                        }
                        if (reader2.HasAttributes) {
                            if (reader2.AttributeCount != reader1.AttributeCount) {
                                result = ProjectTestResults.Different;
                                break;
                            }
                            for (int i = 0; i < reader2.AttributeCount; i++) {
                                // This break leaves only the for loop; the while loop keeps
                                // reading, but result stays Different because nothing resets it.
                                if (reader2.GetAttribute(i) != reader1.GetAttribute(i)) {
                                    result = ProjectTestResults.Different;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reports which path the constructor chose; assigning it does not change how CompareXml
        /// compares.
        /// </summary>
        public XmlComparerMethod ComparerMethod { get; set; }

        #endregion

        #region Nested types

        public enum XmlComparerMethod {
            XmlDiff,
            Direct
        }
        #endregion
    }

    #endregion
}
