/*
 * Runs one automated project test in four steps. First each registered auto-test action prepares
 * the project. Then the project checks run silently and write their results to ChecksResults.xml
 * beside the project file. Next, reports that can update themselves are refreshed, and last each
 * action runs its follow-up step. GetReportsForTest gathers the items a test uses: the project
 * path, the checks result path, the artifacts each action returns and the report documents found
 * in the current project tree. Both paths share the actions list, and its order sets the order of
 * the Before and After calls and of the artifacts.
 */
using System.IO;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Report._Common;
using static Prisarix.OS;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Solution;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace Prisarix.CAE.Project 
{
    /// <summary>
    /// Выполняет все проверки проекта
    /// </summary>
    [Component]
    public sealed class CaeProjectAutoTestCheckRunner : ICaeProjectAutoTestCheckRunner
    {
        private readonly IProjectChecksRunner _checksRunner;
        private readonly ICaeApplication _caeApplication;
        private readonly IReadOnlyList<ICaeProjectAutoTestAction> _projectAutoTestActions;

        /// <summary>
        /// A bare file name; GetChecksResultPath places it in the project file's directory.
        /// </summary>
        private const string ChecksResultFilePath = "ChecksResults.xml";
    
        public CaeProjectAutoTestCheckRunner([NotNull] IProjectChecksRunner checksRunner, [NotNull] ICaeApplication caeApplication, 
            [NotNull] IReadOnlyList<ICaeProjectAutoTestAction> projectAutoTestActions)
        {
            Guard.ThrowIf.Argument.IsNull(checksRunner);
            Guard.ThrowIf.Argument.IsNull(projectAutoTestActions);
            _checksRunner = checksRunner;
            _caeApplication = caeApplication;
            _projectAutoTestActions = projectAutoTestActions;
        }
    
        /// <summary>
        /// The order matters. Actions prepare the project before the checks run, reports are
        /// updated only after the checks result file has been written, and AfterCheckAction runs
        /// last. An exception from any step stops the remaining steps, including the
        /// AfterCheckAction calls.
        /// </summary>
        public void RunProjectCheck(CaeProject project)
        {
           
            foreach (var action in _projectAutoTestActions)
            {
                action.BeforeCheckAction(project);
            }
          
            _checksRunner.RunCheckerInSilentMode(GetChecksResultPath(project.GetPath()));

            var reportList = GetReportsForTest(project);
            // Only entries that implement IReportUpdater are updated; OfType skips the two path
            // strings and any other artifacts.
            foreach (var reportUpdater in reportList.OfType<IReportUpdater>())
            {
                reportUpdater.Update();
            }

            foreach (var action in _projectAutoTestActions)
            {
                action.AfterCheckAction(project);
            }
        }

        /// <summary>
        /// Example: for the project path C:\Work\Plant.prj, GetDirectoryName gives C:\Work, which
        /// PathCombiner joins with ChecksResults.xml.
        /// </summary>
        private string GetChecksResultPath(string projectPath)
        {
            var directory = Path.GetDirectoryName(projectPath);
            return PathCombiner.Combine(directory, ChecksResultFilePath);
        }

        /// <summary>
        /// The project path is always the first entry and the checks result path the second,
        /// followed by what CollectReports returns.
        /// </summary>
        public IReadOnlyList<object> GetReportsForTest(CaeProject project)
        {
            var reportList = new List<object>
            {
                project.GetPath(),
                GetChecksResultPath(project.GetPath())
            };
            
            reportList.AddRange(CollectReports(project));

            return reportList;
        }

        /// <summary>
        /// Action artifacts come first, then report documents. The documents come from the
        /// application's current project, read from _caeApplication rather than from the project
        /// argument.
        /// </summary>
        private IReadOnlyList<object> CollectReports(CaeProject project)
        {
            var reportList = new List<object>();

            foreach (var action in _projectAutoTestActions) 
            {
                reportList.AddRange(action.GetAutoTestArtifacts(project));
            }
            
            // добавить документы отчётов из дерева проекта в список
            var caeProject = _caeApplication.CurProject;
            var projectDocuments = caeProject.Children.OfType<IItemObject>();
            
            foreach (var document in projectDocuments)
            {
                // A tree item counts only when its own type is generic and its first generic
                // argument derives from ReportDocument; ReportDocument itself does not count. The
                // argument must also not carry NotForAutoTestAttribute directly, since inherit is
                // false. Items whose Object is null, or is already in the list by Equals, are
                // skipped, so an object already returned as an action artifact is not added twice.
                var genericArguments = document.GetType().GetGenericArguments();
                if (genericArguments.Length == 0)
                {
                    continue;
                }

                var genericArgument = genericArguments[0];

                if (!genericArgument.IsSubclassOf(typeof(ReportDocument)) || 
                    genericArgument.GetCustomAttributes(typeof(NotForAutoTestAttribute),false).Length != 0 || 
                    document.Object == null || reportList.Contains(document.Object))
                {
                    continue;
                }
                reportList.Add(document.Object);
            }

            return reportList;
        }
    }
}
