/*
 * A studio command that starts EVOS publishing for the active document. It is supported and
 * enabled only while the active document's object is a Dwg3DModel, and its target is that object.
 * Do doesn't export anything itself. It sends the command name and a newline to the CAD command
 * line, where GenerateEvosCadCommand performs the export.
 */
using System;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.CAE.Model.Localization;
using Prisarix.Studio.Core;
using Prisarix.Studio.Localization;

#nullable enable

namespace Prisarix.CAE.Project._3DModel.Evos
{
    public sealed class GenerateEvosCommand : ICommand
    {
        private readonly ICaeApplication _caeApplication;
        private readonly IAcadCmdService _acadCmdService;

        /// <summary>
        /// Конструктор.
        /// </summary>
        public GenerateEvosCommand(ICaeApplication caeApplication, IAcadCmdService acadCmdService)
        {
            Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
            Guard.ThrowIf.Argument.IsNull(acadCmdService, nameof(acadCmdService));

            _caeApplication = caeApplication;
            _acadCmdService = acadCmdService;
        }

        /// <summary>
        /// Команда поддерживается.
        /// </summary>
        public bool Supported
        {
            get
            {
                try
                {
                    // A missing Studio, ActiveDocument or Object gives null, and null is not a
                    // Dwg3DModel, so the result is false.
                    return (_caeApplication.Studio?.ActiveDocument?.Object is Dwg3DModel);
                }
                catch
                {
                    // Any exception while reading the active document also makes the command
                    // unsupported instead of propagating.
                    return false;
                }
            }
        }

        /// <summary>
        /// Видно.
        /// </summary>
        public bool IsVisible => true;

        /// <summary>
        /// Доступна.
        /// </summary>
        public bool Enabled => Supported;

        public object? Target
        {
            get
            {
                return _caeApplication.Studio?.ActiveDocument?.Object;
            }
            // Assignments are ignored; the target is always read from the active document.
            set { }
        }

        public void Do()
        {
            // The trailing newline submits the command as if Enter were pressed.
            _acadCmdService.SendStringToExecute("CW_EVOS_PUBLISHER\n");
        }
    }
}
