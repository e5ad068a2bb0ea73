/*
 * Supplies default values for a new-plan dialog: fixed scales of 1 and 100, the plan template from
 * system settings, and a unique default plan name. The constructor reads the project's documents,
 * plan extension and project directory once. It then builds the name from the localized new-plan
 * prefix, avoiding the paths and display texts of existing documents. The component is registered
 * as non-singleton, so each resolution computes a fresh name.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Project.DwgDocument.AddNewPlan.Interfaces;
using Prisarix.CAE.SettingsAddIns;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Solution;
using Prisarix.Utils;
using Prisarix.Utils.IO;

namespace Prisarix.CAE.Project.DwgDocument.AddNewPlan.Model
{
    [Component(Singletone = false)]
    internal sealed class AddNewPlanModel : IAddNewPlanModel
    {
        private readonly IDocuments _documents;
        private readonly ISystemSettings _settings;
        private readonly string _planDirectory;
        private readonly string _fileExtension;
        
        /// <inheritdoc />
        public double AcadScale { get; } = 1.0;

        /// <inheritdoc />
        public double PaperScale { get; } = 100.0;
        
        /// <inheritdoc />
        public AddNewPlanModel(ICommonSystemSettings settings, IProjectDataService projectDataService)
        {
            Guard.ThrowIf.Argument.IsNull(projectDataService, nameof(projectDataService));
            Guard.ThrowIf.Argument.IsNull(settings, nameof(settings));
            
            _settings = settings.SystemSettings;
            _documents = projectDataService.GetDocuments();
            _fileExtension = projectDataService.GetPlanExtension();
            _planDirectory = projectDataService.GetProjectDirectory();
            // This call must come after the three fields above are assigned, because
            // GetDefaultPlanName reads them.
            PlanName = GetDefaultPlanName();
        }
        
        /// <inheritdoc />
        public string PlanTemplate => _settings.PlanTeplate;

        /// <inheritdoc />
        public string PlanName { get; }

        private string GetDefaultPlanName()
        {
            string newDrawingsPrefix = CadToolwareLocalizationDictionary.NEW_PLAN.GetLocalizedString();
            // Document paths and document display texts are passed separately, so the new name can
            // be checked against both file names and the labels shown in the project.
            IEnumerable<string> docNames = _documents.Cast<IDocument>()
                .Select(static doc => doc.Path);
            List<string> docLabels = _documents.Cast<IDocument>()
                .Select(static doc => doc.Text)
                .ToList();
            return IO.GetNewFileName(_planDirectory, newDrawingsPrefix, _fileExtension, docNames, docLabels);
        }
    }
}
