/*
 * Draws a schematic drawing for a shell into a DWG template that the user picks. Initialize puts
 * this instance into the static ElComplexBoard.SchemaGenerator slot, so calls to GenerateSchema
 * can come in through that slot. GenerateSchema asks for the template file, Generate marks the
 * shell's net objects and builds a SchemaModel with SchemaD1Generator, then hands that model to a
 * new SchemaDwgMaker together with the services injected here. The view is zoomed to extents
 * afterwards.
 */
using System.Windows.Forms;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.Electrica.AddIn.Localization;
using static Prisarix.OS;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.ModuleBase;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    /// <summary>
    /// The nine injected services are kept only so they can be passed to SchemaDwgMaker or used by
    /// the dialog and zoom steps.
    /// </summary>
    [Component]
    public sealed class ReportGenerator : CwComponent, ISchemaGenerator
    {
        public ReportGenerator(IAcadArxService acadArxService,
                               IBuildingMarkService buildingMarkService,
                               IDialogStack dialogStack,
                               IGlobVarsService acadServicesGlobVars,
                               IProjectSettingService projectSettingService,
                               IAcadDBSetter dbSetter,
                               IAcadReportService acadReportService,
                               ICwDatabaseInfo cwDatabaseInfo,
                               IProgressShowerFactory progressShowerFactory)
        {
            // Every dependency is checked before any field is set, so a null argument throws and
            // leaves no object half built.
            Guard.ThrowIf.Argument.IsNull(progressShowerFactory, nameof(progressShowerFactory));
            Guard.ThrowIf.Argument.IsNull(cwDatabaseInfo, nameof(cwDatabaseInfo));
            Guard.ThrowIf.Argument.IsNull(acadReportService, nameof(acadReportService));
            Guard.ThrowIf.Argument.IsNull(dbSetter, nameof(dbSetter));
            Guard.ThrowIf.Argument.IsNull(projectSettingService, nameof(projectSettingService));
            Guard.ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
            Guard.ThrowIf.Argument.IsNull(buildingMarkService, nameof(buildingMarkService));
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
            Guard.ThrowIf.Argument.IsNull(acadServicesGlobVars, nameof(acadServicesGlobVars));

            _acadArxService = acadArxService;
            _buildingMarkService = buildingMarkService;
            _dialogStack = dialogStack;
            _acadServicesGlobVars = acadServicesGlobVars;
            _projectSettingService = projectSettingService;
            _dbSetter = dbSetter;
            _acadReportService = acadReportService;
            _cwDatabaseInfo = cwDatabaseInfo;
            _progressShowerFactory = progressShowerFactory;
        }

        public override void Initialize()
        {
            // Static assignment: if a second instance is initialized later, it replaces this one
            // as the generator ElComplexBoard uses.
            ElComplexBoard.SchemaGenerator = this;
        }
        
        /// <summary>
        /// Returns false only when the user cancels the file dialog. A transformer shell also
        /// returns true and still zooms, even though Generate draws nothing for it.
        /// </summary>
        public bool GenerateSchema(IShell shell)
        {
            Guard.ThrowIf.Argument.IsNull(shell, nameof(shell));
            var filename = GetShellTemplate(shell);
            if (string.IsNullOrEmpty(filename))
            {
                return false;
            }

            Generate(filename, shell);

            _acadArxService.zoomAll();

            return true;
        }

        private string GetShellTemplate(IShell shell)
        {
            // The dialog opens in UserDataPath\Report\Schema with common_sample.dwg preselected,
            // and it only accepts a file that exists.
            var ofd = new OpenFileDialog { FileName = @"common_sample.dwg", Filter = @"dwg files (*.dwg)|*.dwg", CheckFileExists = true, InitialDirectory = PathCombiner.Combine(_acadServicesGlobVars.UserDataPath, @"Report", @"Schema") };

            // Shown through the dialog stack so it is owned by the current top window; any result
            // other than OK counts as a cancel.
            if (ofd.ShowDialogOnOwner(_dialogStack) != DialogResult.OK)
            {
                return null;
            }
            return ofd.FileName;
        }

        private void Generate(string filename, IShell shell)
        {
            // Transformers are left out before any marking, so their net is not touched.
            if (shell is ElTransformer)
            {
                return;
            }

            // The shell's net objects are marked before the model is built, so the schema
            // generator sees the marked state.
            _buildingMarkService.MarkObjects(shell.Net);

            var generator = new SchemaD1Generator();
            var schema = generator.GenerateSchema(shell);

            // A fresh maker is made for each call, so its per-run fields (page, document, explode
            // flag) start empty each time.
            var reportMaker = new SchemaDwgMaker(_projectSettingService, _dbSetter, _acadReportService, _cwDatabaseInfo, _progressShowerFactory);

            reportMaker.Make(filename, schema);

            schema = null;
        }

        /// <summary>
        /// Injected services, each checked to be non-null in the constructor.
        /// </summary>
        private readonly IAcadArxService _acadArxService;
        private readonly IBuildingMarkService _buildingMarkService;
        private readonly IDialogStack _dialogStack;
        private readonly IGlobVarsService _acadServicesGlobVars;
        private readonly IProjectSettingService _projectSettingService;
        private readonly IAcadDBSetter _dbSetter;
        private readonly IAcadReportService _acadReportService;
        private readonly ICwDatabaseInfo _cwDatabaseInfo;
        private readonly IProgressShowerFactory _progressShowerFactory;
    }
}
