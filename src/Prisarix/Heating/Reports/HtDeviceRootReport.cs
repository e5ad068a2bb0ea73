/*
 * A heating device report that takes its templates from Report/DeviceReport under the install
 * folder, names its schema by a constant and hands updating to a shared report updater.
 */
namespace Prisarix.Heating.Reports
{
    using Prisarix.CAE;
    using Prisarix.CAE.Project;
    using Prisarix.CAE.Report;
    using Prisarix.CAE.Report._Common;
    using static Prisarix.OS;
    using Prisarix.Studio.DocCore;

    public class HtDeviceRootReport: ReportDocument, IReportUpdater
    {
        public const string HtDeviceNodeSchemaName = "HtDeviceRootReportPattern";

        public override string GetBaseFolder()
        {
            string programInstallationDir = CaeAddin.Studio.Directories.ProgramInstallation;
            programInstallationDir = PathCombiner.Combine(programInstallationDir, "Report", "DeviceReport");
            return programInstallationDir;
        }

        public override string GetSchemaName()
        {
            return HtDeviceNodeSchemaName;
        }

        public override string GetConfigName()
        {
            return ConfigPath;
        }

        /// <summary>
        /// Static, so all instances share one path; GetConfigName returns it as is, so it must be
        /// set before the config is looked up.
        /// </summary>
        public static string ConfigPath { get; set; }

        public void Update()
        {
            // Updating is left to HtDeviceRootUpdateCmd through the shared report updater.
            ReportUpdater.UpdateReport<HtDeviceRootReport, AddIn.Report.HeatingDeviceNodes.HtDeviceRootUpdateCmd>(this);
        }
    }
}
