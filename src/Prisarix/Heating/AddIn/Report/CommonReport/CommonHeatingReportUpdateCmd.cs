/*
 * Updates the common heating report. The base command drives the run and calls ProcessNetwork once
 * per calculated heating network. For each network, this class gathers project, heat agent, heat
 * source, calculation and pipe type data into a record container and flattens it into rows. It
 * then saves the rows as a child report document in the parent document's folder. It works only on
 * the root document, returns no header and gives no rows back to the base, because each network's
 * output lives in its own saved file.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.AddIn.Report.Hydralic.RingHydralicParams;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Heating.Nets.Calc.HeatingCalculatorRealizations;
using Prisarix.Heating.Nets.Calc.Services;
using static Prisarix.OS;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Solution;
using Prisarix.Utils;

namespace Prisarix.Heating.AddIn.Report.CommonReport
{
    [Component]
    public sealed class CommonHeatingReportUpdateCmd : HeatingHydralicUpdateCmd<CommonHeatingReport>,
                                                       ICommonHeatingReportUpdateCmd
    {
        #region Constructor

        public CommonHeatingReportUpdateCmd(ICaeApplication caeApplication,
                                            IMessageBox messageBoxOutput,
                                            IHydralicVirtualHeatingCalculator virtualHeatingCalculator,
                                            IDocReportSettingsService docReportSettings)

            : base(caeApplication, messageBoxOutput, virtualHeatingCalculator, docReportSettings)

        {
        }

        #endregion

        #region HydralicHeatingReportUpdateBase members

        /// <summary>
        /// Returning true restricts the update to the root document.
        /// </summary>
        protected override bool OnlyForRootDocument
        {
            get { return true; }
        }

        /// <summary>
        /// No header object is produced for a network, since every network gets a separate
        /// document.
        /// </summary>
        protected override object NetworkHeader(string header)
        {
            return null;
        }

        protected override IEnumerable<object> ProcessNetwork(IHeatingCalcNetwork network)
        {
            // The rows are extracted before the child document is created, so the data gathering
            // does not depend on the new document.
            IList reportRecords = CommonHeatingReportRecordExtractor.GetReportRecords(
                GetDataFromNetwork(network));

            // The child is created from the CommonHeatingReport document type under the current
            // document, using the current configuration item.
            IDocument networkDoc = CreateChild(CaeApplication.Studio.DocTypes[typeof(CommonHeatingReport)],
                                               Document, DocumentObject.ConfigItem);

            // Отчет пока может быть только один на сеть - поэтому не важен способ создания
            CommonHeatingReport rep = networkDoc.Object as CommonHeatingReport;

            // If the created child is not a CommonHeatingReport, nothing is built or saved and an
            // empty list is returned.
            if (rep == null)
            {
                return new List<object>();
            }

            string folder = Path.GetDirectoryName(Document.Path);

            // The file name comes from the localized template, filled with the network name and
            // the extension of the parent document's path.
            string docName = string.Format(LocalizationManagerExtension.GetLocalizedString(HtAddinLocalizationDictionary.Сеть_0__1),
                                           network.Name, Path.GetExtension(Document.Path));

            // Path.GetDirectoryName returns null for a root path. In that case the child document
            // exists but is neither built nor saved.
            if (folder != null)
            {
                string path = PathCombiner.Combine(folder, docName);

                // The visible title is the file name without its extension.
                networkDoc.Text = Path.GetFileNameWithoutExtension(docName);

                // The report is built from the extracted rows and the pattern that the base
                // supplies, under this command's document type name.
                rep.Report = new DocBuilder(null).BuildDocument(reportRecords, GetPattern(), DocumentTypeName);

                rep.OnChange();

                // The child is saved only after the report has been assigned and OnChange raised.
                networkDoc.SaveAs(path);
            }

            // Both exits return an empty list, so the base receives no rows from this command
            // whatever happens above.
            return new List<ICommonHeatingRecordContainer>();
        }

        // Заполняет запись данными
        private ICommonHeatingRecordContainer GetDataFromNetwork(IHeatingCalcNetwork network)
        {
            // A single container collects one record of each fixed kind plus a list of pipe type
            // records. Its records are later read back by GetReportRecords.
            CommonHeatingRecordContainer container = new CommonHeatingRecordContainer();

            // Данные проекта
            container.ProjectRecord.Net = network.Name;
            container.ProjectRecord.BuildingIndex = network.BuildingModel.BuildingIndex;

            // Project name and lead engineer come from the stamp of the first project in the
            // workspace. If that object is not an HtProject, both values stay unset.
            HtProject project = HeatingAddIn.Studio.Workspace.Projects[0].Object as HtProject;
            if (project != null)
            {
                container.ProjectRecord.ProjectName = project.StampProjectName;
                container.ProjectRecord.Projector = project.StampExDeveloper;
            }

            // Данные теплоносителя            
            container.HeatAgentRecord.Tp = network.Input.FeedTemperature;
            container.HeatAgentRecord.To = network.Output.ReturnTemperature;

            // Данные источника тепла
            container.HeatSourceRecord.Volume = network.Input.Volume;
            container.HeatSourceRecord.HydralicResistance = network.Input.Pressure;

            // Данные по расчету
            container.CalcDataRecord.FullFlow = network.GetFullFlow();
            container.CalcDataRecord.FullPower = network.GetHeat();
            container.CalcDataRecord.FullVolume = network.GetFullVolume();
            container.CalcDataRecord.HydralicResistanceDeviceAndHeat = network.GetHydralicResistanceDeviceAndHeat();
            container.CalcDataRecord.MinResistance = network.GetMinResistance();

            // Данные по трубам
            container.PipeTypeRecords.AddRange(network.GetPipeTypes().Select(t => new PipeTypeRecord
            {
                TypePipeLabel = t.Key,
                TypePipe = t.Value

            }));

            // Each pipe type pair becomes one record, with the key as the label and the value as
            // the type. The label has no row of its own and only feeds the caption through
            // PipeTypeRecordTypePipeTextGenerator.
            return container;
        }

        #endregion
    }
}
