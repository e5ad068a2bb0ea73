/*
 * Exports the IFC model to a file the user picks, and can then open that file with the system's
 * default program. GenerateIfcToFile builds an options query over the file dialog, runs the shared
 * export and lets IfcGenerateResultsChecker show any errors. It returns the chosen path only on
 * success, and the overridden GenerateIfc writes to that same path. OpenCreatedFile is separate
 * and takes the path that was returned.
 */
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
using System;
using System.Diagnostics;

namespace Prisarix.IfcTools
{
    [Component(Singletone = false)]
    internal sealed class GenerateIfcToFileCommand : GenerateIfcCommand, IGenerateIfcToFileCommand
    {
        // Fields
        private readonly IMessageBox _messageBox;
        private readonly IFileDialog _fileDialog;

        // Constructor
        public GenerateIfcToFileCommand(
            IMessageBox messageBox, IFileDialog fileDialog,
            IIfcObjectFactory objectFactory,
            IBuildingModelService buildingModelService,
            ICaeApplication caeApplication, IAcadNetFactory netFactory,
            IAcadCmdService acadCmdService,
            IAcadObjectStringPropertiesMapping propertiesMapping, IIfcExportVersionProvider versionProvider,
            IIfcVersionSynchronizer versionSynchronizer, IProgressShowerFactory progressShowerFactory)
            : base(objectFactory, buildingModelService, caeApplication, netFactory, acadCmdService, propertiesMapping, versionProvider, versionSynchronizer,
            progressShowerFactory)
        {
            Guard.ThrowIf.Argument.IsNull(messageBox);
            Guard.ThrowIf.Argument.IsNull(fileDialog);

            _messageBox = messageBox;
            _fileDialog = fileDialog;
        }

        // Methods
        public string? GenerateIfcToFile()
        {
            // The same query object is passed in and read afterwards, so FilePath holds whatever
            // the query stored while the options were asked.
            var optionsQuery = new IfcGeneratorToFileOptionsQuery(_fileDialog);

            var result = GenerateIfc(optionsQuery);
            // Null covers every stop before generation; a false check means critical errors, which
            // have already been shown. Warnings alone still return the path.
            if (result == null || !IfcGenerateResultsChecker.CheckGeneratorResult(result.Value, _messageBox))
            {
                return null;
            }

            return optionsQuery.FilePath;
        }

        protected override IfcGenerateResult GenerateIfc(BuildingModelIfcGenerator generator, IBuildingModelBuilding model, IAcadNet net, IfcProjectInfo projectInfo, IIfcGeneratorUserOptionsQuery options)
        {
            return generator.GenerateIfcToFile(model, net, projectInfo, options.FilePath);
        }

        public void OpenCreatedFile(string path)
        {
            // Asks first and does nothing unless the answer is Yes.
            if (_messageBox.Show(
                PrisarixIfcToolsLocalizationDictionary.ОткрытьСозданныйФайлПрограммойПоУмолчанию_,
                Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.СообщениеСИконкойДругиеНастройки,
                MessageBoxButton.YesNo,
                MessageBoxImage.Question) == DialogResult.Yes)
            {
                try
                {
                    // UseShellExecute lets the operating system open the file with its associated
                    // program instead of running the path as an executable. Any failure is caught
                    // and replaced by an information message, so no exception leaves the method.
                    Process.Start(new ProcessStartInfo { UseShellExecute = true, FileName = path });
                }
                catch (Exception)
                {
                    _messageBox.Show(
                        PrisarixIfcToolsLocalizationDictionary.НеУдалосьОткрытьФайл_ПопробуйтеСделатьЭтоВручную,
                        Prisarix.CAE.Localization.CaeProjectLocalizationDictionary.СообщениеСИконкойДругиеНастройки,
                        MessageBoxButton.OK,
                        MessageBoxImage.Information);
                }
            };
        }
    }
}
