/*
 * Exports the IFC model into the result instead of a file, for a caller that supplies its own
 * options query. GenerateIfcToStream runs the shared export and lets IfcGenerateResultsChecker
 * report errors. It returns the result's OutStream only when there are no critical errors and null
 * otherwise.
 */
using System.IO;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Net;
using Prisarix.Acad.ObjectsStuff.PropertiesMapping;
using Prisarix.CAE;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.CAE.Project.Ifc.Interfaces;
using Prisarix.Piping.Common.Module;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using ApplicationInformation = Prisarix.Studio.Utils.ApplicationInformation;

namespace Prisarix.IfcTools
{
    [Component(Singletone = false)]
    internal sealed class GenerateIfcToStreamCommand : GenerateIfcCommand, IGenerateIfcToStreamCommand
    {
        // Fields
        private readonly IMessageBox _messageBox;

        // Constructor
        public GenerateIfcToStreamCommand(
            IMessageBox messageBox,
            IIfcObjectFactory objectFactory,
            IBuildingModelService buildingModelService,
            ICaeApplication caeApplication, IAcadNetFactory netFactory,
            IAcadCmdService acadCmdService,
            IAcadObjectStringPropertiesMapping propertiesMapping, IIfcExportVersionProvider versionProvider,
            IIfcVersionSynchronizer versionSynchronizer, IProgressShowerFactory progressShowerFactory)
            : base(objectFactory, buildingModelService, caeApplication, netFactory, acadCmdService, propertiesMapping, versionProvider, versionSynchronizer, progressShowerFactory)
        {
            Guard.ThrowIf.Argument.IsNull(messageBox);

            _messageBox = messageBox;
        }

        // Methods
        /// <inheritdoc/>
        public byte[]? GenerateIfcToStream(IIfcGeneratorUserOptionsQuery optionsQuery)
        {
            Guard.ThrowIf.Argument.IsNull(optionsQuery);

            var result = GenerateIfc(optionsQuery);

            // Null means the export stopped before generation or critical errors were shown;
            // warnings alone still return the content.
            if (result == null || !IfcGenerateResultsChecker.CheckGeneratorResult(result.Value, _messageBox))
            {
                return null;
            }

            return result.Value.OutStream;
        }

        protected override IfcGenerateResult GenerateIfc(BuildingModelIfcGenerator generator, IBuildingModelBuilding model, IAcadNet net, IfcProjectInfo projectInfo, IIfcGeneratorUserOptionsQuery options)
        {
            // Only the file-name part of the query's path is passed on. For example, out\house.ifc
            // becomes house.ifc, and the directory part is dropped.
            var fileName = Path.GetFileName(options.FilePath);
            return generator.GenerateIfcToStream(model, net, projectInfo, fileName);
        }
    }
}
