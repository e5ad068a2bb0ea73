/*
 * Runs the shared steps of an IFC export from the current project and leaves only the final
 * generator call to a subclass. The protected GenerateIfc reloads the property mapping, requires
 * the current project to be a CaeProject, synchronizes the IFC version, fills an IfcProjectInfo
 * and makes a fresh generator. The private overload then loads the CAD net, builds the buildings,
 * asks the user for options, builds a virtual building model and calls the abstract GenerateIfc. A
 * null return means the export stopped before generation; a result means generation ran.
 */
#nullable enable
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Net;
using Prisarix.Acad.ObjectsStuff.PropertiesMapping;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.CAE.Project;
using Prisarix.CAE.Project.Ifc.Interfaces;
using Prisarix.Piping.Common.Module;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Forms;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.IfcTools
{
    internal abstract class GenerateIfcCommand
    {
        // Fields
        private readonly IIfcObjectFactory _objectsFactory;
        private readonly IBuildingModelService _buildingModelService;
        private readonly ICaeApplication _caeApplication;
        private readonly IAcadNetFactory _netFactory;
        private readonly IAcadCmdService _acadCmdService;
        private readonly IAcadObjectStringPropertiesMapping _propertiesMapping;
        private readonly IIfcExportVersionProvider _versionProvider;
        private readonly IIfcVersionSynchronizer _versionSynchronizer;
        private readonly IProgressShowerFactory _progressShowerFactory;

        // Abstract Methods
        protected abstract IfcGenerateResult GenerateIfc(BuildingModelIfcGenerator generator, IBuildingModelBuilding model, IAcadNet net, IfcProjectInfo projectInfo, IIfcGeneratorUserOptionsQuery options);

        // Constructor
        protected GenerateIfcCommand(IIfcObjectFactory objectFactory, IBuildingModelService buildingModelService, ICaeApplication caeApplication, IAcadNetFactory netFactory, IAcadCmdService acadCmdService, IAcadObjectStringPropertiesMapping propertiesMapping, IIfcExportVersionProvider versionProvider, IIfcVersionSynchronizer versionSynchronizer, IProgressShowerFactory progressShowerFactory)
        {
            Guard.ThrowIf.Argument.IsNull(propertiesMapping);
            Guard.ThrowIf.Argument.IsNull(netFactory);
            Guard.ThrowIf.Argument.IsNull(objectFactory);
            Guard.ThrowIf.Argument.IsNull(buildingModelService);
            Guard.ThrowIf.Argument.IsNull(caeApplication);
            Guard.ThrowIf.Argument.IsNull(acadCmdService);
            Guard.ThrowIf.Argument.IsNull(versionProvider);
            Guard.ThrowIf.Argument.IsNull(versionSynchronizer);
            Guard.ThrowIf.Argument.IsNull(progressShowerFactory);

            _objectsFactory = objectFactory;
            _buildingModelService = buildingModelService;
            _caeApplication = caeApplication;
            _netFactory = netFactory;
            _acadCmdService = acadCmdService;
            _propertiesMapping = propertiesMapping;
            _versionProvider = versionProvider;
            _versionSynchronizer = versionSynchronizer;
            _progressShowerFactory = progressShowerFactory;
        }

        // Methods
        protected IfcGenerateResult? GenerateIfc(IIfcGeneratorUserOptionsQuery optionsQuery)
        {
            _propertiesMapping.ReloadMap();

            // Returns null without any message when the current project object is not a
            // CaeProject.
            if (_caeApplication.CurProject.Object is not CaeProject project) return null;

            // Called before CreateProjectInfo, which reads the version provider's CurrentVersion.
            _versionSynchronizer.EnsureCurrent();

            var projectInfo = CreateProjectInfo(project);

            var ifcGenerator = CreateIfcGenerator();
            return GenerateIfc(projectInfo, ifcGenerator, optionsQuery);
        }

        private BuildingModelIfcGenerator CreateIfcGenerator()
        {
            return new BuildingModelIfcGenerator(_objectsFactory, _progressShowerFactory);
        }

        /// <summary>
        /// StampProjectName falls back to the current project's name only when it is null; an empty
        /// stamp is kept as it is. PropertiesObject is the project itself, and the generator
        /// attaches its properties to the IFC building.
        /// </summary>
        private IfcProjectInfo CreateProjectInfo(CaeProject project)
        {
            var projectInfo = new IfcProjectInfo
            {
                ProjectName = _caeApplication.CurProject.Name,
                StampProjectName = project.StampProjectName ?? _caeApplication.CurProject.Name,
                ApplicationFullName = Prisarix.Studio.Utils.ApplicationInformation.ApplicationName,
                ApplicationDeveloperName = "Prisarix",
                ApplicationIdentifier = Prisarix.Studio.Utils.ApplicationInformation.ApplicationType.GetLocalizedString(),
                PersonFamilyName = project.StampExDeveloper,
                PersonGivenName = project.StampExDeveloper,
                TheOrganizationName = project.StampOrganizationName,
                ProductVersion = ApplicationInformation.ProductVersion,
                IfcVersion = _versionProvider.CurrentVersion,
                CustormerName = project.StampCustomerName,
                PropertiesObject = project
            };

            return projectInfo;
        }

        private IfcGenerateResult? GenerateIfc(IfcProjectInfo projectInfo, BuildingModelIfcGenerator ifcGenerator, IIfcGeneratorUserOptionsQuery optionsQuery)
        {
            var net = _netFactory.NewNet();
            net.Load(null);
            // If the loaded net reports model errors, the export is abandoned and the net repair
            // command is queued instead. The appended newline terminates the command text.
            if (net.ModelErrors.HasErrors)
            {
                _acadCmdService.SendStringToExecute(CAE.CadCommand.Commands.CommandNames.NetRepairCommand + "\n");
                return null;
            }

            var buildings = _buildingModelService.CreateBuildings(net);

            // With no buildings the user gets a warning and nothing is generated.
            if (buildings.Count == 0)
            {
                WinMessageBox.Show(CaeProjectLocalizationDictionary.ТребуетсяПройтиНумерацию.GetLocalizedString(), CadToolwareLocalizationDictionary.ВниманиеСообщения.GetLocalizedString());
                return null;
            }

            // A false return from QueryOptions ends the export with null before the virtual model
            // is built.
            if (!optionsQuery.QueryOptions(projectInfo)) return null;

            // The virtual model is built from the same net and building list. A null model also
            // returns null, with no message.
            var model = new VirtualBuildingModelBuilder().GenerateModelForNet(net, buildings, context: BuildingModelContext.Default);

            if (model is null) return null;

            return GenerateIfc(ifcGenerator, model, net, projectInfo, optionsQuery);
        }
    }
}
