/*
 * Defines a ribbon command whose operation throws an exception as soon as it is invoked;
 * ExceptionCommand wraps ThrowExceptionCommand with the shared RevitServices container and turns
 * images off.
 */
using System;
using Autodesk.Revit.Attributes;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization.General;
using Prisarix.Dropship.Resources;

namespace Prisarix.DropshipAddin
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public sealed class ExceptionCommand : PrisarixRevitCommand
    {
        public ExceptionCommand() : base(new ThrowExceptionCommand(), Prisarix.Dropship.Resources.RevitServices.Instance)
        {
            // With images off, CreateButton sets no icons and keeps the configuration's
            // availability checker instead of the project-only one.
            Configuration = new CommandConfiguration()
            {
                EnabledImages = false
            };
        }

        public override CommandConfiguration Configuration { get; }
    }

    public sealed class ThrowExceptionCommand : ICommand
    {
        /// <summary>
        /// Parses the same constant on every read, so the Id stays fixed.
        /// </summary>
        public Guid Id
        {
            get { return Guid.Parse("{D02A5750-F1E5-47C0-ACE4-DA01D0A04B61}"); }
        }

        public string Name
        {
            get { return "ThrowExceptionCommand"; }
        }

        public string Text
        {
            get { return "Throw Exception"; }
        }

        public string ToolTip
        {
            get { return "Throw Exception"; }
        }

        public string Description
        {
            get { return "Throw Exception"; }
        }

        public string HelpUrl
        {
            get { return "http://help.example"; }
        }

        public CommandResult Invoke(ICommandData commandData)
        {
            // Never returns a CommandResult; the exception goes to whatever invokes the command.
            throw new Exception("Test Revit throw exception");
        }
    }
}
